namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    using BrariVan.Application.Framework.AOM;
    using BrariVan.Application.Framework.WinForms;
    using BrariVan.Core.BOM.Library;
    using BrariVan.Core.DataAccess;
    using BrariVan.Framework.ErrorHandling;

    /// <summary>
    /// Converts the data row to a ResourceAllocation.
    /// </summary>
    [CommandHandler("ConvertDataRowToLicenseItem")]
    public class ConvertDataRowToLicenseItem : GetEntityFromDataRowCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConvertDataRowToLicenseItem"/> class for the specified module.
        /// </summary>
        /// <param name="module">The module that declares this command</param>
        public ConvertDataRowToLicenseItem(ApplicationModule module)
            : base(module)
        {
            // The grid key column must match the one LibraryItemCommand reads for ids.
            KeyField = "LIB_ID";
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public override object Clone()
        {
            var cloned = new ConvertDataRowToLicenseItem(Module);
            CloneProperties(cloned);
            return cloned;
        }

        /// <summary>
        /// Gets the error code to use when an exception is thrown and logged.
        /// </summary>
        /// <value></value>
        protected override ErrorCode ErrorCode
        {
            get { return LibraryModuleErrorCode.ConvertDataRowToLicenseItemError; }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="sender">Command invocator.</param>
        /// <param name="args">Command arguments.</param>
        protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
        {
            // The as cast gives null for non-row data, and the next line then throws
            // NullReferenceException.
            var rowData = Data as BrariVanDataRow;
            // The cast throws if the key cell is null or not an int.
            var resourceAllocationId = (int) rowData[KeyField];
            ResourceAllocation resourceAllocation = null;

            var dbSession = DBSession.OpenNew(TDE.Credentials);
            try
            {
                using (dbSession.Connect())
                {
                    // get the resource allocation
                    resourceAllocation = LibraryAddIn.Instance.LibraryModule.Service.GetResourceAllocation(dbSession, resourceAllocationId);
                }
            }
            finally
            {
                // The session is closed before Result is set, so the returned allocation is no
                // longer attached to an open session.
                dbSession.Close();
            }
            // Result stays null if loading throws, because the exception propagates before this
            // assignment.
            Result = resourceAllocation;
        }

        /// <summary>
        /// Gets the Library Response
        /// </summary>
        public ResourceAllocation Result
        {
            get { return (ResourceAllocation) _result; }
            set { _result = value; }
        }
    }
}
