namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    using System;
    using BrariVan.Application.Framework.AOM;
    using BrariVan.Application.Framework.WinForms;
    using BrariVan.Core.BOM;
    using BrariVan.Core.BOM.Library;
    using BrariVan.Core.DataAccess;

    /// <summary>
    /// Abstract class to be used with Library Item commands
    /// </summary>
    public abstract class LibraryItemCommand
        : ApplicationCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LibraryItemCommand"/> class for the specified module.
        /// </summary>
        /// <param name="module">The module that declares this command</param>
        public LibraryItemCommand(ApplicationModule module) : base(module) { }

        /// <summary>
        /// Returns the selected entities ids.
        /// </summary>
        /// <returns>Ids collection.</returns>
        protected virtual IdCollection SelectedEntitiesIds
        {
            // Recomputed on every read, so each access walks the current selection again; callers
            // that need a stable set should copy it once.
            get { return GetSelectedEntityIds(); }
        }

        /// <summary>
        /// Returns the number of selected entities.
        /// </summary>
        protected int SelectedEntityCount
        {
            get
            {
                // An editor always counts as exactly one item; with neither an editor nor a grid
                // the count stays 0, which disables the single-item commands.
                var count = 0;
                if (ApplicationWindow is IEditor)
                {
                    count = 1;
                }
                else if (null != BrowseGrid)
                {
                    count = BrowseGrid.SelectedDataRowCount;
                }
                return count;
            }
        }

        /// <summary>
        /// Returns the library browse grid associated with this command as appropriate
        /// </summary>
        protected BrariVanGrid BrowseGrid
        {
            get
            {
                // A grid passed in as command data wins over the explorer's own grid; if Data is
                // set but is not a grid, the result is null and the explorer is never consulted.
                if (null != Data)
                {
                    return Data as BrariVanGrid;
                }
                if (ApplicationWindow is IExplorer)
                {
                    // The direct casts throw InvalidCastException if the explorer is not a
                    // LibraryExplorer or its browse control is not a LibraryBrowsePanel.
                    var libraryPanel = (LibraryBrowsePanel)((LibraryExplorer)ApplicationWindow).BrowseControl;
                    if (null != libraryPanel)
                    {
                        return libraryPanel.LibraryGrid;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Indicates whether the selected library item can be deleted
        /// </summary>
        public bool CanDeleteSelectedLibraryItem
        {
            get
            {
                if (ApplicationWindow is IEditor)
                {
                    // Licence Item Editor
                    var libraryItemDetailWindow = (LibraryItemDetailWindow)ApplicationWindow;
                    // This asks the database for permissions, so each evaluation of the property
                    // opens and closes its own session.
                    var isAuthorizedToDeleteLibraryItem = IsAuthorizedToDeleteLibraryItem(libraryItemDetailWindow.ResourceAllocation);
                    // An Id of 0 marks an item that was never saved, so it cannot be deleted even
                    // though the permission check passes for it.
                    return isAuthorizedToDeleteLibraryItem && libraryItemDetailWindow.ResourceAllocation.Id != 0 && !libraryItemDetailWindow.ReadOnly;
                }

                if (null != BrowseGrid)
                {
                    if (BrowseGrid.SelectedDataRowCount == 0)
                    {
                        return false;
                    }
                    // Single selection
                    if (BrowseGrid.SelectedDataRowCount == 1)
                    {
                        var row = BrowseGrid.SelectedDataRow;
                        // A single selection trusts the grid's PermitDelete column as it was
                        // loaded, without asking the database again.
                        return (bool)row["PermitDelete"];
                    }
                    
                    // multi-select
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Determine if the authenticated user has sufficient permissions to delete the resource allocation.
        /// </summary>
        /// <returns><c>true</c> if the <see cref="IUser" /> has delete permissions; otherwise, <c>false</c></returns>
        /// <remarks>Always returns true for new resource allocations</remarks>
        private bool IsAuthorizedToDeleteLibraryItem(ResourceAllocation resourceAllocation)
        {
            var authorized = true;
            // Ids of 0 or below skip the database call and count as authorized.
            if (resourceAllocation.Id > 0)
            {
                var resourceAllocationIds = new IdCollection {resourceAllocation.Id};

                var dbSession = DBSession.OpenNew(TDE.Credentials);
                try
                {
                    using (dbSession.Connect())
                    {
                        var permissions = LibraryAddIn.Instance.LibraryModule.Service.GetResourceAllocationPermissions(dbSession, resourceAllocationIds);
                        // An empty permission list counts as allowed; only the first entry is
                        // read, since exactly one id was requested.
                        authorized = permissions.Count == 0 || permissions[0].CanBeDeleted;
                    }
                }
                finally
                {
                    // Close runs in finally so the session is released even when Connect or the
                    // permission query throws.
                    dbSession.Close();
                }
            }
            return authorized;
        }

        /// <summary>
        /// Indicates whether the selected library item can be modified
        /// </summary>
        public bool CanModifySelectedLibraryItem
        {
            get
            {
                if (ApplicationWindow is IEditor)
                {
                    var permitModify = true;

                    // Licence Item Editor
                    var libraryItemDetailWindow = (LibraryItemDetailWindow)ApplicationWindow;
                    if (libraryItemDetailWindow.ReadOnly)
                    {
                        permitModify = false;
                    }
                    else
                    {
                        // A read-only window is never modifiable; otherwise the current permission
                        // is fetched from the database.
                        permitModify = IsAuthorizedToModifyLibraryItem(libraryItemDetailWindow.ResourceAllocation);
                    }
                    return permitModify;
                }

                // Modification is offered only for exactly one row, so multi-selection always
                // yields false here.
                if (null != BrowseGrid && BrowseGrid.SelectedDataRowCount == 1)
                {
                    var row = BrowseGrid.SelectedDataRow;
                    return (bool) row["PermitModify"];
                }
                return false;
            }
        }

        /// <summary>
        /// Determine if the authenticated user has sufficient permissions to modify the resource allocation.
        /// </summary>
        /// <returns><c>true</c> if the <see cref="IUser" /> has modify permissions; otherwise, <c>false</c></returns>
        /// <remarks>Always returns true for new resource allocations</remarks>
        public static bool IsAuthorizedToModifyLibraryItem(ResourceAllocation resourceAllocation)
        {
            var authorized = true;
            if (resourceAllocation.Id > 0)
            {
                var resourceAllocationIds = new IdCollection { resourceAllocation.Id };

                var dbSession = DBSession.OpenNew(TDE.Credentials);
                try
                {
                    using (dbSession.Connect())
                    {
                        var permissions = LibraryAddIn.Instance.LibraryModule.Service.GetResourceAllocationPermissions(dbSession, resourceAllocationIds);
                        // Same rule as the delete check: an empty permission list means allowed,
                        // and new items (Id of 0 or below) are always allowed.
                        authorized = permissions.Count == 0 || permissions[0].CanBeModified;
                    }
                }
                finally
                {
                    dbSession.Close();
                }
            }
            return authorized;
        }


        /// <summary>
        /// Returns the library item id.
        /// </summary>
        /// <returns>Item id collection.</returns>
        private IdCollection GetSelectedEntityIds()
        {
            var selectedEntityIds = new IdCollection();
            if (ApplicationWindow is IEditor)
            {
                // In an editor the list holds the single edited item's Id, which may be 0 for an
                // unsaved item.
                selectedEntityIds.Add(((LibraryItemDetailWindow) ApplicationWindow).ResourceAllocation.Id);
            }
            else
            {
                selectedEntityIds = GetSelectedEntityIds(BrowseGrid);
            }
            return selectedEntityIds;
        }

        private IdCollection GetSelectedEntityIds(BrariVanGrid browseGrid)
        {
            var selectedEntityIds = new IdCollection();
            if (null == browseGrid)
            {
                return selectedEntityIds;
            }

            foreach (BrariVanDataRow rowData in browseGrid.SelectedDataRows)
            {
                // The cast throws if the LIB_ID cell is null or not an int.
                var id = (int) rowData["LIB_ID"];
                selectedEntityIds.Add(id);
            }
            return selectedEntityIds;
        }

        /// <summary>
        /// Gets the resource allocation associated with the selected grid
        /// </summary>
        protected ResourceAllocation GetCurrentLibraryItem()
        {
            var dbSession = DBSession.OpenNew(TDE.Credentials);
            try
            {
                using (dbSession.Connect())
                {
                    return GetCurrentLibraryItem(dbSession);
                }
            }
            finally
            {
                dbSession.Close();
            }
        }

        /// <summary>
        /// Gets the resource allocation associated with the selected grid
        /// </summary>
        protected ResourceAllocation GetCurrentLibraryItem(DBSession dbSession)
        {
            int id;

            // Explorer selection takes priority; any other window kind throws rather than
            // returning null.
            if (ApplicationWindow is IExplorer && ((LibraryExplorer)ApplicationWindow).BrowseControl is LibraryBrowsePanel)
            {
                id = ((LibraryBrowsePanel)((LibraryExplorer)ApplicationWindow).BrowseControl).SelectedResourceAllocationId;
            }
            else if (ApplicationWindow is IEditor && ApplicationWindow is LibraryItemDetailWindow)
            {
                id = ((LibraryItemDetailWindow)ApplicationWindow).ResourceAllocation.Id;
            }
            else
            {
                throw new InvalidOperationException("Library Item command was called from an invalid window.");
            }
            return LibraryAddIn.Instance.LibraryModule.Service.GetResourceAllocation(dbSession, id);
        }

        /// <summary>
        /// Gets item name from a grid using the Library Item's ID.
        /// </summary>
        protected string GetItemNameFromGridByLibraryItemId(int resourceAllocationId, BrariVanDataRow[] datarows)
        {
            foreach (var item in datarows)
            {
                if ((int)item["LIB_ID"] == resourceAllocationId)
                {
                    return (string)item["ITEM"];
                }
            }

            // An empty string means no row with that id, not an item with an empty name.
            return string.Empty;
        }

        /// <summary>
        /// Gets status from a grid using the Library Item's ID.
        /// </summary>
        protected static ResourceAllocationStatus GetStatusFromGridByLibraryItemId(int resourceAllocationId, BrariVanDataRow[] datarows)
        {
            foreach (var item in datarows)
            {
                if ((int)item["LIB_ID"] == resourceAllocationId)
                {
                    return (ResourceAllocationStatus)(int)item["ComputedLibraryStatusId"];
                }
            }
            // An id that is missing from the rows is reported as Available.
            return ResourceAllocationStatus.Available;
        }
    }
}
