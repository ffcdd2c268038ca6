/*
 * Names the library module's commands; each value is a key into the explorer's
 * ExplorerCommandObservers table, so it must match the key the explorer registers for that
 * command.
 */
using System.Windows.Forms;
using BrariVan.Core.BOM;
using BrariVan.Core.DataAccess;
using BrariVan.Core.Search;
using BrariVan.Core.Localization;
using BrariVan.Core.Security;
using BrariVan.Core.Credential;
using BrariVan.Utility.Common;
using BrariVan.Utility.Common.BOM;
using BrariVan.Framework.ErrorHandling;
using BrariVan.Framework.ErrorHandling.Common;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Application.Framework.WinForms.Controls;
using BrariVan.Application.TechnicianClient.AddIn.Administration;
using BrariVan.Business.Administration;
using BrariVan.Business.Library;
using BrariVan.Application.TechnicianClient.AddIn.Inventory;


namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    /// <summary>
    /// Defines a new command that can be executed.
    /// </summary>
    public static class LibraryModuleCommandName
    {
        /// <summary>
        /// Each value equals its constant's name; being const strings, they are copied into calling
        /// code at compile time, so changing one requires rebuilding every caller.
        /// </summary>
        public const string NewLibraryItem = "NewLibraryItem";
        public const string OpenLibraryItem = "OpenLibraryItem";
        public const string DeleteLibraryItem = "DeleteLibraryItem";
        public const string CheckOutLibraryItem = "CheckOutLibraryItem";
        public const string CheckInLibraryItem = "CheckInLibraryItem";
        public const string SearchLibrary = "SearchLibrary";
        public const string ConvertDataRowToLicenseItem = "ConvertDataRowToLicenseItem";
    }
}
