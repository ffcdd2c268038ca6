/*
 * Provides the one EntitySearchMetadata that holds the label ids for the library search form: the
 * form, its text box, buttons, grid label and search-in combo box.
 */
using BrariVan.Application.Framework.AOM;
using BrariVan.Business.Library;
using BrariVan.Core.BOM.Library;
using BrariVan.Core.Credential;
using BrariVan.Core.DataAccess;
using BrariVan.Core.Search;
using BrariVan.Core.Security;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
	public static class LibrarySearchMetadata
	{
		#region Fields
		private static EntitySearchMetadata _librarySearchMetadataIds;
		#endregion

		#region Properties
		static public EntitySearchMetadata LibrarySearchMetadataIds
		{
			get
			{
				// Built on the first read and then reused, so every caller gets the same instance
				// and sees any change made to it.
				if (_librarySearchMetadataIds == null)
				{
					_librarySearchMetadataIds = CreateLibrarySearchMetadataIds();
				}

				return _librarySearchMetadataIds;
			}
		}
		#endregion

        static private EntitySearchMetadata CreateLibrarySearchMetadataIds()
        {
            EntitySearchMetadata metadataIds = new EntitySearchMetadata();

			metadataIds.FormId = 3665;
			metadataIds.SearchTextBoxId					= 3666;
			metadataIds.SearchButtonId					= 3668;
			metadataIds.NewButtinId						= 3669;
			metadataIds.GridLabelId						= 3670;
			metadataIds.HelpButtonId					= 3671;
			metadataIds.AcceptButtonIdForModuleSearch	= 3672;
			metadataIds.CancelButtonId					= 3673;
			metadataIds.SearchInComboBoxId				= 3667;
			metadataIds.DescriptionLabelId				= -1;
			metadataIds.GridViewComboBoxId				= -1;
			metadataIds.AcceptButtonIdForEntitySearch	= -1;

            return metadataIds;
        }
	}
}
