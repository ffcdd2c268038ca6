// Stand-in for the host's data session (BrariVan.Core.DataAccess.DBSession): one connection, an optional
// transaction and a small unit of work (tracked entities with their writers, queued work), handing on to
// PostgreSQL through Npgsql 6.0.11. The connection string comes from the environment variable BRARIVAN_DB,
// else the appSetting "BrariVanDb" of the host exe's config, else the local development default. Each
// connection carries the user's name as the setting brarivan.user_name, which the Library's view reads.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using BrariVan.Core.Credential;
using Npgsql;

namespace BrariVan.Core.DataAccess
{
    /// <summary>
    /// A data session for one user. <see cref="Connect"/> opens it; <see cref="Close"/> and
    /// <see cref="Dispose"/> end it (both may run, in any order, any number of times).
    /// </summary>
    public class DBSession : IDisposable
    {
        private const string DefaultConnectionString = "Host=localhost;Port=5432;Database=brarivan;Username=brarivan;Password=brarivan";

        private readonly Credentials _credentials;
        private readonly List<KeyValuePair<object, Action<DBSession>>> _tracked = new List<KeyValuePair<object, Action<DBSession>>>();
        private readonly List<Action<DBSession>> _queue = new List<Action<DBSession>>();
        private NpgsqlConnection _connection;
        private NpgsqlTransaction _transaction;

        /// <summary>
        /// Initializes a session for the given user; it is not connected yet.
        /// </summary>
        protected DBSession(Credentials credentials)
        {
            _credentials = credentials;
        }

        /// <summary>
        /// Creates a new, not yet connected, session for the given user.
        /// </summary>
        public static DBSession OpenNew(Credentials credentials)
        {
            return new DBSession(credentials);
        }

        /// <summary>
        /// The connection string in force: BRARIVAN_DB, else appSetting "BrariVanDb", else the default.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                var value = Environment.GetEnvironmentVariable("BRARIVAN_DB");
                if (string.IsNullOrWhiteSpace(value))
                {
                    value = ConfigurationManager.AppSettings["BrariVanDb"];
                }
                return string.IsNullOrWhiteSpace(value) ? DefaultConnectionString : value;
            }
        }

        /// <summary>The user this session works for.</summary>
        public Credentials Credentials
        {
            get { return _credentials; }
        }

        /// <summary>True while the connection is open.</summary>
        public bool IsConnected
        {
            get { return _connection != null; }
        }

        /// <summary>The open transaction, or null when there is none.</summary>
        public object CurrentTransaction
        {
            get { return _transaction; }
        }

        /// <summary>
        /// Opens the connection (if not open yet), names the session's user to the database server
        /// (setting brarivan.user_name) and returns this session.
        /// </summary>
        public DBSession Connect()
        {
            if (_connection == null)
            {
                var connection = new NpgsqlConnection(ConnectionString);
                connection.Open();
                _connection = connection;
                Scalar("SELECT set_config('brarivan.user_name', @p0, false)", _credentials == null ? null : _credentials.UserName);
            }
            return this;
        }

        /// <summary>
        /// Ends the session: rolls back an open transaction, drops tracked entities and queued work and
        /// closes the connection. Safe to call more than once.
        /// </summary>
        public void Close()
        {
            _tracked.Clear();
            _queue.Clear();
            if (_transaction != null)
            {
                try
                {
                    _transaction.Rollback();
                }
                catch (Exception)
                {
                    // The connection may already be broken; closing it discards the transaction anyway.
                }
                _transaction.Dispose();
                _transaction = null;
            }
            if (_connection != null)
            {
                _connection.Dispose();
                _connection = null;
            }
        }

        /// <summary>Same as <see cref="Close"/>.</summary>
        public void Dispose()
        {
            Close();
        }

        #region Transactions and unit of work

        /// <summary>Begins a transaction, connecting first if needed.</summary>
        public void BeginTransaction()
        {
            if (_transaction != null)
            {
                throw new InvalidOperationException("The session already has an open transaction.");
            }
            Connect();
            _transaction = _connection.BeginTransaction();
        }

        /// <summary>
        /// Writes the tracked changes and the queued work, then commits the open transaction.
        /// </summary>
        public void CommitTransaction()
        {
            if (_transaction == null)
            {
                throw new InvalidOperationException("The session has no open transaction.");
            }
            RunPendingWork();
            _transaction.Commit();
            _transaction.Dispose();
            _transaction = null;
        }

        /// <summary>
        /// Rolls back the open transaction (if any) and drops the tracked entities and the queued work.
        /// </summary>
        public void RollbackTransaction()
        {
            _tracked.Clear();
            _queue.Clear();
            if (_transaction != null)
            {
                var transaction = _transaction;
                _transaction = null;
                try
                {
                    transaction.Rollback();
                }
                finally
                {
                    transaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Writes the tracked changes and the queued work in one transaction: the open one, or one of its
        /// own that it commits (and rolls back on failure).
        /// </summary>
        public void SaveChanges()
        {
            if (_transaction != null)
            {
                RunPendingWork();
                return;
            }
            BeginTransaction();
            try
            {
                RunPendingWork();
                _transaction.Commit();
            }
            catch (Exception)
            {
                try
                {
                    _transaction.Rollback();
                }
                catch (Exception)
                {
                    // Keep the original failure; disposing the transaction discards it anyway.
                }
                throw;
            }
            finally
            {
                if (_transaction != null)
                {
                    _transaction.Dispose();
                    _transaction = null;
                }
            }
        }

        /// <summary>
        /// Tracks an entity loaded through this session: <paramref name="write"/> runs on each
        /// <see cref="SaveChanges"/> or <see cref="CommitTransaction"/> until the entity is detached.
        /// Tracking the same entity again replaces its writer.
        /// </summary>
        public void Track(object entity, Action<DBSession> write)
        {
            if (entity == null) throw new ArgumentNullException("entity");
            if (write == null) throw new ArgumentNullException("write");
            Detach(entity);
            _tracked.Add(new KeyValuePair<object, Action<DBSession>>(entity, write));
        }

        /// <summary>Stops tracking an entity; unknown entities are ignored.</summary>
        public void Detach(object entity)
        {
            _tracked.RemoveAll(pair => ReferenceEquals(pair.Key, entity));
        }

        /// <summary>True when the entity is tracked by this session.</summary>
        public bool IsTracked(object entity)
        {
            return _tracked.Exists(pair => ReferenceEquals(pair.Key, entity));
        }

        /// <summary>
        /// Queues work to run on the next <see cref="SaveChanges"/> or <see cref="CommitTransaction"/>,
        /// after the tracked writers.
        /// </summary>
        public void Enqueue(Action<DBSession> work)
        {
            if (work == null) throw new ArgumentNullException("work");
            _queue.Add(work);
        }

        private void RunPendingWork()
        {
            foreach (var pair in _tracked.ToArray())
            {
                pair.Value(this);
            }
            var queued = _queue.ToArray();
            _queue.Clear();
            foreach (var work in queued)
            {
                work(this);
            }
        }

        #endregion

        #region Data helpers

        /// <summary>
        /// Runs a query and returns its rows. Arguments are bound as @p0, @p1, ... (null as DBNull).
        /// </summary>
        public DataTable Select(string sql, params object[] args)
        {
            using (var command = CreateCommand(sql, args))
            using (var reader = command.ExecuteReader())
            {
                var table = new DataTable();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    var name = reader.GetName(i);
                    var unique = name;
                    for (int n = 1; table.Columns.Contains(unique); n++)
                    {
                        unique = name + n;
                    }
                    table.Columns.Add(unique, reader.GetFieldType(i));
                }
                var values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    table.Rows.Add(values);
                }
                table.AcceptChanges();
                return table;
            }
        }

        /// <summary>
        /// Runs a statement and returns the number of rows it affected. Arguments as for <see cref="Select"/>.
        /// </summary>
        public int Execute(string sql, params object[] args)
        {
            using (var command = CreateCommand(sql, args))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs a query and returns the first column of its first row, or null (also for SQL NULL).
        /// Arguments as for <see cref="Select"/>.
        /// </summary>
        public object Scalar(string sql, params object[] args)
        {
            using (var command = CreateCommand(sql, args))
            {
                var value = command.ExecuteScalar();
                return value == DBNull.Value ? null : value;
            }
        }

        private NpgsqlCommand CreateCommand(string sql, object[] args)
        {
            Connect();
            var command = new NpgsqlCommand(sql, _connection, _transaction);
            if (args != null)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    command.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
                }
            }
            return command;
        }

        #endregion
    }
}
