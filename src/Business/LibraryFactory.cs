using BrariVan.Core.Credential;

namespace BrariVan.Business.Library
{
    /// <summary>
    /// Creates the Library service.
    /// </summary>
    public static class LibraryFactory
    {
        /// <summary>
        /// Returns a Library service for the given user.
        /// </summary>
        public static Library GetInstance(Credentials credentials)
        {
            return new Library(credentials);
        }
    }
}
