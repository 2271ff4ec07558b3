using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

namespace MelsaRex.SqlServer {
    /// <summary>
    /// Wrapper class that holds a pool of connections to a SQL Server database, and regulates 
    /// allocation of them to threads. This is a slightly elaborate solution to a simple 
    /// problem: there is an unacceptable delay in opening a new connection, so have a pool of 
    /// them and acquire/release to the pool.
    /// File-protection is used rather than thread-protection so that it doesn't matter which 
    /// thread returns a connection - some might have been passed to asynchronous threads 
    /// using callbacks.
    /// </summary>
    public class DatabaseConnectionPool {
        // Pool created sufficiently large because worst cases require many sequential requests. 
        internal const int NumConnections = 100;

        private readonly Queue<AutoResetEvent> _waitingConnectionRequests = new Queue<AutoResetEvent>();
        private readonly Stack<DatabaseConnection> _availableDatabaseConnections = new Stack<DatabaseConnection>(NumConnections);

        public DatabaseConnectionPool(Database database, ServerConnection connection) {
            DatabaseName = database.Name;
            ServerUrl = connection.ServerInstance;

            // The first has the default time-out.
            _availableDatabaseConnections.Push(new DatabaseConnection(database, connection));
            // Starts at 1 because the first connection was already pushed, so the pool never holds
            // more than NumConnections.
            for (var i = 1; i < NumConnections; ++i)
            {
                try
                {
                    // Each pooled entry gets its own copied ServerConnection, so entries don't
                    // share one session.
                    var newServerConnection = connection.Copy();
                    var server = new Server(newServerConnection);
                    server.ConnectionContext.Connect();
                    // The database is looked up again by name so that it belongs to the new
                    // connection.
                    _availableDatabaseConnections.Push(new DatabaseConnection(server.Databases[database.Name], newServerConnection));
                }
                catch (Exception e)
                {
                    // Inner exception messages are joined one per line, outermost first.
                    var err = e.Message;
                    while (e.InnerException != null)
                    {
                        e = e.InnerException;
                        err += Environment.NewLine + e.Message;
                    }
                    MessageBox.Show(err, "SQL connection error.");
                    // After the first failure no more connections are opened; the pool keeps those
                    // already made, at least the first.
                    break;
                }
            }
        }

        public void Disconnect()
        {
            lock(_availableDatabaseConnections)
            {
                // Only connections currently in the pool are disconnected and removed.
                while(_availableDatabaseConnections.Any())
                {
                    _availableDatabaseConnections.Pop().Disconnect();
                }
            }
        }

        #region Public API

        public string DatabaseName { get; }

        public string ServerUrl { get; }

        /// <summary>
        /// Run SQL query that requests result as single table. Returns array of strings, 
        /// one per row.
        /// </summary>
        // The General_User_Interface.DisplayTable tool can take this as input.
        public string[][] RunSqlQueryWithSingleTableResult(string sql) {
            var databaseConnection = GetDatabaseConnection();
            DataSet results;
            try {
                results = databaseConnection.ExecuteWithResults(sql);
            }
            finally {
                // Released in finally so a failing query still returns the connection to the pool.
                ReleaseDatabaseConnection(databaseConnection);
            }

            // Null when there is no result set or no table; only the first table is converted.
            return (results == null || results.Tables.Count < 1) ? null : ConvertDataTableToStrings(results.Tables[0]);
        }

        private static string[][] ConvertDataTableToStrings(DataTable dataTable) {
            var numRows = dataTable.Rows.Count;
            var result = new string[numRows][];
            for (var i = 0; i < numRows; i++) {
                result[i] = ConvertDataRowToStrings(dataTable.Rows[i]);
            }
            return result;
        }

        private static string[] ConvertDataRowToStrings(DataRow dataRow) {
            if (dataRow == null) {
                return null;
            }

            var numCells = dataRow.ItemArray.Length;
            var result = new string[numCells];
            for (var i = 0; i < numCells; i++) {
                // A DBNull cell becomes an empty string.
                result[i] = dataRow[i].ToString().Trim();  // Table item by index
            }
            return result;
        }

        public Table CreateTable(string tableName) {
            var connection = GetDatabaseConnection();
            var table = new Table(connection.Database, tableName);
            ReleaseDatabaseConnection(connection);
            return table;
        }

        public Table GetTable(string tableName) {
            var connection = GetDatabaseConnection();
            var table = connection.Database.Tables[tableName];
            ReleaseDatabaseConnection(connection);
            return table;
        }

        #endregion

        #region Connection allocation

        private DatabaseConnection GetDatabaseConnection() {
            DatabaseConnection databaseConnection = null;

            // A woken caller may find the pool empty again, because a new caller can pop the
            // released connection first, so it retries.
            while (databaseConnection == null)
            {
                AutoResetEvent waitingRequest = null;
                // Try to get a connection which isn't currently in use.
                lock (_availableDatabaseConnections)
                {
                    if (_availableDatabaseConnections.Any())
                    {
                        databaseConnection = _availableDatabaseConnections.Pop();
                    }
                    else
                    {
                        // If none is available, wait until one becomes available.
                        waitingRequest = new AutoResetEvent(false);
                        // The request is enqueued while the pool lock is still held, so a release
                        // can't push and signal between the empty check and the enqueue.
                        lock(_waitingConnectionRequests)
                        {
                            _waitingConnectionRequests.Enqueue(waitingRequest);
                        }
                    }
                }

                if (waitingRequest != null) {
                    // Waits outside both locks so releasers can proceed. A Set that arrives before
                    // WaitOne stays signalled and is not lost.
                    waitingRequest.WaitOne();
                }
            }

            return databaseConnection;
        }

        private void ReleaseDatabaseConnection(DatabaseConnection databaseConnectionconnection) {
            lock (_availableDatabaseConnections)
            {
                // Pushed before signalling so the woken caller can find it.
                _availableDatabaseConnections.Push(databaseConnectionconnection);
            }

            // Signal any waiting callers that a connection is now available.
            lock (_waitingConnectionRequests) {
                if (!_waitingConnectionRequests.Any()) {
                    return;
                }
                // One waiter is woken per release, in arrival order.
                _waitingConnectionRequests.Dequeue().Set();
            }
        }

#endregion

        private class DatabaseConnection {
            private readonly ServerConnection _connection;

            public DatabaseConnection(Database database, ServerConnection connection) {
                Database = database;
                _connection = connection;
            }

            public DataSet ExecuteWithResults(string sql) {
                return Database.ExecuteWithResults(sql);
            }

            public Database Database { get; }

            public void Disconnect()
            {
                _connection.Disconnect();
            }
        }
    }
}
