/*
 * Defines the library module for the main navigation bar. It is visible only when the current user
 * may execute the library View operation, and it then loads its search item. It registers seven
 * commands, adds a File > New entry whose command and observer are stored per console, and creates
 * its explorer only when visible. The business service and the event holder are created on first
 * use and cached. Unlock releases a resource allocation through a short-lived database session.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraNavBar;

using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Application.TechnicianClient.AddIn.Library.Properties;
using BrariVan.Business.Library;
using BrariVan.Core.BOM.Library;
using BrariVan.Core.DataAccess;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    /// <summary>
    /// LibraryModule represents a module on the main application navbar
    /// that manages the library. The purposes of an module are
    /// to register an explorer with the AOM and also manage any menu
    /// items and toolstrip items that MUST be availible when the module has focus.
    /// </summary>
    public sealed class LibraryModule : ApplicationModule
    {
        private const int NameMetadataIdValue = 1365;
        private const int MenuNameMetadataIdValue = 545;
        /// <summary>
        /// The module key is the full type name, passed to the base constructor.
        /// </summary>
        public static readonly string Key = typeof(LibraryModule).FullName;

        #region Fields
        private BrariVan.Business.Library.Library _service;
        private LibraryModuleEvents _moduleEvents;
        #endregion // Fields

        // Properties
        #region Properties
        public override int NameMetadataId
        {
            get { return NameMetadataIdValue; }
        }

        public override int MenuNameMetadataId
        {
            get { return MenuNameMetadataIdValue; }
        }

        // Gets service for the library
        public BrariVan.Business.Library.Library Service
        {
            get
            {
                if (_service == null)
                {
                    // Created on first access from the credentials of the current session and then
                    // reused. A change of credentials later does not replace it.
                    _service = BrariVan.Business.Library.LibraryFactory.GetInstance(TDE.Credentials);
                }
                return _service;
            }
        }

        // Gets the module events.
        public LibraryModuleEvents Events
        {
            get
            {
                if (_moduleEvents == null)
                {
                    _moduleEvents = new LibraryModuleEvents();
                }
                return _moduleEvents;
            }
        }
        #endregion

        #region Constructors
        public LibraryModule(ApplicationAddIn addIn)
            : base(Key, addIn)
        {

        }
        #endregion // Constructors

        protected override void InitializeCore()
        {
            // Visibility is decided once, at initialization. It controls whether search items are
            // loaded and whether CreateExplorer returns an explorer.
            this.IsVisible = TDE.Security.IsAuthorizedForExecution(LibrarySecurableOperations.View);

            // If visible then create menu items.
            if (this.IsVisible)
            {
                LoadEntitySearchItems();
            }
        }

        protected override void LoadCommands()
        {
            // The names under which these commands are found, such as "NewLibraryItem" and
            // "OpenLibraryItem", are what LibraryExplorer uses to look them up in Commands.
            Commands.Add(new NewLibraryItemCommand(this));
            Commands.Add(new OpenLibraryItemCommand(this));
            Commands.Add(new DeleteLibraryItemCommand(this));
            Commands.Add(new CheckInLibraryItemCommand(this));
            Commands.Add(new CheckOutLibraryItemCommand(this));
            Commands.Add(new SearchLibraryCommand(this));
            Commands.Add(new ConvertDataRowToLicenseItem(this));
        }

        public override void AddCommonMenuItems(CommandBarCollection commandBars)
        {
            MainMenuBar mainMenu = (MainMenuBar)commandBars[CommandBarName.MenuBar];

            MenuBarItem fileMenu = mainMenu["File"];
            MenuBarItem newMenu = fileMenu["File.New"];
            MenuBarItem newLibraryItemMenuItem = newMenu.Add(
                "File.NewLibraryItem",
                LibraryMenuBarKeys.NewLibraryItemId,
                Resources.libraryitem
                );
            newLibraryItemMenuItem.Click += new
                EventHandler<ItemEventArgs>(
                this.LibraryMenu_NewLibraryItemClicked
            );
            // Ctrl+N triggers the new library item entry.
            newLibraryItemMenuItem.ShortcutKeys = Keys.N | Keys.Control;

            ApplicationCommand newLibraryItemCommand = Commands["NewLibraryItem"];
            CommandObserver cmdObserver = new CommandObserver(newLibraryItemCommand);
            cmdObserver.Add(newLibraryItemMenuItem.CommandObserver);
            // The key includes the console identifier, so each console gets its own command and
            // observer entry. LibraryExplorer.SetUpCommands reads the command back under this same
            // key.
            string commandKey = this.FormatMenuCommandKey(commandBars.ConsoleIdentifier, "NewLibraryItem");
            MenuItemsCommands.Add(commandKey, newLibraryItemCommand);
            MenuItemsCommandObservers.Add(commandKey, cmdObserver);
        }

        private void LibraryMenu_NewLibraryItemClicked(object sender, ItemEventArgs e)
        {
            // The key is built from the currently active console, so a click runs the command
            // registered for that console.
            string commandKey = this.FormatMenuCommandKey(TDE.ActiveApplicationConsole.Identifier, "NewLibraryItem");
            ApplicationCommand cmd = MenuItemsCommands[commandKey] as ApplicationCommand;
            cmd.Execute(null);
        }

        #region Explorer search item
        // Library search item creation.
        private void LoadEntitySearchItems()
        {
            EntitySearchItems.Add(LibrarySearchItems.CreateLibrarySearchItem(this, true));
        }
        #endregion

        public override void RegisterSecureableOperations()
        {
            SecureableOperations = LibrarySecurableOperations.Instance.Operations;
            TDE.Security.RegisterSecurableOperations(SecureableOperations);
        }

        public override IExplorer CreateExplorer(CommandBarCollection commandBars)
        {
            if (!IsVisible)
                return null;

            // Callers must handle the null returned above when the module is not visible.
            return new LibraryExplorer(this, commandBars);
        }
        public override NavigationBarItem CreateNavigationBarItem()
        {
            return new NavigationBarItem(this, Resources.library_24x24);
        }

        protected override void DisposeCore()
        {
        }


        // Unlock the specified RA so that others may choose it.
        public void Unlock(ResourceAllocation resourceAllocation)
        {
            // A new session is opened for each call. It is connected for the duration of the
            // unlock call and closed in the finally block, even when the unlock fails.
            DBSession session = DBSession.OpenNew(TDE.Credentials);
            try
            {
                using (session = session.Connect())
                {
                    // The call goes through the add-in's singleton LibraryModule and its cached
                    // service, not through this instance.
                    LibraryAddIn.Instance.LibraryModule.Service.UnlockResourceAllocation(session, resourceAllocation);
                }
            }
            finally
            {
                session.Close();
            }
        }
    }
}
