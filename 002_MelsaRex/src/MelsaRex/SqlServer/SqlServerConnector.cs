/*
 * Connects to a SQL Server instance through SMO and returns a DatabaseConnectionPool for an
 * existing or newly created database. One of the Init overloads must run first, or
 * ConnectToSqlDatabase and CreateSqlDatabase throw. Each of those methods builds a new Server over
 * the shared ServerConnection and connects once to authenticate; on success that open connection
 * context goes into the returned pool. Failures are wrapped in SqlServerManagerException, while
 * DatabaseExists and the static GetDbNames swallow errors and return false or an empty array.
 */
using System;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

namespace MelsaRex.SqlServer {
    public class SqlServerConnector {
        /// <summary>
        /// Added to DatabaseConnectionPool.NumConnections when setting MaxPoolSize, so the pool
        /// size limit is 1500 above the pool's own connection count.
        /// </summary>
        internal const int NumSurplusConnections = 1500;

        /// <summary>
        /// Shared by every instance method and null until an Init overload runs, which is what the
        /// null checks below test for.
        /// </summary>
        private ServerConnection _serverConnection;

        public void Init(string serverName, string userName, string password) {
            _serverConnection = new ServerConnection(serverName, userName, password) { MaxPoolSize = DatabaseConnectionPool.NumConnections + NumSurplusConnections };
        }

        /// <summary>
        /// Takes only the server name and passes no user name or password.
        /// </summary>
        public void Init(string serverName) {
            _serverConnection = new ServerConnection(serverName) { MaxPoolSize = DatabaseConnectionPool.NumConnections + NumSurplusConnections };
        }

        public DatabaseConnectionPool ConnectToSqlDatabase(string dbName) {
            if (_serverConnection == null) {
                throw new SqlServerManagerException("No connection to a SQL Server database has been established.");
            }

            var server = new Server(_serverConnection);
            try {
                server.ConnectionContext.Connect(); // Connect to the server initially to pass authentication to it.
            }
            catch (global::Microsoft.SqlServer.Management.Common.ConnectionFailureException e) {
                throw new SqlServerManagerException("Could not connect to database server " + _serverConnection.ServerInstance, e);
            }

            // On a match the connection stays open for the pool; otherwise it is closed before
            // throwing, so a missing database leaves no open connection behind.
            if (server.Databases.Contains(dbName)) {
                var pool = new DatabaseConnectionPool(server.Databases[dbName], server.ConnectionContext);
                return pool;
            }

            server.ConnectionContext.Disconnect();
            throw new SqlServerManagerException("Database " + dbName + " not found on database server " +
                _serverConnection.ServerInstance + ".");
        }

        public DatabaseConnectionPool CreateSqlDatabase(string dbName, bool okToOverwrite) {
            if (_serverConnection == null) {
                throw new SqlServerManagerException("No connection to a SQL Server database has been established.");
            }

            var server = new Server(_serverConnection);
            try {
                server.ConnectionContext.Connect();  // Connect to the server initially to pass authentication to it.
            }
            catch (global::Microsoft.SqlServer.Management.Common.ConnectionFailureException e) {
                throw new SqlServerManagerException("Could not connect to database server " + _serverConnection.ServerInstance, e);
            }

            if(server.Databases.Contains(dbName)) {
                if (!okToOverwrite) {
                    server.ConnectionContext.Disconnect();
                    throw new SqlServerManagerException("Database " + dbName + " already exists on database server " + 
                        _serverConnection.ServerInstance);
                }
                // Only reached when okToOverwrite is true; the existing database is reloaded and
                // then dropped before the new one is created under the same name.
                var database = server.Databases[dbName];
                database.Refresh();
                try {
                    database.Drop();
                }
                catch (FailedOperationException e) {
                    server.ConnectionContext.Disconnect();
                    throw new SqlServerManagerException("Could not overwrite database " + _serverConnection.ServerInstance, e);
                }
            }

            // At this point the name is free, either because it never existed or because it was
            // just dropped; failures from Create are not caught here.
            var newDatabase = new Database(server, dbName);
            newDatabase.Create();

            var pool = new DatabaseConnectionPool(newDatabase, server.ConnectionContext);
            return pool;
        }

        public bool DatabaseExists(string dbName) {
            if (_serverConnection == null) {
                return false;
            }

            var result = false;
            var server = new Server(_serverConnection);
            // Any exception, including a failed connection, leaves result false, so false means
            // either the database is absent or the server could not be queried.
            try {
                server.ConnectionContext.Connect();  // Connect to the server initially to pass authentication to it.
                result = server.Databases.Contains(dbName);
                server.ConnectionContext.Disconnect();
            }
            catch {
            }
            return result;
        }

        public static object[] GetDbNames(string serverUrl, string userName = null, string password = null) {
            // A null userName gives a connection with only ServerInstance set, and password is
            // then ignored.
            var serverConnection = userName == null ? new ServerConnection {
                ServerInstance = serverUrl
            } : new ServerConnection(serverUrl, userName, password);
            var server = new Server(serverConnection);
            try {
                server.ConnectionContext.Connect();  // Connect to the server initially to pass authentication to it.
                // Names are copied by index into an array sized from Databases.Count; on any
                // exception an empty array comes back, which looks the same as a server with no
                // databases.
                var dbNames = new object[server.Databases.Count];
                for (var i = 0; i < server.Databases.Count; i++) {
                    dbNames[i] = server.Databases[i].Name;
                }
                server.ConnectionContext.Disconnect();
                return dbNames;
            }
            catch {
                return new object[] { };
            };
        }
    }

    /// <summary>
    /// Exception raised when the SqlServerManager cannot complete a request.
    /// </summary>
    public class SqlServerManagerException : Exception {
        private readonly string _msg;

        /// <summary>
        /// Appends the message of each nested inner exception, each followed by a newline: message
        /// "A" with inner "B", whose own inner is "C", gives "A", "B", "C" on three lines. The text
        /// is read through Why.
        /// </summary>
        public SqlServerManagerException(string message, Exception innerException = null) {
            _msg = message + Environment.NewLine;
            while (innerException != null) {
                _msg += innerException.Message + Environment.NewLine;
                innerException = innerException.InnerException;
            }
        }

        /// <summary>
        /// Describes the cause of this exception.
        /// </summary>
        public string Why() {
            return _msg;
        }
    }
}
