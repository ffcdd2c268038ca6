using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BrariVan.Core.BOM;
using BrariVan.Core.BOM.Library;
using BrariVan.Core.Credential;
using BrariVan.Core.DataAccess;
using BrariVan.Core.Search;
using BrariVan.Core.Security;

namespace BrariVan.Business.Library
{
    /// <summary>
    /// The Library service: loads, locks, checks out and in, saves, deletes and searches library items
    /// (tables "Library" and "LibHist", view vLibraryBrowse).
    /// </summary>
    /// <remarks>
    /// Locks are per user name (the session's <see cref="Credentials.UserName"/>), stored with the item
    /// and written at once. The database stores only the statuses In and Out; Overdue is computed from
    /// the due date and the pending statuses exist only in memory until the item is persisted.
    /// </remarks>
    public class Library : IDisposable
    {
        private const string ItemSelect =
            "SELECT l.LIB_ID, l.ITEM, l.SERIAL_NUMBER, l.ASSET_TAG, l.COMMENTS, v.\"ComputedLibraryStatusId\" AS STATUS_ID, " +
            "l.ALLOCATED_TO, u.user_name, u.phone_ext, u.is_admin, l.CHECK_OUT_DATE, l.DUE_DATE, l.LOCKED_BY " +
            "FROM \"Library\" l JOIN vLibraryBrowse v ON v.\"LIB_ID\" = l.LIB_ID " +
            "LEFT JOIN users u ON u.user_id = l.ALLOCATED_TO WHERE l.LIB_ID = @p0";

        private const string HistorySelect =
            "SELECT h.LIB_HIST_ID, h.ALLOCATED_TO, u.user_name, u.phone_ext, u.is_admin, h.TECHNICIAN, " +
            "h.CHECK_OUT_DATE, h.DUE_DATE, h.CHECK_IN_DATE, h.COMMENTS " +
            "FROM \"LibHist\" h LEFT JOIN users u ON u.user_id = h.ALLOCATED_TO " +
            "WHERE h.LIB_ID = @p0 ORDER BY h.CHECK_OUT_DATE, h.LIB_HIST_ID";

        private readonly Credentials _credentials;

        /// <summary>
        /// Initializes the service for a user; <see cref="LibraryFactory.GetInstance"/> is the usual way.
        /// </summary>
        public Library(Credentials credentials)
        {
            _credentials = credentials;
        }

        /// <summary>The user the service was created for.</summary>
        public Credentials Credentials
        {
            get { return _credentials; }
        }

        #region Load and lock

        /// <summary>
        /// Loads an item and its history without locking it; the session tracks it.
        /// </summary>
        /// <exception cref="KeyNotFoundException">No item has this id.</exception>
        public ResourceAllocation GetResourceAllocation(DBSession session, int id)
        {
            return GetResourceAllocation(session, id, false);
        }

        /// <summary>
        /// Loads an item and its history, locking it for this user when <paramref name="lockIt"/> is true
        /// (see <see cref="LockResourceAllocation"/>). An item out past its due date reads as Overdue. The
        /// session tracks the item, so its saved changes are written by SaveChanges/CommitTransaction.
        /// </summary>
        /// <exception cref="KeyNotFoundException">No item has this id.</exception>
        public ResourceAllocation GetResourceAllocation(DBSession session, int id, bool lockIt)
        {
            var rows = session.Select(ItemSelect, id).Rows;
            if (rows.Count == 0)
            {
                throw new KeyNotFoundException(string.Format("Library item {0} does not exist.", id));
            }
            var row = rows[0];
            var item = new ResourceAllocation
            {
                Id = id,
                Name = AsString(row["item"]),
                SerialNumber = AsString(row["serial_number"]),
                AssetTag = AsString(row["asset_tag"]),
                Comments = AsString(row["comments"]),
                Status = (ResourceAllocationStatus)(int)row["status_id"],
                AllocatedToInformation = ReadUser(row, "allocated_to"),
                CheckOutDate = AsDate(row["check_out_date"]),
                DueDate = AsDate(row["due_date"])
            };
            var holder = AsString(row["locked_by"]);
            item.LockedBy = holder == UserName(session) ? null : holder;

            foreach (DataRow historyRow in session.Select(HistorySelect, id).Rows)
            {
                item.History.Add(new ResourceAllocationHistory
                {
                    Id = (int)historyRow["lib_hist_id"],
                    AllocatedToInformation = ReadUser(historyRow, "allocated_to"),
                    User = AsString(historyRow["technician"]),
                    CheckOutDate = AsDate(historyRow["check_out_date"]),
                    DueDate = AsDate(historyRow["due_date"]),
                    CheckInDate = AsDate(historyRow["check_in_date"]),
                    Comments = AsString(historyRow["comments"]),
                    Parent = item
                });
            }

            if (lockIt)
            {
                LockResourceAllocation(session, item);
            }
            item.IsDirty = false;
            session.Track(item, s =>
            {
                if (item.IsDirty)
                {
                    PersistResourceAllocation(s, item);
                }
            });
            return item;
        }

        /// <summary>
        /// Locks an item for the session's user. When the lock is free it is taken (WasLocked true);
        /// when this user already holds it, WasLocked and WasAlreadyLockedBySelf are true; when another
        /// user holds it, WasLocked is false and LockedBy names the holder.
        /// </summary>
        /// <returns>True when this user holds the lock afterwards.</returns>
        /// <exception cref="KeyNotFoundException">The item is not in the database.</exception>
        public bool LockResourceAllocation(DBSession session, ResourceAllocation resourceAllocation)
        {
            var user = UserName(session);
            for (int attempt = 0; ; attempt++)
            {
                if (session.Execute("UPDATE \"Library\" SET LOCKED_BY = @p0 WHERE LIB_ID = @p1 AND LOCKED_BY IS NULL",
                    user, resourceAllocation.Id) == 1)
                {
                    SetLockState(resourceAllocation, true, false, null);
                    return true;
                }
                var rows = session.Select("SELECT LOCKED_BY FROM \"Library\" WHERE LIB_ID = @p0", resourceAllocation.Id).Rows;
                if (rows.Count == 0)
                {
                    throw new KeyNotFoundException(string.Format("Library item {0} does not exist.", resourceAllocation.Id));
                }
                var holder = AsString(rows[0][0]);
                if (holder == user)
                {
                    SetLockState(resourceAllocation, true, true, null);
                    return true;
                }
                // The lock was freed between the two statements: try again.
                if (holder == null && attempt < 3)
                {
                    continue;
                }
                SetLockState(resourceAllocation, false, false, holder);
                return false;
            }
        }

        /// <summary>
        /// Frees the item's lock when the session's user holds it; otherwise does nothing.
        /// </summary>
        public void UnlockResourceAllocation(DBSession session, ResourceAllocation resourceAllocation)
        {
            if (resourceAllocation == null || resourceAllocation.Id <= 0)
            {
                return;
            }
            session.Execute("UPDATE \"Library\" SET LOCKED_BY = NULL WHERE LIB_ID = @p0 AND LOCKED_BY = @p1",
                resourceAllocation.Id, UserName(session));
            resourceAllocation.WasLocked = false;
            resourceAllocation.WasAlreadyLockedBySelf = false;
        }

        #endregion

        #region Permissions

        /// <summary>
        /// Permissions of the given items for the session's user, in the order of the ids; ids that are
        /// not in the database are left out.
        /// </summary>
        public ResourceAllocationPermissionCollection GetResourceAllocationPermissions(DBSession session, IdCollection ids)
        {
            var result = new ResourceAllocationPermissionCollection();
            if (ids == null || ids.Count == 0)
            {
                return result;
            }
            var user = UserName(session);
            var byId = new Dictionary<int, DataRow>();
            foreach (DataRow row in session.Select("SELECT LIB_ID, STATUS_ID, LOCKED_BY FROM \"Library\" WHERE LIB_ID = ANY(@p0)", ids.ToArray()).Rows)
            {
                byId[(int)row["lib_id"]] = row;
            }
            foreach (var id in ids)
            {
                DataRow row;
                if (!byId.TryGetValue(id, out row))
                {
                    continue;
                }
                var holder = AsString(row["locked_by"]);
                var canBeModified = holder == null || holder == user;
                result.Add(new ResourceAllocationPermission
                {
                    Id = id,
                    CanBeModified = canBeModified,
                    CanBeDeleted = canBeModified && (int)row["status_id"] == (int)ResourceAllocationStatus.In
                });
            }
            return result;
        }

        /// <summary>
        /// Permission of one item for the session's user.
        /// </summary>
        /// <exception cref="KeyNotFoundException">No item has this id.</exception>
        public ResourceAllocationPermission GetResourceAllocationPermission(DBSession session, int id)
        {
            var permissions = GetResourceAllocationPermissions(session, new IdCollection { id });
            if (permissions.Count == 0)
            {
                throw new KeyNotFoundException(string.Format("Library item {0} does not exist.", id));
            }
            return permissions[0];
        }

        #endregion

        #region Check out and in

        /// <summary>
        /// Starts a check-out: an In item becomes PendingOut with the check-out date now. Persisting it
        /// makes it Out and opens a history row.
        /// </summary>
        /// <exception cref="InvalidOperationException">The item is not In.</exception>
        public void CheckOut(ResourceAllocation resourceAllocation)
        {
            if (resourceAllocation.Status != ResourceAllocationStatus.In)
            {
                throw new InvalidOperationException(string.Format("Library item '{0}' is not available and cannot be checked out.", resourceAllocation.Name));
            }
            resourceAllocation.Status = ResourceAllocationStatus.PendingOut;
            resourceAllocation.CheckOutDate = DateTime.Now;
        }

        /// <summary>
        /// Starts a check-in: an Out or Overdue item becomes PendingIn. Persisting it makes it In, closes
        /// its open history row and clears its allocation and dates.
        /// </summary>
        /// <exception cref="InvalidOperationException">The item is neither Out nor Overdue.</exception>
        public void CheckIn(ResourceAllocation resourceAllocation)
        {
            if (resourceAllocation.Status != ResourceAllocationStatus.Out && resourceAllocation.Status != ResourceAllocationStatus.Overdue)
            {
                throw new InvalidOperationException(string.Format("Library item '{0}' is not checked out and cannot be checked in.", resourceAllocation.Name));
            }
            resourceAllocation.Status = ResourceAllocationStatus.PendingIn;
        }

        #endregion

        #region Persist and delete

        /// <summary>
        /// Writes an item: inserts it (assigning Id) or updates name, serial number, asset tag, comments,
        /// status, allocated-to user and dates. Going from In to Out opens a history row (allocated-to
        /// user, technician = the session's user, check-out and due dates); going from Out to In closes
        /// the open row (check-in date now) and clears the item's allocation and dates. While the item
        /// stays out, the open row follows its allocated-to user and due date. Clears IsDirty.
        /// </summary>
        /// <exception cref="KeyNotFoundException">The item has an Id that is not in the database.</exception>
        public void PersistResourceAllocation(DBSession session, ResourceAllocation resourceAllocation)
        {
            var item = resourceAllocation;
            var isNew = item.Id <= 0;
            var storedStatus = ResourceAllocationStatus.In;
            if (!isNew)
            {
                var current = session.Scalar("SELECT STATUS_ID FROM \"Library\" WHERE LIB_ID = @p0 FOR UPDATE", item.Id);
                if (current == null)
                {
                    throw new KeyNotFoundException(string.Format("Library item {0} does not exist.", item.Id));
                }
                storedStatus = (ResourceAllocationStatus)(int)current;
            }
            var newStatus = IsOut(item.Status) ? ResourceAllocationStatus.Out : ResourceAllocationStatus.In;
            var checkingOut = storedStatus == ResourceAllocationStatus.In && newStatus == ResourceAllocationStatus.Out;
            var checkingIn = storedStatus == ResourceAllocationStatus.Out && newStatus == ResourceAllocationStatus.In;
            var now = DateTime.Now;

            if (checkingIn)
            {
                item.AllocatedToId = null;
                item.CheckOutDate = null;
                item.DueDate = null;
            }
            if (checkingOut && item.CheckOutDate == null)
            {
                item.CheckOutDate = now;
            }
            if (item.AllocatedToId != null && item.AllocatedToInformation == null)
            {
                var user = GetUser(session, item.AllocatedToId.Value);
                if (user != null)
                {
                    item.AllocatedToInformation = user;
                }
            }

            if (isNew)
            {
                item.Id = (int)session.Scalar(
                    "INSERT INTO \"Library\" (ITEM, SERIAL_NUMBER, ASSET_TAG, COMMENTS, STATUS_ID, ALLOCATED_TO, CHECK_OUT_DATE, DUE_DATE) " +
                    "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7) RETURNING LIB_ID",
                    item.Name, item.SerialNumber, item.AssetTag, item.Comments, (int)newStatus, item.AllocatedToId, item.CheckOutDate, item.DueDate);
            }
            else
            {
                session.Execute(
                    "UPDATE \"Library\" SET ITEM = @p1, SERIAL_NUMBER = @p2, ASSET_TAG = @p3, COMMENTS = @p4, STATUS_ID = @p5, " +
                    "ALLOCATED_TO = @p6, CHECK_OUT_DATE = @p7, DUE_DATE = @p8 WHERE LIB_ID = @p0",
                    item.Id, item.Name, item.SerialNumber, item.AssetTag, item.Comments, (int)newStatus, item.AllocatedToId, item.CheckOutDate, item.DueDate);
            }

            var open = item.History.LastOrDefault(h => h.CheckInDate == null);
            if (checkingOut)
            {
                var historyId = (int)session.Scalar(
                    "INSERT INTO \"LibHist\" (LIB_ID, ALLOCATED_TO, TECHNICIAN, CHECK_OUT_DATE, DUE_DATE) VALUES (@p0, @p1, @p2, @p3, @p4) RETURNING LIB_HIST_ID",
                    item.Id, item.AllocatedToId, UserName(session), item.CheckOutDate, item.DueDate);
                item.History.Add(new ResourceAllocationHistory
                {
                    Id = historyId,
                    AllocatedToInformation = item.AllocatedToInformation,
                    User = UserName(session),
                    CheckOutDate = item.CheckOutDate,
                    DueDate = item.DueDate,
                    Parent = item
                });
            }
            else if (checkingIn)
            {
                session.Execute("UPDATE \"LibHist\" SET CHECK_IN_DATE = @p1 WHERE LIB_ID = @p0 AND CHECK_IN_DATE IS NULL", item.Id, now);
                foreach (var entry in item.History.Where(h => h.CheckInDate == null).ToList())
                {
                    entry.CheckInDate = now;
                }
            }
            else if (newStatus == ResourceAllocationStatus.Out)
            {
                session.Execute("UPDATE \"LibHist\" SET ALLOCATED_TO = @p1, DUE_DATE = @p2 WHERE LIB_ID = @p0 AND CHECK_IN_DATE IS NULL",
                    item.Id, item.AllocatedToId, item.DueDate);
                if (open != null)
                {
                    open.AllocatedToInformation = item.AllocatedToInformation;
                    open.DueDate = item.DueDate;
                }
            }
            item.IsDirty = false;
        }

        /// <summary>
        /// Queues the deletion of an item (with its history) until the session's SaveChanges or
        /// CommitTransaction, and stops tracking it. Only an item that is In and not locked by another
        /// user is deleted then.
        /// </summary>
        public void DeleteResourceAllocation(DBSession session, ResourceAllocation resourceAllocation)
        {
            session.Detach(resourceAllocation);
            var id = resourceAllocation.Id;
            if (id <= 0)
            {
                return;
            }
            session.Enqueue(s => s.Execute(
                "DELETE FROM \"Library\" WHERE LIB_ID = @p0 AND STATUS_ID = @p1 AND (LOCKED_BY IS NULL OR LOCKED_BY = @p2)",
                id, (int)ResourceAllocationStatus.In, UserName(s)));
        }

        #endregion

        #region Search

        /// <summary>
        /// Prepares a search for items whose name, serial number, asset tag or comments contain the text
        /// (any case). Its Search() leaves the ids of the matching items (an <see cref="IdCollection"/>) in
        /// Result; blank text finds nothing.
        /// </summary>
        public SearchHandler SearchLibrary(DBSession session, string searchText)
        {
            var text = (searchText ?? string.Empty).Trim();
            return new SearchHandler(() =>
            {
                var ids = new IdCollection();
                if (text.Length == 0)
                {
                    return ids;
                }
                var rows = session.Select(
                    "SELECT LIB_ID FROM \"Library\" WHERE strpos(lower(coalesce(ITEM, '')), lower(@p0)) > 0 " +
                    "OR strpos(lower(coalesce(SERIAL_NUMBER, '')), lower(@p0)) > 0 " +
                    "OR strpos(lower(coalesce(ASSET_TAG, '')), lower(@p0)) > 0 " +
                    "OR strpos(lower(coalesce(COMMENTS, '')), lower(@p0)) > 0 ORDER BY LIB_ID", text).Rows;
                foreach (DataRow row in rows)
                {
                    ids.Add((int)row[0]);
                }
                return ids;
            });
        }

        /// <summary>
        /// Returns a DataSet whose table "Library" holds the vLibraryBrowse rows of the items a completed
        /// search found (no rows when the search did not complete).
        /// </summary>
        public DataSet GetLibrarySearchResults(DBSession session, SearchHandler searchHandler)
        {
            var ids = searchHandler != null && searchHandler.IsCompleted ? searchHandler.Result as IEnumerable<int> : null;
            var table = session.Select("SELECT * FROM vLibraryBrowse WHERE \"LIB_ID\" = ANY(@p0) ORDER BY \"ITEM\", \"LIB_ID\"",
                (ids ?? Enumerable.Empty<int>()).ToArray());
            table.TableName = "Library";
            var dataSet = new DataSet();
            dataSet.Tables.Add(table);
            return dataSet;
        }

        #endregion

        /// <summary>
        /// Releases the service; it holds no resources of its own.
        /// </summary>
        public void Dispose()
        {
        }

        #region Helpers

        private string UserName(DBSession session)
        {
            var credentials = session.Credentials ?? _credentials;
            return credentials == null ? null : credentials.UserName;
        }

        private static bool IsOut(ResourceAllocationStatus status)
        {
            return status == ResourceAllocationStatus.Out || status == ResourceAllocationStatus.Overdue || status == ResourceAllocationStatus.PendingOut;
        }

        private static void SetLockState(ResourceAllocation item, bool wasLocked, bool bySelf, string lockedBy)
        {
            item.WasLocked = wasLocked;
            item.WasAlreadyLockedBySelf = bySelf;
            item.LockedBy = lockedBy;
        }

        private static UserInformation GetUser(DBSession session, int userId)
        {
            var rows = session.Select("SELECT user_id AS allocated_to, user_name, phone_ext, is_admin FROM users WHERE user_id = @p0", userId).Rows;
            return rows.Count == 0 ? null : ReadUser(rows[0], "allocated_to");
        }

        private static UserInformation ReadUser(DataRow row, string idColumn)
        {
            if (row[idColumn] == DBNull.Value)
            {
                return null;
            }
            return new UserInformation
            {
                Id = (int)row[idColumn],
                Name = AsString(row["user_name"]),
                PhoneExtension = AsString(row["phone_ext"]),
                IsAdministrator = row["is_admin"] != DBNull.Value && (bool)row["is_admin"]
            };
        }

        private static string AsString(object value)
        {
            return value == DBNull.Value ? null : (string)value;
        }

        private static DateTime? AsDate(object value)
        {
            return value == DBNull.Value ? (DateTime?)null : (DateTime)value;
        }

        #endregion
    }
}
