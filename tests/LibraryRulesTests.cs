/*
 * Exercises the library service's lock, permission, loan and search rules on the demo database,
 * running each step in its own new session so only persisted state carries between steps. Raw SQL
 * through the fixture sets due dates and reads stored columns directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BrariVan.Business.Library;
using BrariVan.Core.BOM.Library;
using BrariVan.Core.Credential;
using BrariVan.Core.DataAccess;
using BrariVan.Core.Search;
using Xunit;

namespace BrariVan.Library.Tests
{
    /// <summary>The Library's rules, through the service as the commands call it, on the demo database.</summary>
    [Collection("Client")]
    public class LibraryRulesTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so resetting the shared fixture here gives
        /// every test the same starting data.
        /// </summary>
        public LibraryRulesTests(ClientFixture client)
        {
            client.Reset();
        }

        /// <summary>
        /// Runs the work for the named user with a fresh library and database session and returns
        /// its result; the session is closed in the finally even when the work throws.
        /// </summary>
        private static T InSession<T>(string user, Func<BrariVan.Business.Library.Library, DBSession, T> work)
        {
            var credentials = new Credentials(user);
            using (BrariVan.Business.Library.Library library = LibraryFactory.GetInstance(credentials))
            {
                DBSession session = DBSession.OpenNew(credentials);
                try
                {
                    // Connect returns the session to use, so the variable is replaced before work
                    // runs and before the later Close.
                    using (session = session.Connect())
                    {
                        return work(library, session);
                    }
                }
                finally
                {
                    session.Close();
                }
            }
        }

        [Fact]
        public void ALockHeldByAnotherUserIsReportedAndBlocksChanges()
        {
            int id = ClientFixture.IdOf("Projector");
            // Fetching with the lock flag makes tech the holder, and the lock outlives that
            // session.
            Assert.True(InSession("tech", (l, s) => l.GetResourceAllocation(s, id, true).WasLocked));

            ResourceAllocation item = InSession("admin", (l, s) => l.GetResourceAllocation(s, id, true));
            // Admin asking for the same lock does not take it over; it learns who holds it, and
            // modify and delete are both refused.
            Assert.False(item.WasLocked);
            Assert.Equal("tech", item.LockedBy);
            ResourceAllocationPermission permission = InSession("admin", (l, s) => l.GetResourceAllocationPermission(s, id));
            Assert.False(permission.CanBeModified);
            Assert.False(permission.CanBeDeleted);

            // Admin's unlock leaves locked_by unchanged; only tech's own unlock frees the item,
            // after which admin can lock it.
            InSession("admin", (l, s) => { l.UnlockResourceAllocation(s, item); return 0; });
            Assert.Equal("tech", ClientFixture.Sql("SELECT locked_by FROM \"Library\" WHERE lib_id = @p0", id));
            ResourceAllocation own = InSession("tech", (l, s) => l.GetResourceAllocation(s, id, true));
            Assert.True(own.WasAlreadyLockedBySelf);
            InSession("tech", (l, s) => { l.UnlockResourceAllocation(s, own); return 0; });
            Assert.True(InSession("admin", (l, s) => l.LockResourceAllocation(s, l.GetResourceAllocation(s, id))));
        }

        [Fact]
        public void AnItemOutOnLoanCanBeModifiedButNotDeletedAndReadsOverdueWhenPastDue()
        {
            ResourceAllocationPermission permission = InSession("admin", (l, s) => l.GetResourceAllocationPermission(s, ClientFixture.IdOf("Laptop 15\"")));
            Assert.True(permission.CanBeModified);
            Assert.False(permission.CanBeDeleted);

            // Setting the due date to yesterday in the table is enough for the next load to report
            // Overdue.
            ClientFixture.Sql("UPDATE \"Library\" SET due_date = @p0 WHERE item = 'Digital Camera'", DateTime.Today.AddDays(-1));
            ResourceAllocation camera = InSession("admin", (l, s) => l.GetResourceAllocation(s, ClientFixture.IdOf("Digital Camera")));
            Assert.Equal(ResourceAllocationStatus.Overdue, camera.Status);
            // An id with no row raises KeyNotFoundException rather than returning null.
            Assert.Throws<KeyNotFoundException>(() => InSession("admin", (l, s) => l.GetResourceAllocation(s, 999)));
        }

        [Fact]
        public void ACheckOutAndCheckInAreReadBackByNewSessionsWithTheirHistoryRow()
        {
            int id = ClientFixture.IdOf("Conference Phone");
            InSession("admin", (l, s) =>
            {
                ResourceAllocation item = l.GetResourceAllocation(s, id);
                // CheckOut takes no session; the borrower and due date are set afterwards and the
                // whole change is written by PersistResourceAllocation.
                l.CheckOut(item);
                item.AllocatedToId = 2;
                item.DueDate = DateTime.Today;
                l.PersistResourceAllocation(s, item);
                return 0;
            });

            ResourceAllocation lent = InSession("tech", (l, s) => l.GetResourceAllocation(s, id));
            Assert.Equal(ResourceAllocationStatus.Out, lent.Status);
            // Exactly one history row stays open, recording admin as the lender and tech as the
            // borrower.
            ResourceAllocationHistory loan = lent.History.Single(h => h.CheckInDate == null);
            Assert.Equal("admin", loan.User);
            Assert.Equal("tech", loan.AllocatedToInformation.Name);

            InSession("tech", (l, s) =>
            {
                l.CheckIn(lent);
                l.PersistResourceAllocation(s, lent);
                return 0;
            });
            ResourceAllocation returned = InSession("admin", (l, s) => l.GetResourceAllocation(s, id));
            Assert.Equal(ResourceAllocationStatus.In, returned.Status);
            // Check-in clears the borrower, and Single on History shows it closes the open loan
            // row instead of adding another.
            Assert.Null(returned.AllocatedToId);
            Assert.NotNull(returned.History.Single().CheckInDate);
        }

        [Fact]
        public void SearchMatchesAnyFieldInAnyCaseAndOtherTextFindsNothing()
        {
            // Each search builds a handler, runs it, then reads the Library table, whose item
            // column is ITEM.
            Func<string, DataTable> search = text => InSession("admin", (l, s) =>
            {
                SearchHandler handler = l.SearchLibrary(s, text);
                handler.Search();
                return l.GetLibrarySearchResults(s, handler).Tables["Library"];
            });
            // A lowercase code and an uppercase word each find exactly one item, so matching
            // ignores case and looks beyond the item name.
            Assert.Equal("Network Cable Tester", search("a-0003").Rows.Cast<DataRow>().Single()["ITEM"]);
            Assert.Equal("Laptop 15\"", search("DOCKING").Rows.Cast<DataRow>().Single()["ITEM"]);
            Assert.Empty(search("no such item").Rows);
        }
    }
}
