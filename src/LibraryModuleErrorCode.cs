/*
 * Declares the Library module's error codes as a fixed set of static instances of an ErrorCode
 * subtype, each built from a code string in the Module.Library.NNN sequence and tagged with a
 * DefaultErrorMessage attribute that gives its default text. These instances can be passed
 * wherever an ErrorCode is expected, such as the LibraryAddInException constructors.
 */
using BrariVan.Framework.ErrorHandling;
using BrariVan.Application.Framework.AOM;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    public sealed class LibraryModuleErrorCode : ErrorCode
    {
        /// <summary>
        /// Private, so the static fields below are the only instances; a new code is added as
        /// another field with the next number in the sequence.
        /// </summary>
        private LibraryModuleErrorCode(string code)
            : base(code)
        {
        }

        [DefaultErrorMessage("Error creating a library item")]
        public static readonly LibraryModuleErrorCode CreatingLibraryItemError = new LibraryModuleErrorCode("Module.Library.001");

        [DefaultErrorMessage("Error opening a library item")]
        public static readonly LibraryModuleErrorCode OpeningLibraryItemError = new LibraryModuleErrorCode("Module.Library.002");

        [DefaultErrorMessage("Error deleting a library item")]
        public static readonly LibraryModuleErrorCode DeletingLibraryItemError = new LibraryModuleErrorCode("Module.Library.003");

        [DefaultErrorMessage("Error checking out a library item")]
        public static readonly LibraryModuleErrorCode CheckOutLibraryItemError = new LibraryModuleErrorCode("Module.Library.004");

        [DefaultErrorMessage("Error checking in a library item")]
        public static readonly LibraryModuleErrorCode CheckInLibraryItemError = new LibraryModuleErrorCode("Module.Library.005");

        [DefaultErrorMessage("Error searching library")]
        public static readonly LibraryModuleErrorCode SearchLibraryError = new LibraryModuleErrorCode("Module.Library.006");

        [DefaultErrorMessage("Error converting datarow to library item")]
        public static readonly LibraryModuleErrorCode ConvertDataRowToLicenseItemError = new LibraryModuleErrorCode("Module.Library.007");
        
    }
}
