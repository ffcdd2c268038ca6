namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    using System;
    using System.Text;
    using System.Windows.Forms;
    using BrariVan.Application.Framework.AOM;
    using BrariVan.Application.Framework.WinForms;
    using BrariVan.Business.Library;
    using BrariVan.Core.BOM.Library;
    using BrariVan.Core.DataAccess;
    using BrariVan.Framework.ErrorHandling;

    /// <summary>
    /// Checks out the selected library item
    /// </summary>
    [CommandHandler("CheckOutLibraryItem")]
    public class CheckOutLibraryItemCommand : LibraryItemCommand
    {
        #region const

        /// <summary>
        /// Prompt the user to confirm modification of >5 items
        /// </summary>
        private const int _WarnOnEditingManyRowsMessageMetadataId = 3664 ; // This page contains only {0} Unallocated Item(s). Do you want to perform the Check Out?
        private const int _WarnOnEditingManyRowsMessageTitleMetadataId = 3663; // Adding Many Unallocated Items

        /// <summary>
        /// More than 5 selected ids brings up a second confirmation, so 6 ids prompts while 5 does
        /// not.
        /// </summary>
        private const int _WarnOnEditingManyRowsThreshold = 5;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckOutLibraryItemCommand"/> class for the specified module.
        /// </summary>
        /// <param name="module">The module that declares this command</param>
        public CheckOutLibraryItemCommand(ApplicationModule module) : base(module) { }

        /// <summary>
        /// Authorize command execution.
        /// </summary>
        protected override void AuthorizeCommand()
        {
            base.ValidateExecutionAuthorization(LibrarySecurableOperations.Modify);
        }

        /// <summary>
        /// Determines if the prerequisites are met
        /// </summary>
        /// <value>
        /// <c>True</c> if prerequisites are met; otherwise, <c>False</c>.
        /// </value>
        protected override bool IsEnablingPrerequisiteMet
        {
            get
            {
                var isEnablingPrerequisiteMet = false;
                if (SelectedEntityCount == 1)
                {
                    // Check-out is enabled only for exactly one modifiable item whose status is
                    // Available; multi-selection leaves it disabled.
                    isEnablingPrerequisiteMet = CanModifySelectedLibraryItem;
                    if (isEnablingPrerequisiteMet)
                    {
                        // Single Check Out is only enabled when the status is Available
                        var status = ResourceAllocationStatus.CheckedOut;
                        if (ApplicationWindow is LibraryItemDetailWindow)
                        {
                            status = ((LibraryItemDetailWindow) ApplicationWindow).ResourceAllocation.Status;
                        }
                        else if (ApplicationWindow is LibraryExplorer && null != BrowseGrid)
                        {
                            status = (ResourceAllocationStatus) (int) BrowseGrid.SelectedDataRow["ComputedLibraryStatusId"];
                        }
                        // Replaces the permission result, which was true to reach this branch; the
                        // CheckedOut default keeps it disabled when no status is found.
                        isEnablingPrerequisiteMet = (status == ResourceAllocationStatus.Available);
                    }
                }
                return isEnablingPrerequisiteMet;
            }
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>
        /// A new instance that is a clone of this instance.
        /// </returns>
        public override object Clone()
        {
            var cloned = new CheckOutLibraryItemCommand(Module);
            CloneProperties(cloned);
            return cloned;
        }

        /// <summary>
        /// Gets the error code to use when an exception is thrown and logged.
        /// </summary>
        /// <value></value>
        protected override ErrorCode ErrorCode
        {
            get { return LibraryModuleErrorCode.CheckOutLibraryItemError; }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="sender">Command invocator.</param>
        /// <param name="args">Command arguments.</param>
        protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
        {
            if (ApplicationWindow is IEditor)
            {
                CheckOutFromEditor();
                return;
            }

            if ((ApplicationWindow is IExplorer))
            {
                CheckOutFromExplorer();
                return;
            }
        }

        private void CheckOutFromExplorer()
        {
            // Confirm adding of resource allocations with the library operator.
            var confirmationTitle = LibraryAddIn.Instance.Localizer.GetLabelLocalized(4994); // "Check Out Confirmation";
            var confirmationMessage = LibraryAddIn.Instance.Localizer.GetLabelLocalized(4995); // "Do you want to Check Out the selected Item?";
            var result = TDE.ShowDialog(confirmationMessage, confirmationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.No)
            {
                return;
            }

            // If more than X records prompt the user
            if (SelectedEntitiesIds.Count > _WarnOnEditingManyRowsThreshold)
            {
                 // SelectedEntitiesIds walks the grid again on each read; the count fills {0} in
                 // the message.
                 result = LibraryAddIn.Instance.ShowDialog(_WarnOnEditingManyRowsMessageMetadataId, _WarnOnEditingManyRowsMessageTitleMetadataId, MessageBoxButtons.YesNo, MessageBoxIcon.Question, SelectedEntitiesIds.Count);
                 if (result == DialogResult.No)
                 {
                     return;
                 }
            }

            // Wait Cursor
            using (new WaitCursor())
            {
                // Show the CheckedOut LibraryExplorer first so the user gets a quick indication that the CheckOut request was received
                ((LibraryExplorer) TDE.ActiveWindow).BrowseControl.ParentForm.Refresh();

                // Unlike check-in, no transaction is opened here, so each item's check-out stands
                // on its own.
                var dbSession = DBSession.OpenNew(TDE.Credentials);
                try
                {
                    // Used to build a list of errors to be sent to the UI
                    var failedItems = new StringBuilder();
                    var unlockedItems = new StringBuilder();
                    var alreadyCheckedOutItems = new StringBuilder();

                    // Get selected ResourceAllocations
                    var ids = SelectedEntitiesIds;
                    var checkedOutResourceAllocations = new ResourceAllocationCollection();
                    using (dbSession.Connect())
                    {
                        // Check out ResourceAllocations; consume all errors raised from the CheckOut method
                        foreach (var id in ids)
                        {
                            var resourceAllocation = LibraryAddIn.Instance.LibraryModule.Service.GetResourceAllocation(dbSession, id, true);

                            // Only ResourceAllocations that are 'Available' can be checked out. 
                            if (resourceAllocation.Status == ResourceAllocationStatus.Available)
                            {
                                //Check the library permission again, this is necessary for concurrency
                                //This item could have been checked out to this user by someone else while this procedure was completed. This check is for detecting this.
                                var permissions = LibraryAddIn.Instance.LibraryModule.Service.GetResourceAllocationPermission(dbSession, id);

                                if (!permissions.CanBeModified)
                                {
                                    if (string.IsNullOrEmpty(resourceAllocation.Name))
                                    {
                                        continue;
                                    }
                                    unlockedItems.AppendLine(resourceAllocation.Name);
                                    continue;
                                }

                                // WasLocked false means another session held the lock, so the item
                                // is reported and not checked out.
                                if (!resourceAllocation.WasLocked)
                                {
                                    if (string.IsNullOrEmpty(resourceAllocation.Name))
                                    {
                                        continue;
                                    }
                                    alreadyCheckedOutItems.AppendLine(resourceAllocation.Name);
                                    continue;
                                }

                                LibraryAddIn.Instance.LibraryModule.Service.CheckOut(resourceAllocation);
                                // Only items that were checked out are collected; they are opened
                                // in editors afterwards.
                                checkedOutResourceAllocations.Add(resourceAllocation);
                            }
                            else
                            {
                                // Only non-Available items that have a name are listed; every one
                                // of them gives back the lock taken when it was fetched.
                                if (!string.IsNullOrEmpty(resourceAllocation.Name))
                                {
                                    failedItems.AppendLine(resourceAllocation.Name);
                                }
                                LibraryAddIn.Instance.LibraryModule.Service.UnlockResourceAllocation(dbSession, resourceAllocation);
                            }
                        }

                        // Open grid for the Library Items that were successfully checked out first to minimize the performance perception of bulk check out.
                        OpenLibraryItems(dbSession, checkedOutResourceAllocations);

                        // Lastly, notify the user which Library Items failed to be checked out
                        if (failedItems.Length > 0 || unlockedItems.Length > 0 || alreadyCheckedOutItems.Length > 0)
                        {
                            var listOfErrors = new StringBuilder();
                            if (failedItems.Length > 0)
                            {
                                var errorMessageLine = LibraryAddIn.Instance.Localizer.GetLabelLocalized(3659); // Check Out failed for the following items or no longer exist: {0}
                                listOfErrors.AppendFormat(errorMessageLine, failedItems);
                            }

                            if (unlockedItems.Length > 0)
                            {
                                if (listOfErrors.Length > 0)
                                {
                                    listOfErrors.Append(String.Format("{0}{0}", Environment.NewLine));
                                }

                                var errorMessageLine = LibraryAddIn.Instance.Localizer.GetLabelLocalized(8878); // Another user checked out these items while checkout was occurring.All other selected items were checked out successfully. The following items are not checked out: {0}
                                listOfErrors.AppendFormat(errorMessageLine, unlockedItems);
                            }

                            if (alreadyCheckedOutItems.Length > 0)
                            {
                                if (listOfErrors.Length > 0)
                                {
                                    listOfErrors.Append(String.Format("{0}{0}", Environment.NewLine));
                                }

                                const string errorMessageLine = "The following items were already checked out by another user: {0}";
                                listOfErrors.AppendFormat(errorMessageLine, alreadyCheckedOutItems);
                            }

                            var errorTitle = LibraryAddIn.Instance.Localizer.GetLabelLocalized(3658); // "Some unallocated items were not checked out";
                            TDE.ShowDialog(listOfErrors.ToString(), errorTitle);
                        }
                    }
                }
                finally
                {
                    // Closing happens after OpenLibraryItems, which has already detached the
                    // checked-out items from this session.
                    dbSession.Close();
                }
            }
        }

        private void CheckOutFromEditor()
        {
            var resourceAllocation = ((LibraryItemDetailWindow) ApplicationWindow).ResourceAllocation;

            // CheckOut ResourceAllocation; consume all errors raised from the CheckOut method
            LibraryAddIn.Instance.LibraryModule.Service.CheckOut(resourceAllocation);
        }

        /// <summary>
        /// Opens a LibraryItemEntity for each id in the collection
        /// </summary>
        private void OpenLibraryItems(DBSession sessionToDetachFrom, ResourceAllocationCollection resourceAllocations)
        {
            IEditor editor;
            foreach (var item in resourceAllocations)
            {
                // We have to detach the objects from the current session 
                // before opening them in the LibraryItemDetailWindow.
                // A same object can't be loaded in 2 different session 
                // or we will have a runtime exception that the object 
                // is already present in the cache.
                sessionToDetachFrom.Detach(item);

                // Check to see if the item has already been opened; if it has, activate it
                editor = TDE.FindOpenedEditor(LibraryItemDetailWindow.BuildWindowIdentifier(item.Id));
                // An editor already open for the same item is brought forward instead of opening a
                // duplicate.
                if (null != editor)
                {
                    editor.Activate();
                }

                // Otherwise, open a new Library Item 
                else
                {
                    var libraryItem = new LibraryItemEntity(item, EditableObjectChangeType.Update);
                    libraryItem.Activate();
                }
            }
        }
    }
}
