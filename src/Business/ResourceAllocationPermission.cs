using System.Collections.Generic;

namespace BrariVan.Business.Library
{
    /// <summary>
    /// What the session's user may do with one library item right now.
    /// </summary>
    public class ResourceAllocationPermission
    {
        /// <summary>Id of the library item.</summary>
        public int Id { get; set; }

        /// <summary>True when no other user holds the item's lock.</summary>
        public bool CanBeModified { get; set; }

        /// <summary>True when the item can be modified and is checked in.</summary>
        public bool CanBeDeleted { get; set; }
    }

    /// <summary>
    /// Permissions of several library items, in the order of the ids asked for.
    /// </summary>
    public class ResourceAllocationPermissionCollection : List<ResourceAllocationPermission>
    {
    }
}
