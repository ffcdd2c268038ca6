using System;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
	#region Types

    /// <summary>
    /// Stores the list of all events sent by the Library Module.
    /// </summary>
    public sealed class LibraryModuleEvents
	{
		#region Constructors, Destructor

		/// <summary>
		/// Default constructor
		/// </summary>
		public LibraryModuleEvents()
		{
		}

		#endregion

        /// <summary>
        /// Releases all resources used by this 
        /// <see cref="LibraryModuleEvents"/>.
        /// </summary>
        /// <remarks>
        /// Call this method when you are finished using the 
        /// <see cref="LibraryModuleEvents"/>. The 
        /// <see cref="Dispose()"/> method leaves the 
        /// <see cref="LibraryModuleEvents"/> in an unusable 
        /// state. After calling <see cref="Dispose()"/>, you must 
        /// release all references to the <see cref="LibraryModuleEvents"/> 
        /// so the memory it was occupying can be reclaimed by garbage 
        /// collection.
        /// </remarks>
        public void Dispose()
        {
            // Clearing every event field detaches all subscribers, so handlers no longer keep this
            // object's listeners alive and later raise calls become no-ops.
            LibraryItemCreate = null;
            LibraryItemChange = null;
            LibraryItemsUpdate = null;
            LibraryItemsDelete = null;
        }

		/// <summary>
		/// Occurs when a library item is created in the Library Module.
		/// </summary>
		public event EventHandler<LibraryItemCreateEventArgs> LibraryItemCreate;

        /// <summary>
        /// Occurs when a library item is changed in the Library Module.
        /// </summary>
        public event EventHandler<LibraryItemChangeEventArgs> LibraryItemChange;

		/// <summary>
		/// Occurs when the properties of one or more library items are updated in the Library Module.
		/// </summary>
		public event EventHandler<MultiLibraryItemsEventArgs> LibraryItemsUpdate;

		/// <summary>
		/// Occurs when one or more library items are deleted in the Library Module.
		/// </summary>
		public event EventHandler<MultiLibraryItemsEventArgs> LibraryItemsDelete;

        /// <summary>
        /// Raises LibraryItemCreate with the caller's sender and args unchanged; does nothing when
        /// no handler is attached.
        /// </summary>
        public void LibraryItemCreated(object sender, LibraryItemCreateEventArgs args)
        {
            // The null check and the invocation read the field twice, so a handler removed on
            // another thread between them could leave a null delegate to call.
            if (LibraryItemCreate != null)
            {
                LibraryItemCreate(sender, args);
            }
        }

        /// <summary>
        /// Raises LibraryItemChange; a handler that throws stops the remaining handlers and the
        /// exception reaches the caller.
        /// </summary>
        public void LibraryItemChanged(object sender, LibraryItemChangeEventArgs args)
        {
            if (LibraryItemChange != null)
            {
                LibraryItemChange(sender, args);
            }
        }

        /// <summary>
        /// Raises LibraryItemsUpdate for one or more items sharing a single args instance.
        /// </summary>
        public void LibraryItemsUpdated(object sender, MultiLibraryItemsEventArgs args)
        {
            if (LibraryItemsUpdate != null)
            {
                LibraryItemsUpdate(sender, args);
            }
        }

        /// <summary>
        /// Raises LibraryItemsDelete; shares its args type with LibraryItemsUpdate, so handlers
        /// tell the two apart only by which event fired.
        /// </summary>
        public void LibraryItemsDeleted(object sender, MultiLibraryItemsEventArgs args)
        {
            if (LibraryItemsDelete != null)
            {
                LibraryItemsDelete(sender, args);
            }
        }
	}

	#endregion
}
