/*
 * Builds the EntitySearchItem that describes the library search and keeps the last one built in a
 * static field. The public factory takes its label ids from LibrarySearchMetadata and attaches the
 * module. It then stores the item, which LibrarySearchItem returns; that property is null until
 * the factory has run, and each call replaces it. The item ties the search to this add-in's
 * command handlers by name and sets the grid, dialog options and hidden fields.
 */
using System;
using System.Windows.Forms;

using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Business.Library;
using BrariVan.Core.BOM.Library;
using BrariVan.Core.Credential;
using BrariVan.Core.DataAccess;
using BrariVan.Core.Search;
using BrariVan.Core.Security;
using BrariVan.Framework.ErrorHandling;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
	public static class LibrarySearchItems
	{
		private const int LibraryItemsSearchDisplayNameMetadataId = 3335;

		#region Fields
		private static EntitySearchItem _librarySearchItem;
		#endregion

		static public EntitySearchItem LibrarySearchItem
		{
			get
			{
				return LibrarySearchItems._librarySearchItem;
			}
		}

		static public EntitySearchItem CreateLibrarySearchItem(ApplicationModule module, bool isVisible)
		{
			// The metadata instance is created once and shared, so every search item built here
			// refers to the same object.
			EntitySearchItem searchItem = CreateLibrarySearchItem(LibrarySearchMetadata.LibrarySearchMetadataIds, isVisible);

			searchItem.Module = module;
			LibrarySearchItems._librarySearchItem = searchItem;

			return searchItem;
		}

		#region Support Methods

		static private EntitySearchItem CreateLibrarySearchItem(EntitySearchMetadata metadata, bool isVisible)
		{
			EntitySearchItem searchItem = new EntitySearchItem();

			// The item is keyed by the full type name of ResourceAllocation.
			searchItem.Key = typeof(ResourceAllocation).FullName;
			searchItem.IsVisible = isVisible;
			searchItem.DisplayName = LibraryAddIn.Instance.Localizer.GetLabelLocalized(LibraryItemsSearchDisplayNameMetadataId);
			// These names match the CommandHandler attributes in this add-in: "NewLibraryItem",
			// "OpenLibraryItem" and "SearchLibrary" go to NewLibraryItemCommand,
			// OpenLibraryItemCommand and SearchLibraryCommand.
			searchItem.CreateCommandName = "NewLibraryItem";
			searchItem.DataRowConversionCommandName = "ConvertDataRowToLicenseItem";
			searchItem.EditCommandName = "OpenLibraryItem";
			searchItem.SearchCommandName = "SearchLibrary";
			searchItem.EntitySearchMetadata = metadata;
			searchItem.GridTableName = "Library";
			searchItem.GridViewKey = "Library.SearchGrid";
			searchItem.AllowPreviewing = false;
			// Previewing is turned off, so no preview command is named.
			searchItem.ShowItemPreviewCommandName = null;
			searchItem.AddOnTheFlySecurableOperation = LibrarySecurableOperations.Add;
			searchItem.MultiSelectOnEntitySearchDialog = false;
			searchItem.ShowNewButtonOnEntitySearchDialog = false;
			searchItem.ShowSystemViewDropDownOnEntitySearchDialog = false;
			// The system-view drop-down is hidden, so its default view name is left empty.
			searchItem.DefaultViewNameForSystemViewDropDownOnEntitySearchDialog = String.Empty;
			searchItem.ShowAllResultsOnStartupOnEntitySearchDialog = false;
			searchItem.HelpContextId = 5000;
			searchItem.Image = BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.library_16x16.ToBitmap();

			#region Field visibility.

			// These field names are listed as hidden in the search item.
			searchItem.HiddenFields.Add("PermitDelete");
			searchItem.HiddenFields.Add("PermitModify");
			searchItem.HiddenFields.Add("PHONE_EXT");
			searchItem.HiddenFields.Add("STATUS");
			searchItem.HiddenFields.Add("SessionId");
			searchItem.HiddenFields.Add("ComputedLibraryStatusId");

			#endregion Field visibility.

			return searchItem;
		}

		#endregion
	}
}
