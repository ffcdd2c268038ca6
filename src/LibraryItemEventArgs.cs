/*
 * Holds the event data passed when library items are changed, created or deleted in bulk. The
 * change and create arguments each have two constructors: one carries the ResourceAllocation
 * object and the other only its id. The bulk arguments carry a collection of ids, such as the
 * deleted ids that DeleteLibraryItemCommand sends.
 */
using System;

using BrariVan.Application.Framework.AOM;
using BrariVan.Core.BOM;
using BrariVan.Core.BOM.Library;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{        
    /// <summary>
    /// Contains event data for LibraryItemSaved event.
    /// </summary>
    public class LibraryItemChangeEventArgs : EditableObjectChangeEventArgs
    {
        /// <summary>
        /// Set only by the id constructor; it is read only when no object was given.
        /// </summary>
        private int _resourceAllocationId;

        public ResourceAllocation ResourceAllocation
        {
            get
            {
                return (ResourceAllocation)this.EditableObject;
            }
        }

        public int ResourceAllocationId
        { 
            get
            {
                // The object's Id takes priority. The stored field is used only when the id
                // constructor left EditableObject null, and it is 0 if the object constructor was
                // given null.
                if (this.ResourceAllocation == null)
                {
                    return _resourceAllocationId;
                }

                return this.ResourceAllocation.Id;
            }
        }

        public LibraryItemChangeEventArgs(ResourceAllocation resourceAllocation, EditableObjectChangeType editableObjectChangeType)
            : base(resourceAllocation, editableObjectChangeType)
        { }

        public LibraryItemChangeEventArgs(int resourceAllocationId, EditableObjectChangeType editableObjectChangeType)
            : base(null, editableObjectChangeType)
        {
            _resourceAllocationId = resourceAllocationId;
        }
    }

    /// <summary>
    /// Contains event data for LibraryItemCreate event.
    /// </summary>
    public class LibraryItemCreateEventArgs : EventArgs
	{
		#region Fields
		
		private ResourceAllocation _resourceAllocation = null;
		private int _resourceAllocationId;

		#endregion

		public ResourceAllocation ResourceAllocation
		{
			get
			{
				return _resourceAllocation;
			}
		}

        /// <summary>
        /// Unlike the change arguments, this id is not taken from the object. After the object
        /// constructor it stays 0, and after the id constructor ResourceAllocation stays null.
        /// </summary>
        public int ResourceAllocationId
        {
            get
            {
                return _resourceAllocationId;
            }
        }

		public LibraryItemCreateEventArgs(ResourceAllocation resourceAllocation)
		{
			_resourceAllocation = resourceAllocation;
		}

        public LibraryItemCreateEventArgs(int resourceAllocationId)
        {
            _resourceAllocationId = resourceAllocationId;
        }
	}

    public class MultiLibraryItemsEventArgs : EventArgs
    {
        #region Fields

        private IdCollection _resourceAllocationIds = null;

        #endregion

        public IdCollection ResourceAllocationIds
        {
            get
            {
                // Created on first read, so this property never returns null, even after null was
                // assigned or passed to the constructor.
                if (_resourceAllocationIds == null)
                {
                    _resourceAllocationIds = new IdCollection();
                }
                return _resourceAllocationIds;
            }
            set
            {
                _resourceAllocationIds = value;
            }
        }

        public MultiLibraryItemsEventArgs()
        {}

        public MultiLibraryItemsEventArgs(IdCollection resourceAllocationIds)
        {
            // Goes through the setter, so a null collection here still reads back as an empty one.
            this.ResourceAllocationIds = resourceAllocationIds;
        }
    }
}
