namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    using System;
    using System.Text;
    using System.Windows.Forms;
    using BrariVan.Application.Framework.AOM;
    using BrariVan.Business.Library;
    using BrariVan.Core.BOM.Library;
    using BrariVan.Core.DataAccess;
    using BrariVan.Framework.ErrorHandling;
    using BrariVan.Utility.Common.Logging;

    /// <summary>
    /// Checks in the selected library item
    /// </summary>
    [CommandHandler("CheckInLibraryItem")]
    public class CheckInLibraryItemCommand : LibraryItemCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckInLibraryItemCommand"/> class for the specified module.
        /// </summary>
        /// <param name="module">The module that declares this command</param>
        public CheckInLibraryItemCommand(ApplicationModule module) : base(module) { }

        /// <summary>
        /// Authorize command execution.
        /// </summary>
        protected override void AuthorizeCommand()
        {
            base.ValidateExecutionAuthorization(LibrarySecurableOperations.Modify);
        }

        /// <summary>
        /// Gets a value indicating if prerequiste is met.
        /// </summary>
        /// <value>Is enabling prerequiste met.</value>
        protected override bool IsEnablingPrerequisiteMet
        {
            get
            {
                var isEnablingPrerequisiteMet = false;
                // One item: enabled only when it can be modified and is currently checked out or
                // overdue.
                if (SelectedEntityCount == 1)
                {
                    isEnablingPrerequisiteMet = CanModifySelectedLibraryItem;

                    // Starting from Available keeps the command disabled when neither window kind
                    // supplies a status.
                    ResourceAllocationStatus status = ResourceAllocationStatus.Available;
                    // Check in is only enabled when the item is checked out or overdue
                    if (ApplicationWindow is LibraryItemDetailWindow)
                    {
                        status = ((LibraryItemDetailWindow) ApplicationWindow).ResourceAllocation.Status;
                    }
                    else if (ApplicationWindow is LibraryExplorer && null != BrowseGrid)
                    {
                        status = (ResourceAllocationStatus)(int)BrowseGrid.SelectedDataRow["ComputedLibraryStatusId"];
                    }
                    isEnablingPrerequisiteMet = isEnablingPrerequisiteMet && (status == ResourceAllocationStatus.CheckedOut || status == ResourceAllocationStatus.Overdue);
                }
                else if (SelectedEntityCount > 1)
                {
                    // Several items: enabled without checking status or permission; each item is
                    // checked again while the command runs.
                    isEnablingPrerequisiteMet = true;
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
            var cloned = new CheckInLibraryItemCommand(Module);
            CloneProperties(cloned);
            return cloned;
        }

        /// <summary>
        /// Gets the error code to use when an exception is thrown and logged.
        /// </summary>
        /// <value></value>
        protected override ErrorCode ErrorCode
        {
            get { return LibraryModuleErrorCode.CheckInLibraryItemError; }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="sender">Command invocator.</param>
        /// <param name="args">Command arguments.</param>
        protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
        {
            // Uses TDE.ActiveWindow, not ApplicationWindow as the helpers do, so both must refer
            // to the same window.
            if (TDE.ActiveWindow is IEditor)
            {
                CheckInFromEditor();
                return;
            }

            if (TDE.ActiveWindow is IExplorer)
            {
                CheckInFromExplorer();
                return;
            }
        }

        /// <summary>
        /// Check in resource allocations from the explorer.
        /// </summary>
        private void CheckInFromExplorer()
        {
            // Confirm with the user to check in without saving.
            var title = LibraryAddIn.Instance.Localizer.GetLabelLocalized(3366); // "Check In Confirmation";
            var message = LibraryAddIn.Instance.Localizer.GetLabelLocalized(3367); // "Do you want to check-in the selected Library Item?";
            var result = TDE.ShowDialog(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.No)
            {
                return;
            }

            // Every selected item is checked in inside a single transaction, so an exception rolls
            // back the whole batch.
            var dbSession = DBSession.OpenNew(TDE.Credentials);
            try
            {
                // Used to build a list of errors to be sent to the UI
                var unlockedItems = new StringBuilder();
                var otherCheckedOutItems = new StringBuilder();
                var alreadyCheckedInItems = new StringBuilder();

                // Get selected ResourceAllocations
                var ids = SelectedEntitiesIds;
                using (dbSession.Connect())
                {
                    // Check in ResourceAllocations; consume all errors raised from the CheckIn method
                    dbSession.BeginTransaction();
                    foreach (var id in ids)
                    {
                        // The third argument true makes WasLocked and WasAlreadyLockedBySelf
                        // meaningful for the checks below.
                        var resourceAllocation = LibraryAddIn.Instance.LibraryModule.Service.GetResourceAllocation(dbSession, id, true);

                        // Only LibraryItems that are not 'Available' can be checked back in. 
                        if (resourceAllocation.Status != ResourceAllocationStatus.Available)
                        {
                            //Check the library permission again, this is necessary for concurrency
                            //This item could have been checked out to this user by someone else while this procedure was completed. This check is for detecting this.
                            var permissions = LibraryAddIn.Instance.LibraryModule.Service.GetResourceAllocationPermission(dbSession, id);

                            if (!permissions.CanBeModified)
                            {
                                // Items with no name are skipped silently so that blank lines
                                // never reach the report.
                                if (string.IsNullOrEmpty(resourceAllocation.Name))
                                {
                                    continue;
                                }
                                unlockedItems.AppendLine(resourceAllocation.Name);
                                continue;
                            }

                            // Check-in proceeds only when this call took the lock itself; an item
                            // that was not locked, or was already locked by this user, is reported
                            // as checked out elsewhere.
                            if (!resourceAllocation.WasLocked || resourceAllocation.WasAlreadyLockedBySelf)
                            {
                                if (string.IsNullOrEmpty(resourceAllocation.Name))
                                {
                                    continue;
                                }
                                otherCheckedOutItems.AppendLine(resourceAllocation.Name);
                                continue;
                            }

                            LibraryAddIn.Instance.LibraryModule.Service.CheckIn(resourceAllocation);
                            // Pending status is released only after CheckIn succeeds.
                            resourceAllocation.ReleasePendingStatus();
                        }
                        else if (!string.IsNullOrEmpty(resourceAllocation.Name))
                        {
                            alreadyCheckedInItems.AppendLine(resourceAllocation.Name);
                        }

                        // Unlock the object so it will appear as checked back in.
                        LibraryAddIn.Instance.LibraryModule.Service.UnlockResourceAllocation(dbSession, resourceAllocation);
                    }
                    dbSession.CommitTransaction();

                    // Listeners get every selected id, including items that were skipped or
                    // failed.
                    LibraryAddIn.Instance.LibraryModule.Events.LibraryItemsUpdated(null, new MultiLibraryItemsEventArgs(ids));

                    if (unlockedItems.Length > 0 || otherCheckedOutItems.Length > 0 || alreadyCheckedInItems.Length > 0)
                    {
                        var listOfErrors = new StringBuilder();
                        if (unlockedItems.Length > 0)
                        {
                            var errorMessageLine = LibraryAddIn.Instance.Localizer.GetLabelLocalized(3659);
                            // The localized label is a format string; each list fills its {0} and
                            // keeps one name per line.
                            listOfErrors.AppendFormat(errorMessageLine, unlockedItems);
                        }

                        if (otherCheckedOutItems.Length > 0)
                        {
                            if (listOfErrors.Length > 0)
                            {
                                // Blank lines separate the report sections, e.g. "\r\n\r\n" on
                                // Windows.
                                listOfErrors.Append(String.Format("{0}{0}", Environment.NewLine));
                            }

                            var errorMessageLine = LibraryAddIn.Instance.Localizer.GetLabelLocalized(8879);
                            listOfErrors.AppendFormat(errorMessageLine, otherCheckedOutItems);
                        }

                        if (alreadyCheckedInItems.Length > 0)
                        {
                            if (listOfErrors.Length > 0)
                            {
                                listOfErrors.Append(String.Format("{0}{0}", Environment.NewLine));
                            }

                            const string errorMessageLine = "The following items were already checked in by another user: {0}";
                            listOfErrors.AppendFormat(errorMessageLine, alreadyCheckedInItems);
                        }

                        var errorTitle = LibraryAddIn.Instance.Localizer.GetLabelLocalized(8881);
                        TDE.ShowDialog(listOfErrors.ToString(), errorTitle);
                    }
                }
            }
            catch (Exception)
            {

                // Rollback is attempted only while a transaction is still open; a rollback failure
                // is logged so the original exception can be rethrown.
                if (dbSession.CurrentTransaction != null)
                {
                    try
                    {
                        dbSession.RollbackTransaction();
                    }
                    catch (Exception rollbackException)
                    {
                        Log.Error(rollbackException, "Failed to rollback database transaction.");
                    }
                }
                throw;
            }
            finally
            {
                dbSession.Close();
            }
        }

        /// <summary>
        /// Check in resource allocations from the editor.
        /// </summary>
        private void CheckInFromEditor()
        {
            var resourceAllocation = ((LibraryItemDetailWindow) ApplicationWindow).ResourceAllocation;
            
            // CheckIn ResourceAllocation; consume all errors raised from the CheckIn method
            LibraryAddIn.Instance.LibraryModule.Service.CheckIn( resourceAllocation);
        }
    }
}
