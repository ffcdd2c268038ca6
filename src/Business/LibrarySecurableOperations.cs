using BrariVan.Core.Security;

namespace BrariVan.Business.Library
{
    /// <summary>
    /// The operations of the Library that a user may be granted: View, Add, Modify and Delete.
    /// </summary>
    public class LibrarySecurableOperations
    {
        /// <summary>Add library items.</summary>
        public static readonly SecurableOperation Add = new SecurableOperation("Library.Add");

        /// <summary>See the Library module and its items.</summary>
        public static readonly SecurableOperation View = new SecurableOperation("Library.View");

        /// <summary>Edit, check out and check in library items.</summary>
        public static readonly SecurableOperation Modify = new SecurableOperation("Library.Modify");

        /// <summary>Delete library items.</summary>
        public static readonly SecurableOperation Delete = new SecurableOperation("Library.Delete");

        private static readonly LibrarySecurableOperations _instance = new LibrarySecurableOperations();

        /// <summary>
        /// Initializes a new instance; the operations themselves are shared (static).
        /// </summary>
        public LibrarySecurableOperations()
        {
        }

        /// <summary>The shared instance.</summary>
        public static LibrarySecurableOperations Instance
        {
            get { return _instance; }
        }

        /// <summary>A new collection holding the four operations.</summary>
        public SecurableOperationCollection Operations
        {
            get { return new SecurableOperationCollection { Add, View, Modify, Delete }; }
        }
    }
}
