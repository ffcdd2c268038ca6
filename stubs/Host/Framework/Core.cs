// Stand-in for the host framework's core types (BrariVan.Core.*): credentials, id lists, users,
// securable operations and the search handler. Only the members the Library add-in calls.
using System;
using System.Collections.Generic;
using System.Threading;

namespace BrariVan.Core.Credential
{
    /// <summary>The signed-in user, handed to sessions and services.</summary>
    public class Credentials
    {
        public Credentials(string userName) { UserName = userName; }
        public string UserName { get; private set; }
    }
}

namespace BrariVan.Core.BOM
{
    /// <summary>A list of entity ids.</summary>
    public class IdCollection : List<int>
    {
        public IdCollection() { }
        public IdCollection(IEnumerable<int> ids) : base(ids) { }
    }
}

namespace BrariVan.Core.Security
{
    /// <summary>A host user row.</summary>
    public class UserInformation
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string PhoneExtension { get; set; }
        public bool IsAdministrator { get; set; }
        public override string ToString() { return Name; }
    }

    /// <summary>An operation a user may be granted, named "Module.Operation".</summary>
    public class SecurableOperation
    {
        public SecurableOperation(string name) { Name = name; }
        public string Name { get; private set; }
        public override string ToString() { return Name; }
    }

    public class SecurableOperationCollection : List<SecurableOperation>
    {
    }
}

namespace BrariVan.Core.Search
{
    /// <summary>Runs one search; Result holds what the search function returned.</summary>
    public class SearchHandler
    {
        private readonly Func<object> _search;
        private volatile bool _aborted;

        public SearchHandler(Func<object> search) { _search = search; }

        public object Result { get; private set; }
        public bool IsCompleted { get; private set; }
        public event EventHandler Completed;

        public void Search()
        {
            _aborted = false;
            object result = _search();
            if (_aborted) return;
            Result = result;
            IsCompleted = true;
            if (Completed != null) Completed(this, EventArgs.Empty);
        }

        public void AbortSearch() { _aborted = true; }
    }

    /// <summary>Follows a search handler for the wait dialog.</summary>
    public class SearchEventHandler
    {
        private readonly SearchHandler _handler;
        public SearchEventHandler(SearchHandler handler) { _handler = handler; }
        public SearchHandler Handler { get { return _handler; } }
        public bool IsCompleted { get { return _handler.IsCompleted; } }
    }
}
