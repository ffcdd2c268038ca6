/*
 * Builds the library module's explorer window. On initialization it binds the module's commands to
 * this window and places its navigation panel in the main navigation bar. Each activation adds
 * library entries to the File, Edit, View and Tools menus and builds the toolbars, and each
 * deactivation removes them again. Menu handlers forward to named commands through ExecuteCommand.
 * The browse panel is created on first activation, and its selection changes trigger revalidation
 * of command state. InitializeCore must run before activation so the explorer's commands and
 * observers exist when the menus and toolbars refer to them.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms; 


using DevExpress.XtraNavBar;

using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Application.TechnicianClient.AddIn.Administration;
using BrariVan.Application.TechnicianClient.AddIn.Library.Properties;
using BrariVan.Business.Administration;
using BrariVan.Utility.Common;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    public class LibraryExplorer : BrariVanApplicationExplorer
    {
        /// <summary>
        /// Settings key passed to the search toolstrip panel, kept apart from other explorers'
        /// search panels.
        /// </summary>
        private const string SearchToolStripSettingsKey = "LibraryExplorerSearchToolStrip";

        /// <summary>
        /// Created on the first ActivateCore and reused on later activations; it stays null until
        /// then, so BrowseControl returns null and BrowseGrid cannot be read before the first
        /// activation.
        /// </summary>
        private LibraryBrowsePanel _libraryBrowser;

        /// <summary>
        /// The BrariVanStandardToolStripPanel used to render the custom toolstrip.
        /// </summary>
        private BrariVanToolStripPanel _standardToolStripPanel;

        // The search toolstrip panel.
        private BrariVanSearchToolStripPanel _searchToolStripPanel;

        /// <summary>
        /// Holds the View &gt; Toolbars entry rebuilt by each SetupViewMenuItems(true) call; its
        /// WindowsTag is the toolstrip item that the toolbar manager fills.
        /// </summary>
        private MenuBarItem _toolbarsMenuItem;

        /// <summary>
        /// Created on the first read of NavigationBarPanel and disposed in DisposeCore.
        /// </summary>
        private UserControl _navigationBarPanel;

        /// <summary>
        /// This is the Explorer object that gets placed in a navigation bar to
        /// allow the user to switch between application modules such as work
        /// orders and resources.
        /// </summary>
        public override UserControl NavigationBarPanel
        {
            get
            {
                // Lazy creation means InitializeCore and any other caller share one panel
                // instance.
                if (_navigationBarPanel == null)
                {
                    _navigationBarPanel = new LibraryNavigationBar(this);
                }

                return _navigationBarPanel;
            }
        }

        #region Constructors

        /// <summary>
        /// Created by LibraryModule.CreateExplorer, which returns null instead when the module is
        /// not visible to the user.
        /// </summary>
        internal LibraryExplorer(ApplicationModule module, CommandBarCollection commandBars)
            : base(module, commandBars)
        {
            // Initial help context id.
            HelpContextId = 5001;
        }

        #endregion // Constructors

        #region Base class overrides

        protected override void InitializeCore()
        {
            // Commands are bound before the navigation bar is set up, so they have this window as
            // their ApplicationWindow before any menu can reach them.
            SetUpCommands();

            MainNavigationBar mainNavBar = (MainNavigationBar)CommandBars[CommandBarName.NavigationBar];
            // The navigation bar item is looked up by the module's name, so it must already exist
            // in the main bar under that name.
            NavigationBarItem = mainNavBar[Module.Name];
            mainNavBar.AddContainerControl(NavigationBarItem, NavigationBarPanel);
        }

        /// <summary>
        /// Every command here follows the same steps: point it at this window, wrap it in a
        /// CommandObserver, add it to ExplorerCommands, and store the observer under the command's
        /// name, which later serves as the metadata key in the menu registrations.
        /// </summary>
        private void SetUpCommands()
        {
            // Setup application menu.
            string commandKey = Module.FormatMenuCommandKey(CommandBars.ConsoleIdentifier, "NewLibraryItem");
            // The New command is read from MenuItemsCommands under a key built from the console
            // identifier, because LibraryModule.AddCommonMenuItems stores it there per console. It
            // is not taken from Module.Commands.
            ApplicationCommand newLibraryItemCommand = Module.MenuItemsCommands[commandKey];
            newLibraryItemCommand.ApplicationWindow = this;
            CommandObserver newLibraryItemObserver = new CommandObserver(newLibraryItemCommand);
            this.ExplorerCommands.Add(newLibraryItemCommand);
            this.ExplorerCommandObservers.Add("NewLibraryItem", newLibraryItemObserver);

            // Setup toolbar.
            ApplicationCommand openLibraryItem = Module.Commands["OpenLibraryItem"];
            openLibraryItem.ApplicationWindow = this;
            CommandObserver openLibraryItemObserver = new CommandObserver(openLibraryItem);
            this.ExplorerCommands.Add(openLibraryItem);
            this.ExplorerCommandObservers.Add("OpenLibraryItem", openLibraryItemObserver);

            // Setup toolbar.
            ApplicationCommand deleteLibraryItem = Module.Commands["DeleteLibraryItem"];
            deleteLibraryItem.ApplicationWindow = this;
            CommandObserver deleteLibraryItemObserver = new CommandObserver(deleteLibraryItem);
            this.ExplorerCommands.Add(deleteLibraryItem);
            this.ExplorerCommandObservers.Add("DeleteLibraryItem", deleteLibraryItemObserver);

            // Setup toolbar.
            ApplicationCommand checkOutLibraryItem = Module.Commands["CheckOutLibraryItem"];
            checkOutLibraryItem.ApplicationWindow = this;
            CommandObserver checkOutLibraryItemObserver = new CommandObserver(checkOutLibraryItem);
            this.ExplorerCommands.Add(checkOutLibraryItem);
            this.ExplorerCommandObservers.Add("CheckOutLibraryItem", checkOutLibraryItemObserver);

            // Setup toolbar.
            ApplicationCommand checkInLibraryItem = Module.Commands["CheckInLibraryItem"];
            checkInLibraryItem.ApplicationWindow = this;
            CommandObserver checkInLibraryItemObserver = new CommandObserver(checkInLibraryItem);
            this.ExplorerCommands.Add(checkInLibraryItem);
            this.ExplorerCommandObservers.Add("CheckInLibraryItem", checkInLibraryItemObserver);

            // Observe search command.
            ApplicationCommand searchCommand = Module.Commands["SearchLibrary"];
            searchCommand.ApplicationWindow = this;
            CommandObserver searchCommandObserver = new CommandObserver(searchCommand);
            this.ExplorerCommands.Add(searchCommand);
            this.ExplorerCommandObservers.Add("SearchLibrary", searchCommandObserver);

            // The report selection command belongs to the administration add-in's reporting
            // module. It is cast to ReportingCommand and attached to this window like the library
            // commands.
            ReportingCommand selectReportCommand = (ReportingCommand)AdministrationAddIn.Instance.ReportingModule.Commands["SelectReport"];
            selectReportCommand.ApplicationWindow = this;
            CommandObserver selectReportCommandObserver = new CommandObserver(selectReportCommand);
            this.ExplorerCommands.Add(selectReportCommand);
            this.ExplorerCommandObservers.Add("SelectReport", selectReportCommandObserver);
        }

        protected override void ActivateCore()
        {
            // The menus are filled before the browse panel exists. On the very first activation,
            // the View menu therefore gets no grid items until it is reopened and
            // ViewMenu_DropDownOpening rebuilds it.
            SetupFileMenuItems(true);
            SetupEditMenuItems(true);
            SetupViewMenuItems(true);
            SetupToolsMenuItems(true);

            SetupToolbarItems(true);

            // If we don't have a library browser yet then create a new one.
            if (_libraryBrowser == null)
            {
                // The selection handler is attached only here, once per panel, and detached in
                // DisposeCore.
                _libraryBrowser = new LibraryBrowsePanel(this);

                // Wire up some events.
                _libraryBrowser.LibrarySelectionChange += new EventHandler<EditableObjectSelectionChangeEventArgs>(LibraryBrowser_SelectionChange);
            }

            // Make sure everything is the appropriate enabled state after changing
            // some stuffs.
            ExplorerCommands.ValidateCommandsState();
        }

        /// <summary>
        /// Removes the same menu and toolbar entries that ActivateCore added. The browse panel and
        /// the toolstrip panels are kept for the next activation.
        /// </summary>
        protected override void DeactivateCore()
        {
            SetupFileMenuItems(false);
            SetupEditMenuItems(false);
            SetupViewMenuItems(false);
            SetupToolsMenuItems(false);

            SetupToolbarItems(false);
        }

        /// <summary>
        /// Responsible for populating the application's File menu with program-specific commands
        /// </summary>
        /// <param name="doAdd">If true, menu options are added to the <b>File</b> menu. If false, 
        /// menu options are removed from the <b>File</b> menu.</param>
        private void SetupFileMenuItems(bool doAdd)
        {
            MainMenuBar mainMenu = (MainMenuBar)CommandBars[CommandBarName.MenuBar];
            MenuBarItem fileMenu = mainMenu["File"];


            string commandKey;

            // Open uses Ctrl+O at position 1, followed by a separator at 2 and Print Report at 3.
            string openLibItemKey = "File.OpenLibraryItem";
            if (doAdd)
            {
                RegisterMenuItem(fileMenu, openLibItemKey, LibraryMenuBarKeys.OpenLibraryItemId, Resources.Open_16x16, "OpenLibraryItem", new EventHandler<ItemEventArgs>(this.OnOpenLibraryItem), Keys.O | Keys.Control, 1);
                
                //Separator.
                fileMenu.AddSeparator("OpenPrintSeparator", 2);

                commandKey = "File.PrintReport";
                RegisterMenuItem(fileMenu, commandKey, LibraryMenuBarKeys.PrintReportId, Resources.library_print, "SelectReport", new EventHandler<ItemEventArgs>(this.OnSelectReport), Keys.None, 3);
            }
            else
            {
                // Removal creates a new delegate instance, which compares equal to the one passed
                // at registration because it has the same target and method.
                UnRegisterMenuItem(fileMenu, openLibItemKey, "OpenLibraryItem", new EventHandler<ItemEventArgs>(this.OnOpenLibraryItem));

                fileMenu.Remove("OpenPrintSeparator");

                commandKey = "File.PrintReport";
                UnRegisterMenuItem(fileMenu, commandKey, "SelectReport", new EventHandler<ItemEventArgs>(this.OnSelectReport));
            }
        }

        /// <summary>
        /// Responsible for populating the application's Edit menu with program-specific stuffs
        /// </summary>
        /// <param name="doAdd">If true, menu options are added to the <b>Edit</b> menu. If false, 
        /// menu options are removed from the <b>Edit</b> menu.</param>
        private void SetupEditMenuItems(bool doAdd)
        {
            MainMenuBar mainMenu = (MainMenuBar)CommandBars[CommandBarName.MenuBar];
            MenuBarItem editMenu = mainMenu["Edit"];


            string commandKey;
            string metaDataKey;

            if (doAdd)
            {
                // Layout: Delete at 1 with the Delete key, a separator at 2, Check Out at 3 with
                // Ctrl+Shift+O, and Check In at 4 with Ctrl+Shift+I.
                commandKey = "Edit.DeleteLibraryItem";
                metaDataKey = "DeleteLibraryItem";
                RegisterMenuItem(editMenu, commandKey, LibraryMenuBarKeys.DeleteLibraryItemId, Resources.library_delete, metaDataKey, this.OnDeleteLibraryItem, Keys.Delete, 1);

                //Separator.
                editMenu.AddSeparator("DeleteWorkOrderSeparator", 2);

                commandKey = "Edit.CheckOutLibraryItem";
                metaDataKey = "CheckOutLibraryItem";
                RegisterMenuItem(editMenu, commandKey, LibraryMenuBarKeys.CheckOutLibraryItemId, Resources.checkout, metaDataKey, this.OnCheckOutLibraryItem, Keys.O | Keys.Shift | Keys.Control, 3);

                commandKey = "Edit.CheckInLibraryItem";
                metaDataKey = "CheckInLibraryItem";
                RegisterMenuItem(editMenu, commandKey, LibraryMenuBarKeys.CheckInLibraryItemId, Resources.checkin, metaDataKey, this.OnCheckInLibraryItem, Keys.I | Keys.Shift | Keys.Control, 4);
            }
            else
            {
                commandKey = "Edit.DeleteLibraryItem";
                metaDataKey = "DeleteLibraryItem";
                UnRegisterMenuItem(editMenu, commandKey, metaDataKey, this.OnDeleteLibraryItem);

                //Separator.
                editMenu.Remove("DeleteWorkOrderSeparator");

                commandKey = "Edit.CheckOutLibraryItem";
                metaDataKey = "CheckOutLibraryItem";
                UnRegisterMenuItem(editMenu, commandKey, metaDataKey, this.OnCheckOutLibraryItem);

                commandKey = "Edit.CheckInLibraryItem";
                metaDataKey = "CheckInLibraryItem";
                UnRegisterMenuItem(editMenu, commandKey, metaDataKey, this.OnCheckInLibraryItem);

                // After the named entries and the separator are removed, whatever remains in the
                // Edit menu's item collection is cleared too.
                editMenu.Items.Clear();
            }
        }

        /// <summary>
        /// Responsible for populating the application's View menu with program-specific stuffs
        /// </summary>
        /// <param name="doAdd">If true, menu options are added to the <b>View</b> menu. If false, 
        /// menu options are removed from the <b>View</b> menu.</param>
        private void SetupViewMenuItems(bool doAdd)
        {
            // Each call with doAdd true rebuilds the View menu from scratch, so it can safely run
            // again every time the menu opens.
            MainMenuBar mainMenu = (MainMenuBar)CommandBars[CommandBarName.MenuBar];
            MenuBarItem viewMenu = mainMenu["View"];

            // Remove all items and their NavigationBar tags.
            viewMenu.Items.Clear();
            ((BrariVanToolStripMenuItem)viewMenu.WindowsTag).DropDownItems.Clear();
            ((BrariVanToolStripMenuItem)viewMenu.WindowsTag).DropDownOpening -= new EventHandler(ViewMenu_DropDownOpening);

            // Show/Hide application menus.
            if (doAdd)
            {
                // View users panel.
                if (_libraryBrowser != null)
                    ((BrariVanToolStripMenuItem)viewMenu.WindowsTag).DropDownItems.AddRange(_libraryBrowser.LibraryGrid.ViewMenuItems);

                viewMenu.AddSeparator("ViewToolbarsSeparator");

                _toolbarsMenuItem = viewMenu.Add("View.Toolbars", 534);
                // The toolbar manager fills the Toolbars submenu from the toolbars it currently
                // knows.
                _toolbarManager.BuildViewToolbarsMenu((BrariVanToolStripMenuItem)_toolbarsMenuItem.WindowsTag);

                ((BrariVanToolStripMenuItem)viewMenu.WindowsTag).DropDownOpening += new EventHandler(ViewMenu_DropDownOpening);

                // Metadata and automatic mnemonics apply only when the parent form is a
                // BrariVanForm; under any other form these steps are skipped.
                BrariVanForm form = this.CommandBars.ParentForm as BrariVanForm;
                if (form != null)
                {
                    form.ApplyMetadata((BrariVanToolStripMenuItem)_toolbarsMenuItem.WindowsTag, _toolbarsMenuItem.MetadataId);
                    ((BrariVanToolStripMenuItem)viewMenu.WindowsTag).AutomaticallyAssignReusableMnemonics(form.AutomaticMnemonics);
                }
            }
        }

        /// <summary>
        /// Responsible for populating the application's Tools menu with program-specific commands.
        /// </summary>
        /// <param name="doAdd">If true, menu options are added to the <b>Tools</b> menu. If false, 
        /// menu options are removed from the <b>Tools</b> menu.</param>
        private void SetupToolsMenuItems(bool doAdd)
        {
            MainMenuBar mainMenu = (MainMenuBar)CommandBars[CommandBarName.MenuBar];
            MenuBarItem toolsMenu = mainMenu["Tools"];

            if (doAdd)
            {
                // Appends a separator and then the Search entry with Ctrl+Shift+F.
                toolsMenu.AddSeparator("SearchSeparator");
                string commandKey = "Tools.Search";
                string searchCommandName = "SearchLibrary";
                RegisterMenuItem(toolsMenu, commandKey, LibraryMenuBarKeys.SearchLibraryId, Resources.search_16x16, searchCommandName, new EventHandler<ItemEventArgs>(LibraryMenu_SearchLibraryClicked), Keys.F | Keys.Shift | Keys.Control, -1);
            }
            else
            {
                toolsMenu.Remove("SearchSeparator");
                string commandKey = "Tools.Search";
                string searchCommandName = "SearchLibrary";
                UnRegisterMenuItem(toolsMenu, commandKey, searchCommandName, LibraryMenu_SearchLibraryClicked);
            }
        }

        /// <summary>
        /// Responsible for populating the toolstrip panels of the LibraryExplorer with program-specific commands.
        /// </summary>
        /// <param name="doAdd">If true, toolstrip buttons are added to the application's toolstrip. If false, 
        /// toolstrip buttons are removed from the application's toolstrip.</param>
        private void SetupToolbarItems(bool doAdd)
        {
            // Both panels are created only once and reused. Deactivation calls only CleanUp on the
            // toolbar manager, and the panels are disposed in DisposeCore.
            if (doAdd)
            {
                if (_standardToolStripPanel == null)
                {
                    _standardToolStripPanel = new LibraryExplorerStandardToolStripPanel(this);
                }

                if (_searchToolStripPanel == null)
                {
                    _searchToolStripPanel = new BrariVanSearchToolStripPanel(SearchToolStripSettingsKey);
                    // The search panel starts with the library search item selected, the same item
                    // that the Tools > Search dialog uses.
                    _searchToolStripPanel.SelectedEntitySearchItem = LibrarySearchItems.LibrarySearchItem;
                }

                _toolbarManager.BuildToolbar(_standardToolStripPanel, _searchToolStripPanel);
            }
            else
            {
                _toolbarManager.CleanUp();
            }
        }

        protected override void CloseCore()
        {
            // Close the parent form of this Explorer's command bars, if any.
            if( CommandBars != null)
            {
                 // Closing the parent form happens before this explorer's own Dispose call.
                 CommandBars.ParentForm.Close();
            }
            
            Dispose();
        }

        protected override void DisposeCore()
        {
            // The base cleanup runs first, and then each owned panel is disposed and its field is
            // cleared so it cannot be disposed twice.
            base.DisposeCore();

            if (_searchToolStripPanel != null)
            {
                _searchToolStripPanel.Dispose();

                _searchToolStripPanel = null;
            }

            if (_standardToolStripPanel != null)
            {
                _standardToolStripPanel.Dispose();
                _standardToolStripPanel = null;
            }

            if (_navigationBarPanel != null)
            {
                _navigationBarPanel.Dispose();
                _navigationBarPanel = null;
            }

            if (_libraryBrowser != null)
            {
                // Detaching with a new delegate works because delegates with the same target and
                // method compare equal. This releases the panel's reference to this explorer.
                _libraryBrowser.LibrarySelectionChange -= new EventHandler<EditableObjectSelectionChangeEventArgs>(LibraryBrowser_SelectionChange);
                _libraryBrowser.Dispose();
                _libraryBrowser = null;
            }
        } 
        #endregion // Base class overrides

        #region Abstract Property implementations

        public override UserControl BrowseControl
        {
            get
            {
                return _libraryBrowser;
            }
        }

        /// <summary>
        /// Gets the browse grid.
        /// </summary>
        /// <value>The browse grid.</value>
        public override object BrowseGrid
        {
            get
            {
                // Reads the grid from _libraryBrowser, which exists only after the first
                // ActivateCore.
                return _libraryBrowser.LibraryGrid;
            }
        }

        public override EntityCollection Entities
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public override EntityCollection SelectedEntities
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public override ExplorerViewCollection Views
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }
        #endregion // Abstract Property implementations

        #region Event handlers
        // File menu events.
        internal void OnNewLibraryItem(object sender,EventArgs e)
        {
            ExecuteCommand("NewLibraryItem");
        }

        internal void OnOpenLibraryItem(object sender, EventArgs e)
        {
            ExecuteCommand("OpenLibraryItem");
        }

        internal void OnHelp(object sender, EventArgs e)
        {
            Help();
        }

        // Print events
        internal void OnSelectReport(object sender, EventArgs e)
        {
            ExecuteCommand("SelectReport");
        }

        // Edit menu events.
        internal void OnDeleteLibraryItem(object sender, EventArgs e)
        {
            ExecuteCommand("DeleteLibraryItem");
        }

        internal void OnCheckInLibraryItem(object sender, EventArgs e)
        {
            ExecuteCommand("CheckInLibraryItem");
        }
        internal void OnCheckOutLibraryItem(object sender, EventArgs e)
        {
            ExecuteCommand("CheckOutLibraryItem");
        }

        private void LibraryBrowser_SelectionChange(object sender, EditableObjectSelectionChangeEventArgs e)
        {
            // Passes the number of selected object ids to ValidateCommandsState, which receives
            // the count of the current selection and nothing else.
            this.ValidateCommandsState(e.SelectedObjectIds.Count);
        }

        // Tool menu events
        private void LibraryMenu_SearchLibraryClicked(object sender, ItemEventArgs e)
        {
            try
            {
                // The dialog is shown modelessly, so this handler returns at once.
                ModuleSearchDialog search = new ModuleSearchDialog();

                search.EntitySearchItem = LibrarySearchItems.LibrarySearchItem;

                search.Show();
            }
            catch (Exception ex)
            {
                // Any failure while creating or showing the dialog is rethrown as an
                // ApplicationErrorException with the library search error code, keeping the
                // original exception as the cause.
                throw new ApplicationErrorException(ex, LibraryModuleErrorCode.SearchLibraryError);
            }
        }

        private void ViewMenu_DropDownOpening(object sender, EventArgs e)
        {
            // Update the windows menu before showing.
            SetupViewMenuItems(true);
        }
        #endregion

    }
}
