namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    using System;
    using System.Windows.Forms;
    using BrariVan.Application.Framework.AOM;
    using BrariVan.Application.Framework.WinForms;
    using BrariVan.Business.Administration;
    using BrariVan.Core.BOM;
    using BrariVan.Core.DataAccess;
    using BrariVan.Core.Localization;
    using BrariVan.Core.Security;

    /// <summary>
    /// An extension to BrariVanPanel for displaying a list of library items.
    /// </summary>
    public partial class LibraryBrowsePanel : BrariVanPanel
    {
        #region Private Member Variables

        /// <summary>
        /// The library explorer that is loading this panel.
        /// </summary>
        private LibraryExplorer _libraryExplorer;

        #endregion Private Member Variables

        #region Public Constructors
        /// <summary>
        /// Creates a new instance of the LibraryBrowsePanel class.
        /// </summary>
        public LibraryBrowsePanel()
            : base()
        {
            // Builds the grid, its view definition and the context menu; every menu item starts
            // disabled until the explorer's command observers enable it.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the LibraryBrowsePanel class.
        /// </summary>
        public LibraryBrowsePanel(LibraryExplorer libraryExplorer)
            : this()
        {
            // Get out if we are not in UI mode
            if (TDE.IsRunning == false) return;

            // Assign member variable
            _libraryExplorer = libraryExplorer;

            // Set up the commands
            SetUpCommands();

            // Hook up to library events
            LibraryAddIn.Instance.LibraryModule.Events.LibraryItemChange +=
                new EventHandler<LibraryItemChangeEventArgs>(Events_LibraryItemChange);
            // Handlers are attached to the shared module events and are never detached in the code
            // shown, so the module keeps the panel reachable after it is closed.
            LibraryAddIn.Instance.LibraryModule.Events.LibraryItemCreate +=
                new EventHandler<LibraryItemCreateEventArgs>(Events_LibraryItemCreate);
            // Bulk deletes and updates arrive on separate multi-item events, in addition to the
            // single-item change event.
            LibraryAddIn.Instance.LibraryModule.Events.LibraryItemsDelete +=
                new EventHandler<MultiLibraryItemsEventArgs>(Events_LibraryItemsDelete);
            // One item can raise both a single-item and a bulk event, so the grid may be refreshed
            // twice for it.
            LibraryAddIn.Instance.LibraryModule.Events.LibraryItemsUpdate +=
                new EventHandler<MultiLibraryItemsEventArgs>(Events_LibraryItemsUpdate);

            // Show the data
            SetUpGrid();
        }
        #endregion Public Constructors

        #region Protected Methods
        /// <summary>
        /// Handles actions taken before binding the panel to the data source.
        /// </summary>
        protected override void PreBindPanelToData()
        {
            // DoEvents re-enters the message loop, so queued input and timer messages can run
            // before binding goes on.
            base.PreBindPanelToData();

            // Force Windows to paint any uncleared focus from the ribbon control before clearing fields.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Handles actions taken after binding the panel to the data source.
        /// </summary>
        protected override void BindPanelToData()
        {
            // The base bind runs first so the grid has data before metadata affects the menus.
            base.BindPanelToData();

            // Metadata is applied after every bind, so the menu items are re-evaluated against the
            // form each time the data is reloaded.
            ApplyMetadata();
        }
        #endregion Protected Methods

        #region Public Methods
        /// <summary>
        /// Used to preload the menu items and toolbar buttons.
        /// </summary>
        public void ApplyMetadata()
        {
            // The explorer must be set before binding, so the parameterless constructor is only
            // usable where BindPanelToData never runs, such as the designer.
            BrariVanForm brariVanForm = _libraryExplorer.CommandBars.ParentForm as BrariVanForm;

            // When the command bars are not hosted in a BrariVanForm, the menu items keep their
            // designer defaults and stay disabled unless a command observer enables them.
            if (brariVanForm == null) return;

            // Set up the local toolbars
            brariVanForm.ApplyMetadata(newLibraryItemToolStripMenuItem, 520);
            // Each number is the metadata id passed to the form for that menu item, so each item
            // must stay paired with its own id.
            brariVanForm.ApplyMetadata(openLibraryItemToolStripMenuItem, LibraryMenuBarKeys.OpenLibraryItemId);
            brariVanForm.ApplyMetadata(printToolStripMenuItem, LibraryMenuBarKeys.PrintReportId);
            brariVanForm.ApplyMetadata(
                deleteLibraryItemToolStripMenuItem, LibraryMenuBarKeys.DeleteLibraryItemId);
            brariVanForm.ApplyMetadata(
                checkOutLibraryItemToolStripMenuItem, LibraryMenuBarKeys.CheckOutLibraryItemId);
            brariVanForm.ApplyMetadata(
                checkInLibraryItemToolStripMenuItem, LibraryMenuBarKeys.CheckInLibraryItemId);
        }

        /// <summary>
        /// First key field of the selected row in the grid.
        /// </summary>
        public int SelectedResourceAllocationId
        {
            // Despite the property name, the value read here is the library id.
            get
            {
                // SelectedDataRow returns null when nothing is selected; with a multi-row
                // selection only that single row is read.
                var selectedRow = libraryGrid.SelectedDataRow;
                if (selectedRow != null)
                {
                    // The cast assumes LIB_ID is never DBNull and is boxed as an int; any other
                    // type throws InvalidCastException instead of returning 0. The id is returned
                    // as read, without checking that it refers to an existing item.
                    return (int) selectedRow["LIB_ID"];
                }
                // Zero stands for "no row selected", so callers cannot tell it from a row whose
                // LIB_ID is zero.
                return 0;
            }
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Hooks up the commands to the local toolbar buttons.
        /// </summary>
        private void SetUpCommands()
        {
            // Set up command observers
            _libraryExplorer.ExplorerCommandObservers["NewLibraryItem"]
                .Add(newLibraryItemToolStripMenuItem);
            // The keys must match the command names used by the click handlers, or the menu item
            // is never enabled and the handler calls a different command.
            _libraryExplorer.ExplorerCommandObservers["OpenLibraryItem"]
                .Add(openLibraryItemToolStripMenuItem);
            _libraryExplorer.ExplorerCommandObservers["DeleteLibraryItem"]
                .Add(deleteLibraryItemToolStripMenuItem);
            _libraryExplorer.ExplorerCommandObservers["CheckInLibraryItem"]
                .Add(checkInLibraryItemToolStripMenuItem);
            _libraryExplorer.ExplorerCommandObservers["CheckOutLibraryItem"]
                .Add(checkOutLibraryItemToolStripMenuItem);
            // Print is bound to the SelectReport command, so it opens report selection instead of
            // printing directly.
            _libraryExplorer.ExplorerCommandObservers["SelectReport"]
                .Add(printToolStripMenuItem);
        }

        /// <summary>
        /// Sets up the grids with column and formatting information.
        /// </summary>
        private void SetUpGrid()
        {
            // Enable auto-refresh for the library
            libraryGrid.AllowAutoRefresh = true;

            // Initialize the BrariVanGrid with credentials
            libraryGrid.InitializeGrid(TDE.Credentials);
        }

        /// <summary>
        /// Occurs when library items have been updated.
        /// </summary>
        /// <param name="sender">The sender of the library item update event.</param>
        /// <param name="e">The EventArgs for the event.</param>
        void Events_LibraryItemsUpdate(object sender, MultiLibraryItemsEventArgs e)
        {
            // The ids are copied into an array because RefreshData takes int[]; an empty list
            // gives a zero-length array.
            int[] resourceAllocationIds = new int[e.ResourceAllocationIds.Count];

            for (int i = 0; i < e.ResourceAllocationIds.Count; i++)
            {
                resourceAllocationIds[i] = e.ResourceAllocationIds[i];
            }
            // Rows that are not in the grid yet can be added by this refresh, which is why the
            // create handler uses it too.
            libraryGrid.RefreshData(resourceAllocationIds);

            // Trigger any command validations that depend upon record state.
            _libraryExplorer.ExplorerCommands.ValidateCommandsState();
        }

        /// <summary>
        /// Occurs when library items have been deleted.
        /// </summary>
        /// <param name="sender">The sender of the library item deleted event.</param>
        /// <param name="e">The EventArgs for the event.</param>
        void Events_LibraryItemsDelete(object sender, MultiLibraryItemsEventArgs e)
        {
            // Copied the same way as in the update handler, so an empty list reaches DeleteRows as
            // an empty array.
            int[] resourceAllocationIds = new int[e.ResourceAllocationIds.Count];

            for (int i = 0; i < e.ResourceAllocationIds.Count; i++)
            {
                resourceAllocationIds[i] = e.ResourceAllocationIds[i];
            }
            libraryGrid.DeleteRows(resourceAllocationIds);

            // Trigger any command validations that depend upon record state.
            _libraryExplorer.ExplorerCommands.ValidateCommandsState();
        }

        /// <summary>
        /// Occurs when a library item has been created.
        /// </summary>
        /// <param name="sender">The sender of the library item created event.</param>
        /// <param name="e">The EventArgs for the event.</param>
        void Events_LibraryItemCreate(object sender, LibraryItemCreateEventArgs e)
        {
            // A single-element array lets a created item share the multi-row RefreshData path.
            int[] resourceAllocationIds = new int[1]
            {
                e.ResourceAllocationId
            };

            // Revalidation comes after the grid is updated so commands see the new row state.
            libraryGrid.RefreshData(resourceAllocationIds);

            // Trigger any command validations that depend upon record state.
            _libraryExplorer.ExplorerCommands.ValidateCommandsState();
        }

        /// <summary>
        /// Occurs when a library item has changed.
        /// </summary>
        /// <param name="sender">The sender of the library item changed event.</param>
        /// <param name="e">The EventArgs for the event.</param>
        void Events_LibraryItemChange(object sender, LibraryItemChangeEventArgs e)
        {
            int[] resourceAllocationIds = new int[1]
            {
                e.ResourceAllocationId
            };

            // Change types other than Edit, Add and Delete leave the grid untouched but still
            // revalidate commands below.
            if (e.EditableObjectChangeType == EditableObjectChangeType.Edit ||
                e.EditableObjectChangeType == EditableObjectChangeType.Add)
            {
                // Add and Edit both refresh in place; a refresh for an id that is not in the grid
                // is left to RefreshData to handle.
                libraryGrid.RefreshData(resourceAllocationIds);
            }
            else if (e.EditableObjectChangeType == EditableObjectChangeType.Delete)
            {
                // Delete removes the row locally without a new query.
                libraryGrid.DeleteRows(resourceAllocationIds);
            }

            // Trigger any command validations that depend upon record state.
            _libraryExplorer.ExplorerCommands.ValidateCommandsState();
        }

        /// <summary>
        /// Fires the library selection changed event.
        /// </summary>
        private void NotifyGridSelectionChanged()
        {
            // Handlers are invoked through the field read here, so a handler removed concurrently
            // by the lock-free remove may still get this one call.
            if (_librarySelectionChange != null)
            {
                // Construct event arguments
                EditableObjectSelectionChangeEventArgs e = new EditableObjectSelectionChangeEventArgs();

                // Add the selected row IDs
                int libraryId;
                foreach (BrariVanDataRow row in libraryGrid.SelectedDataRows)
                {
                    // Each selected row adds one id, in grid selection order; an empty selection
                    // still fires the event with no ids, which listeners can use to clear their
                    // state.
                    libraryId = (int)row["LIB_ID"];
                    e.Add(libraryId);
                }

                // Fire the event
                _librarySelectionChange(this, e);
            }
        }
        #endregion Private Methods

        #region Events

        #region Grid Events
        /// <summary>
        /// Occurs when the user double-clicks a library item.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">The EventArgs for the event.</param>
        private void libraryGrid_DoubleClick(object sender, EventArgs e)
        {
            // The command's Enabled state is checked first so a double-click never runs Open when
            // the current selection does not allow it.
            if (_libraryExplorer.ExplorerCommands["OpenLibraryItem"].Enabled)
            {
                // Execute is passed null; the command works from the explorer's own selection, not
                // from arguments.
                _libraryExplorer.ExplorerCommands["OpenLibraryItem"].Execute(null);
            }
        }

        /// <summary>
        /// Occurs when the grid selection changes.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">The EventArgs for the event.</param>
        private void libraryGrid_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // Notify listeners of selection change
            NotifyGridSelectionChanged();
        }

        /// <summary>
        /// Occurs when the user presses a key while on the library grid.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">The EventArgs for the event.</param>
        private void libraryGrid_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Marked handled before the enabled check, so Return is consumed even when Open is
                // disabled.
                e.Handled = true;
                if (_libraryExplorer.ExplorerCommands["OpenLibraryItem"].Enabled)
                {
                    _libraryExplorer.ExplorerCommands["OpenLibraryItem"].Execute(null);
                }
            }
        }
        #endregion Grid Events

        #region Menu Events
        /// <summary>
        /// Occurs when the user tries to create a new library item.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">The EventArgs for the event.</param>
        private void newLibraryItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu items rely on their command observers to disable them, so these handlers
            // run the command without checking Enabled again.
            _libraryExplorer.ExplorerCommands["NewLibraryItem"].Execute(null);
        }

        /// <summary>
        /// Occurs when the user tries to open an existing library item.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">The EventArgs for the event.</param>
        private void openLibraryItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _libraryExplorer.ExplorerCommands["OpenLibraryItem"].Execute(null);
        }

        /// <summary>
        /// Occurs when the user tries to delete an existing library item.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">The EventArgs for the event.</param>
        private void deleteLibraryItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _libraryExplorer.ExplorerCommands["DeleteLibraryItem"].Execute(null);
        }

        /// <summary>
        /// Occurs when the user tries to check out a library item.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">The EventArgs for the event.</param>
        private void checkOutLibraryItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _libraryExplorer.ExplorerCommands["CheckOutLibraryItem"].Execute(null);
        }

        /// <summary>
        /// Occurs when the user tries to check in a library item.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">The EventArgs for the event.</param>
        private void checkInLibraryItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _libraryExplorer.ExplorerCommands["CheckInLibraryItem"].Execute(null);
        }

        #region Printing
        /// <summary>
        /// Occurs when the user tries to print a library item report.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">The EventArgs for the event.</param>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _libraryExplorer.ExplorerCommands["SelectReport"].Execute(null);
        }
        #endregion Printing
        #endregion Menu Events
        #endregion Events
    }
}
