/*
 * Provides the editing window for one ResourceAllocation, held in _resource. The constructor
 * settles ReadOnly, builds the toolbars and sets the caption. The overridden detail-window hooks
 * then bind the header and change handler, assign menu metadata ids and create the tab panels,
 * wire the library module's named commands to menu items and toolbar buttons, and enable or
 * disable saving. Menu and toolbar handlers validate pending input, run a command or save, and
 * refresh the general panel. That panel is created in LoadTabs, so every handler and the
 * property-change handler depend on PreApplyMetadata having run first. Persist saves through the
 * module service and takes a lock if none was held, and DisposeCore releases it.
 */
using System.ComponentModel;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Core.BOM.Library;
using System;
using System.Drawing;
using BrariVan.Application.TechnicianClient.AddIn.Library.Properties;
using BrariVan.Business.Library;
using BrariVan.Framework.ErrorHandling;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{

    public partial class LibraryItemDetailWindow : BrariVanDetailWindow
    {

        #region " Class Variables "

        /// <summary>
        /// Settings key passed to the search toolbar panel so its saved settings are kept under a
        /// name of their own.
        /// </summary>
        private const string SearchToolStripSettingsKey = "LibraryItemDetailWindowSearchToolStrip";

        #region " Metadata "
        private const int MetaDataIDDetailWindowTitle = 3372;

        private const int MetaDataIDGeneralTabTitle = 3353;
        private const int MetaDataIDCommentsTabTitle = 3351;
        private const int MetaDataIDHistoryTabTitle = 3363;
        #endregion

        #region " Tab Names "
        /// <summary>
        /// Page names that LoadTabs uses both as tab identifiers and as the preferred page of each
        /// tab control.
        /// </summary>
        private const string TabNameGeneral = "libraryItemGeneral";
        private const string TabNameComments = "libraryItemComments";
        private const string TabNameHistory = "libraryItemHistory";
        #endregion

        /// <summary>
        /// The edited object. It is shared with every panel, the header, the commands and the
        /// service calls, and is set to null in DisposeCore.
        /// </summary>
        private ResourceAllocation _resource;

        private LibraryItemGeneralPanel _generalPanel;
        private LibraryItemHistoryPanel _historyPanel;
        private LibraryItemCommentsPanel _commentsPanel;
        private BrariVanSearchToolStripPanel _searchToolStripPanel;
        private LibraryDetailWindowStandardToolStripPanel _standardToolStripPanel;

        private ToolbarManager _toolbarManager;
        #endregion

        #region " Constructors "

        /// <summary>
        /// _resource must be assigned before SetReadOnlyFlag, which reads it. InitializeComponent
        /// must run before the toolbar manager is built, because it creates toolStripContainer1.
        /// ReadOnly must be settled before SetFormCaption, which appends the read-only suffix.
        /// </summary>
        public LibraryItemDetailWindow(ResourceAllocation resourceAllocation, EditableObjectChangeType changeType) : base(resourceAllocation, changeType)
        {
            _resource = resourceAllocation;
            SetReadOnlyFlag(changeType);
            InitializeComponent();

            _toolbarManager = new ToolbarManager(toolStripContainer1);
            _searchToolStripPanel = new BrariVanSearchToolStripPanel(SearchToolStripSettingsKey);
            _searchToolStripPanel.SelectedEntitySearchItem = LibrarySearchItems.LibrarySearchItem;
            _standardToolStripPanel = new LibraryDetailWindowStandardToolStripPanel(this);

            _toolbarManager.BuildToolbar(viewToolbarsMenuItem, _standardToolStripPanel, _searchToolStripPanel);

            CreateWindowIdentifier();

            SetFormCaption();
            
            SetFormIcon();

        }

        /// <summary>
        /// Sets the readonly flag for the window. According to the current state
        /// of the window, the window may be readonly depending on whether or
        /// not the user has the security and the state of the asset.
        /// </summary>
        /// <param name="changeType">Type of change.</param>
        private void SetReadOnlyFlag(EditableObjectChangeType changeType)
        {
            // A new item is always editable, so the security check, the lock check and the
            // locked-by dialog are all skipped.
            if(changeType == EditableObjectChangeType.Add)
            {
                ReadOnly = false;
                return;
            }

            bool modifyAccess = TDE.Security.IsAuthorizedForExecution(LibrarySecurableOperations.Modify);

            bool libraryItemModifyAllowed = LibraryItemCommand.IsAuthorizedToModifyLibraryItem(_resource);

            // Any one failing condition makes the window read-only. For example, with both
            // permissions granted but WasLocked false, ReadOnly becomes true.
            ReadOnly = !modifyAccess || !libraryItemModifyAllowed || !_resource.WasLocked;

            // The dialog appears only when a non-blank LockedBy is present. A user who lacks
            // rights on an item nobody has locked gets a read-only window with no message.
            if(ReadOnly && !string.IsNullOrWhiteSpace(_resource.LockedBy))
            {
                var popupTitle = LibraryAddIn.Instance.Localizer.GetLabelLocalized(8885);
                var popupMessageFormat = LibraryAddIn.Instance.Localizer.GetLabelLocalized(8886);
                // The localized format receives the item name as {0} and LockedBy as {1}.
                var popupMessage = string.Format(popupMessageFormat, _resource.Name, _resource.LockedBy);
                TDE.ShowDialog(popupMessage, popupTitle);
            }
        }
        #endregion

        #region " Methods "
        private void LoadTabs()
        {
            // Tab layout settings are stored under the type name, "LibraryItemDetailWindow".
            _brariVanTabControlPair.UserSettingsKey = typeof(LibraryItemDetailWindow).Name;
            _brariVanTabControlPair.MainTabControl.PreferredTabPageName = TabNameGeneral;
            _brariVanTabControlPair.SecondaryTabControl.PreferredTabPageName = TabNameComments;

            // General goes in the main tab control, while Comments and History share the secondary
            // one. Each panel gets the same _resource and this window.
            _generalPanel = new LibraryItemGeneralPanel(_resource, this);
            _brariVanTabControlPair.AddPage(new BrariVanTabPage(Localizer[MetaDataIDGeneralTabTitle], TabNameGeneral, _generalPanel), BrariVanTabControlPair.TabControlsPresent.MainTabControl);

            _commentsPanel = new LibraryItemCommentsPanel(_resource, this);
            _brariVanTabControlPair.AddPage(new BrariVanTabPage(Localizer[MetaDataIDCommentsTabTitle], TabNameComments, _commentsPanel), BrariVanTabControlPair.TabControlsPresent.SecondaryTabControl);

            _historyPanel = new LibraryItemHistoryPanel(_resource, this);
            _brariVanTabControlPair.AddPage(new BrariVanTabPage(Localizer[MetaDataIDHistoryTabTitle], TabNameHistory, _historyPanel), BrariVanTabControlPair.TabControlsPresent.SecondaryTabControl);
        }

        /// <summary>
        /// Save stays disabled whenever the window is read-only. Otherwise it requires the Add or
        /// Modify permission that matches the change type, and any other change type leaves it
        /// false.
        /// </summary>
        private void EnableOrDisableSaveButtonsAndToolbarItems()
        {
            var insertOrUpdateAllowed = false;

            if(!ReadOnly)
            {
                if(EditableObjectChangeType == EditableObjectChangeType.Add)
                    insertOrUpdateAllowed = TDE.Security.IsAuthorizedForExecution(LibrarySecurableOperations.Add);

                else if (EditableObjectChangeType == EditableObjectChangeType.Modify)
                    insertOrUpdateAllowed = TDE.Security.IsAuthorizedForExecution(LibrarySecurableOperations.Modify);
            }

            saveMenuItem.Enabled = insertOrUpdateAllowed;
            saveAndClose.Enabled = insertOrUpdateAllowed;

            // The standard toolbar's save entries mirror the File menu, so both surfaces always
            // agree.
            _standardToolStripPanel.saveToolStripMenuItem.Enabled = insertOrUpdateAllowed;
            _standardToolStripPanel.saveAndCloseToolStripMenuItem.Enabled = insertOrUpdateAllowed;
            _standardToolStripPanel.saveToolStripSplitButton.Enabled = insertOrUpdateAllowed;
        }

        private void SetupCommands()
        {
            // Each command is looked up by name, bound to this window and registered in
            // EditorCommands. An observer then ties its menu item and any toolbar button to the
            // command's state. The same name is the key the handlers use in EditorCommands["..."],
            // so both must stay identical.
            var addLibraryItemCommand = LibraryAddIn.Instance.LibraryModule.Commands["NewLibraryItem"];
            addLibraryItemCommand.ApplicationWindow = this;
            EditorCommands.Add(addLibraryItemCommand);
            CommandObserver newItemObserver = new CommandObserver(addLibraryItemCommand);
            newItemObserver.Add(newLibraryItemMenuItem);
            EditorCommandObservers.Add("NewLibraryItem", newItemObserver);

            var deleteLibraryItemCommand = LibraryAddIn.Instance.LibraryModule.Commands["DeleteLibraryItem"];
            deleteLibraryItemCommand.ApplicationWindow = this;
            EditorCommands.Add(deleteLibraryItemCommand);
            CommandObserver deleteObserver = new CommandObserver(deleteLibraryItemCommand);
            deleteObserver.Add(deleteMenuItem);
            deleteObserver.Add(_standardToolStripPanel.deleteToolStripButton);
            EditorCommandObservers.Add("DeleteLibraryItem", deleteObserver);

            var checkInLibraryItemCommand = LibraryAddIn.Instance.LibraryModule.Commands["CheckInLibraryItem"];
            checkInLibraryItemCommand.ApplicationWindow = this;
            EditorCommands.Add(checkInLibraryItemCommand);
            CommandObserver checkInObserver = new CommandObserver(checkInLibraryItemCommand);
            checkInObserver.Add(checkInMenuItem);
            checkInObserver.Add(_standardToolStripPanel.checkInToolStripButton);
            EditorCommandObservers.Add("CheckInLibraryItem", checkInObserver);

            var checkOutLibraryItemCommand = LibraryAddIn.Instance.LibraryModule.Commands["CheckOutLibraryItem"];
            checkOutLibraryItemCommand.ApplicationWindow = this;
            EditorCommands.Add(checkOutLibraryItemCommand);
            CommandObserver checkOutObserver = new CommandObserver(checkOutLibraryItemCommand);
            checkOutObserver.Add(_standardToolStripPanel.checkOutToolStripButton);
            checkOutObserver.Add(checkOutMenuItem);
            EditorCommandObservers.Add("CheckOutLibraryItem", checkOutObserver);
        }

        /// <summary>
        /// The general panel is left out of the base default-setting pass, while every other
        /// container still receives it.
        /// </summary>
        protected override void SetControlDefaults(IMetadataContainable container)
        {
            if(!(container is LibraryItemGeneralPanel))
                base.SetControlDefaults(container);
        }

        /// <summary>
        /// Unlocking has to happen before _resource is cleared, and unsubscribing stops property
        /// changes from reaching this disposed window. Each panel is null-checked because LoadTabs
        /// may never have run.
        /// </summary>
        protected override void DisposeCore()
        {
            LibraryAddIn.Instance.LibraryModule.Unlock(_resource);
            _resource.PropertyChanged -= ResourceOnPropertyChanged;
            _resource = null;

            if(_toolbarManager != null)
            {
                _toolbarManager.Dispose();
                _toolbarManager = null;
            }

            if(_searchToolStripPanel != null)
            {
                _searchToolStripPanel.Dispose();
                _searchToolStripPanel = null;
            }

            if(_standardToolStripPanel != null)
            {
                _standardToolStripPanel.Dispose();
                _standardToolStripPanel = null;
            }

            if(_generalPanel != null)
            {
                _generalPanel.Dispose();
                _generalPanel = null;
            }

            if(_historyPanel != null)
            {
                _historyPanel.Dispose();
                _historyPanel = null;
            }

            if(_commentsPanel != null)
            {
                _commentsPanel.Dispose();
                _commentsPanel = null;
            }
        }

        /// <summary>
        /// The base save runs first, then the module service persists the resource in the window's
        /// DBSession, and the pending status is released.
        /// </summary>
        public override void Persist()
        {
            base.Persist();
            LibraryAddIn.Instance.LibraryModule.Service.PersistResourceAllocation(DBSession, _resource);
            _resource.ReleasePendingStatus();

            // After a save on an item without a lock, such as the first save of a new item, the
            // window tries to lock it and stores whether that succeeded.
            if(!_resource.WasLocked)
                _resource.WasLocked = LibraryAddIn.Instance.LibraryModule.Service.LockResourceAllocation(DBSession, _resource);
        }

        public override void NotifyEditableObjectChanged(EditableObjectChangeType editableObjectChangeType)
        {
            base.NotifyEditableObjectChanged(editableObjectChangeType);
            // Other windows hear about the change through the library module's LibraryItemChanged
            // event, which carries the resource and the change type.
            var libraryChange = new LibraryItemChangeEventArgs(_resource, editableObjectChangeType);
            LibraryAddIn.Instance.LibraryModule.Events.LibraryItemChanged(this, libraryChange);
        }

        public ResourceAllocation ResourceAllocation
        {
            get { return _resource; }
        }

        protected override void BindFormToData()
        {
            base.BindFormToData();
            libraryItemHeaderPanel.ResourceAllocation = _resource;
            // This subscription is paired with the removal in DisposeCore.
            _resource.PropertyChanged += ResourceOnPropertyChanged;
        }
        private void ResourceOnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Only a CheckOutDate change reacts here. Command states are re-evaluated, and the
            // general panel rebinds and updates its state so check-in and check-out controls stay
            // consistent.
            if(args.PropertyName == "CheckOutDate")
            {
                EditorCommands.ValidateCommandsState();
                _generalPanel.RefreshBindings();
                _generalPanel.UpdateState();
            }
            
        }

        /// <summary>
        /// Reads and writes the status strip label text.
        /// </summary>
        public string StatusText
        {
            get { return toolStripStatusLabel.Text; }
            set { toolStripStatusLabel.Text = value; }
        }

        protected override void PostBindFormToData()
        {
            base.PostBindFormToData();
            // Commands are wired after binding, because SetupCommands reaches into
            // _standardToolStripPanel, which the constructor created. Save enablement is then
            // computed from ReadOnly and the change type.
            SetupCommands();
            EnableOrDisableSaveButtonsAndToolbarItems();
        }

        protected override void PreApplyMetadata()
        {
            base.PreApplyMetadata();
            // Top-level menus get their ids through the window, and sub-items through their parent
            // menu item.
            SetMetadataId(fileMenuItem, 513);
            fileMenuItem.SetMetadataId(saveMenuItem, 549);
            fileMenuItem.SetMetadataId(saveAndClose, 550);
            fileMenuItem.SetMetadataId(newMenuItem, 520);
            newMenuItem.SetMetadataId(newLibraryItemMenuItem, LibraryMenuBarKeys.NewLibraryItemId);
            fileMenuItem.SetMetadataId(deleteMenuItem, LibraryMenuBarKeys.DeleteLibraryItemId);
            fileMenuItem.SetMetadataId(closeMenuItem, 524);

            SetMetadataId(viewMenuItem, 515);
            viewMenuItem.SetMetadataId(viewToolbarsMenuItem, 534);
            viewMenuItem.SetMetadataId(tabsMenuItem,4735);

            SetMetadataId(actionMenuItem, 519);
            actionMenuItem.SetMetadataId(checkInMenuItem, LibraryMenuBarKeys.CheckInLibraryItemId);
            actionMenuItem.SetMetadataId(checkOutMenuItem, LibraryMenuBarKeys.CheckOutLibraryItemId);

            SetMetadataId(helpMenuItem, 518);
            helpMenuItem.SetMetadataId(brarivanHelpMenuItem, 547);
            helpMenuItem.SetMetadataId(aboutMenuItem, 548);

            // LoadTabs creates _generalPanel here, before any handler can use it.
            LoadTabs();
        }

        protected override void PostApplyMetadata()
        {
            base.PostApplyMetadata();
            // Replaces the designer's empty tabsContextMenuStrip with a menu built from the tab
            // pair. Passing components ties its disposal to the form's container.
            tabsMenuItem.DropDown = this._brariVanTabControlPair.GetTabMenu(components);
        }

        public override void CreateWindowIdentifier()
        {
            WindowIdentifier = BuildWindowIdentifier(_resource.Id);
        }

        private void SetFormCaption()
        {
            var caption = Localizer[MetaDataIDDetailWindowTitle];

            if (ReadOnly)
                caption = string.Format("{0} - {1}", caption, ReadOnlyLocalizedString);
            
            WindowCaption = caption;
        }

        private void SetFormIcon()
        {
            Icon = Properties.Resources.LibraryWindowIcon;
        }

        /// <summary>
        /// A saved item with Id 42 gives "ResourceAllocation-42". An Id of zero or less uses
        /// DateTime.Now.Ticks instead, so separate unsaved windows normally get distinct
        /// identifiers.
        /// </summary>
        internal static string BuildWindowIdentifier(int resourceId)
        {
            string result = null;

            if (resourceId > 0)
            {
                result = string.Format("ResourceAllocation-{0}", resourceId);
            }
            else
            {
                result = string.Format("ResourceAllocation-{0}", DateTime.Now.Ticks);
            }

            return result;
        }

        /// <summary>
        /// Validate commits pending control edits so that IsDirty is current. IsDirty is passed to
        /// the base instead of the caller's flag, so the argument is ignored.
        /// </summary>
        public override bool ShouldPromptToSave(bool shouldAlwaysPromptToSaveNew)
        {
            Validate();
            return base.ShouldPromptToSave(IsDirty);
        }

        /// <summary>
        /// Command states are refreshed after validation and before SaveAndClose.
        /// </summary>
        internal void OnSaveAndClose(object sender, EventArgs e)
        {
            Validate();
            EditorCommands.ValidateCommandsState();
            SaveAndClose();
        }

        /// <summary>
        /// After saving, command states are refreshed and the general panel rebinds, so it shows
        /// the persisted values.
        /// </summary>
        internal void OnSave(object sender, EventArgs e)
        {
            Validate();
            Save();

            EditorCommands.ValidateCommandsState();
            _generalPanel.RefreshBindings();
            _generalPanel.UpdateState();
        }

        internal void OnHelp(object sender, EventArgs e)
        {
            Help();
        }

        private void brarivanHelpMenuItem_Click(object sender, EventArgs e)
        {
            BrariVanHelp();
        }

        private void closeMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void aboutMenuItem_Click(object sender, EventArgs e)
        {
            TDE.Integration.ShowHelpAboutDialog();
        }

        /// <summary>
        /// Validate pushes edits into _resource before the command runs. Afterwards the general
        /// panel state and command states are updated for the new checkout.
        /// </summary>
        internal void OnCheckOut(object sender, EventArgs e)
        {
            Validate();
            EditorCommands["CheckOutLibraryItem"].Execute(this);
            _generalPanel.UpdateState();
            EditorCommands.ValidateCommandsState();
        }

        /// <summary>
        /// Check-in also rebinds the general panel, which check-out leaves to the CheckOutDate
        /// handler.
        /// </summary>
        internal void OnCheckIn(object sender, EventArgs e)
        {
            Validate();
            EditorCommands["CheckInLibraryItem"].Execute(this);
            EditorCommands.ValidateCommandsState();
            _generalPanel.RefreshBindings();
            _generalPanel.UpdateState();
        }

        /// <summary>
        /// No refresh follows the delete command.
        /// </summary>
        internal void OnDelete(object sender, EventArgs e)
        {
            Validate();
            EditorCommands["DeleteLibraryItem"].Execute(this);
        }

        /// <summary>
        /// The new-item command runs with this window as its context, and the command states are
        /// refreshed afterwards.
        /// </summary>
        private void newLibraryItemMenuItem_Click(object sender, EventArgs e)
        {
            Validate();
            EditorCommands["NewLibraryItem"].Execute(this);
            EditorCommands.ValidateCommandsState();
        }

        #endregion
    }

}
