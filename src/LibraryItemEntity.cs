/*
 * Wraps a ResourceAllocation as an application entity. The editor it creates is a
 * LibraryItemDetailWindow built from that object and the stored change type.
 */
using BrariVan.Application.Framework.AOM;
using BrariVan.Core.BOM.Library;
using BrariVan.Framework.ErrorHandling;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
	class LibraryItemEntity : ApplicationEntity
	{
		#region Methods

		protected override IEditor CreateEditorCore()
		{
			ResourceAllocation resourceAllocation = (ResourceAllocation)this.BomObject;
			return new LibraryItemDetailWindow(resourceAllocation, ChangeType);
		}

		#endregion

		#region Constructor

		public LibraryItemEntity(object bomObject, EditableObjectChangeType changeType)
			:base(bomObject, changeType)
		{
			// The test compares exact runtime types, so an object of a type derived from
			// ResourceAllocation is also rejected.
			if (bomObject.GetType() != typeof(ResourceAllocation))
			{
				throw new ApplicationErrorException(ErrorCode.InvalidArgumentType, typeof(ResourceAllocation).Name, bomObject.GetType().Name);
			}
		}

		#endregion
	}
}
