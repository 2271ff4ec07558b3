// Stands in for SQL Server Management Objects (SMO): Microsoft.SqlServer.Management.Common.ServerConnection
// and ConnectionFailureException. No SQL Server can be had here, so the connection is made to PostgreSQL
// through Npgsql. A Windows login is the operating-system user, over the local socket when the server is
// this machine; a SQL login is a PostgreSQL role with its password.
using System;
using System.Linq;
using Npgsql;

namespace Microsoft.SqlServer.Management.Common
{
    public class ServerConnection
    {
        // Npgsql refuses a larger pool; the connections are opened only as they are used.
        private const int NpgsqlPoolSizeLimit = 1024;

        public ServerConnection()
        {
        }

        public ServerConnection(string serverInstance)
        {
            ServerInstance = serverInstance;
        }

        public ServerConnection(string serverInstance, string userName, string password)
        {
            ServerInstance = serverInstance;
            Login = userName;
            Password = password;
            LoginSecure = false;
        }

        public string ServerInstance { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        public bool LoginSecure { get; set; } = true;

        public int MaxPoolSize { get; set; } = 100;

        public bool IsOpen { get; private set; }

        public void Connect()
        {
            try
            {
                using (OpenConnection(null))
                {
                }
            }
            catch (Exception e)
            {
                throw new ConnectionFailureException("Failed to connect to server " + ServerInstance + ".", e);
            }
            IsOpen = true;
        }

        public void Disconnect()
        {
            IsOpen = false;
        }

        public ServerConnection Copy()
        {
            var copy = (ServerConnection)MemberwiseClone();
            copy.IsOpen = false;
            return copy;
        }

        /// <summary>Opens a PostgreSQL connection to a database of this server (its maintenance database when null).</summary>
        internal NpgsqlConnection OpenConnection(string database)
        {
            var builder = new NpgsqlConnectionStringBuilder
            {
                Host = ServerInstance,
                Database = database ?? "postgres",
                MaxPoolSize = Math.Min(Math.Max(MaxPoolSize, 1), NpgsqlPoolSizeLimit),
                CommandTimeout = 0
            };
            if (LoginSecure)
            {
                builder.Username = Environment.UserName;
                if (IsThisMachine(ServerInstance))
                    builder.Host = Environment.GetEnvironmentVariable("PGHOST") ?? "/var/run/postgresql";
            }
            else
            {
                builder.Username = Login;
                builder.Password = Password;
            }
            var connection = new NpgsqlConnection(builder.ConnectionString);
            connection.Open();
            return connection;
        }

        private static bool IsThisMachine(string serverName)
        {
            return new[] { "localhost", ".", "(local)", Environment.MachineName }
                .Any(n => string.Equals(n, serverName, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class ConnectionFailureException : Exception
    {
        public ConnectionFailureException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
