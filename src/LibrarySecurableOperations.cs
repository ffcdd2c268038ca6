/*
 * Exposes the business layer's library securable operations under this add-in namespace, adding no
 * members.
 */
using BrariVan.Business.Library;
using BrariVan.Core.Security;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    public class LibrarySecurableOperations : BrariVan.Business.Library.LibrarySecurableOperations
    {
        public LibrarySecurableOperations()
        {
        }
    }
}
