using System.Collections.Generic;

namespace BrariVan.Core.BOM.Library
{
    /// <summary>
    /// A list of library items.
    /// </summary>
    public class ResourceAllocationCollection : List<ResourceAllocation>
    {
    }
}
