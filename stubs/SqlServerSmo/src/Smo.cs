// Stands in for SQL Server Management Objects (SMO): the Microsoft.SqlServer.Management.Smo types that
// MelsaRex calls (Server, Database(s), Table, Column, DataType, Index, IndexedColumn, IndexKeyType,
// FailedOperationException). The work is done on PostgreSQL through Npgsql: T-SQL's [name] quoting
// becomes "name", NVARCHAR(n) becomes varchar(n).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.Management.Common;
using Npgsql;

namespace Microsoft.SqlServer.Management.Smo
{
    public class Server
    {
        public Server(ServerConnection serverConnection)
        {
            ConnectionContext = serverConnection;
            Databases = new DatabaseCollection(this);
        }

        public ServerConnection ConnectionContext { get; }

        public DatabaseCollection Databases { get; }

        internal void Execute(string database, string sql, string failure)
        {
            try
            {
                using (var connection = ConnectionContext.OpenConnection(database))
                using (var command = new NpgsqlCommand(sql, connection))
                    command.ExecuteNonQuery();
            }
            catch (Exception e) when (!(e is FailedOperationException))
            {
                throw new FailedOperationException(failure, e);
            }
        }

        internal List<string> QueryNames(string database, string sql, string name = null)
        {
            using (var connection = ConnectionContext.OpenConnection(database))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("name", name ?? "");
                var names = new List<string>();
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        names.Add(reader.GetString(0));
                return names;
            }
        }

        internal static string Quote(string identifier)
        {
            return "\"" + identifier.Replace("\"", "\"\"") + "\"";
        }
    }

    public class DatabaseCollection
    {
        private readonly Server _server;
        private List<Database> _databases;

        internal DatabaseCollection(Server server)
        {
            _server = server;
        }

        private List<Database> Items
        {
            get
            {
                if (_databases == null)
                    _databases = _server.QueryNames(null, "SELECT datname FROM pg_database WHERE NOT datistemplate ORDER BY datname")
                        .Select(n => new Database(_server, n)).ToList();
                return _databases;
            }
        }

        public int Count => Items.Count;

        // SQL Server's names are not case-sensitive.
        public Database this[string name] => Items.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));

        public Database this[int index] => Items[index];

        public bool Contains(string name) => this[name] != null;

        internal void Refresh() => _databases = null;
    }

    public class Database
    {
        public Database(Server server, string name)
        {
            Parent = server;
            Name = name;
            Tables = new TableCollection(this);
        }

        public Server Parent { get; }

        public string Name { get; }

        public TableCollection Tables { get; }

        public void Create()
        {
            Parent.Execute(null, "CREATE DATABASE " + Server.Quote(Name), "Create failed for Database '" + Name + "'.");
            Parent.Databases.Refresh();
        }

        public void Drop()
        {
            NpgsqlConnection.ClearAllPools(); // idle connections of this process would hold the database open
            // WITH (FORCE) ends other sessions on the database, so the drop goes ahead; SMO's Drop
            // fails on SQL Server while the database is in use.
            Parent.Execute(null, "DROP DATABASE " + Server.Quote(Name) + " WITH (FORCE)", "Drop failed for Database '" + Name + "'.");
            Parent.Databases.Refresh();
        }

        /// <summary>
        /// Does nothing in this stub, while SMO's Refresh reloads the object's properties from the
        /// server.
        /// </summary>
        public void Refresh()
        {
        }

        /// <summary>Runs a T-SQL batch; each result set becomes a table of the DataSet.</summary>
        public DataSet ExecuteWithResults(string sqlCommand)
        {
            var results = new DataSet();
            try
            {
                using (var connection = Parent.ConnectionContext.OpenConnection(Name))
                using (var command = new NpgsqlCommand(ToPostgreSql(sqlCommand), connection))
                using (var adapter = new NpgsqlDataAdapter(command))
                    adapter.Fill(results);
            }
            catch (Exception e)
            {
                throw new FailedOperationException("Execute with results failed for Database '" + Name + "'.", e);
            }
            return results;
        }

        internal void Execute(string sql, string failure) => Parent.Execute(Name, sql, failure);

        /// <summary>T-SQL's [quoted identifiers] become PostgreSQL's "quoted identifiers"; string literals are kept.</summary>
        internal static string ToPostgreSql(string sql)
        {
            var result = new StringBuilder(sql.Length);
            var inString = false;
            var inBrackets = false;
            for (var i = 0; i < sql.Length; i++)
            {
                var c = sql[i];
                if (inString)
                {
                    inString = c != '\'';
                    result.Append(c);
                }
                else if (inBrackets)
                {
                    if (c == ']' && i + 1 < sql.Length && sql[i + 1] == ']')
                        result.Append(sql[++i]);
                    else if (c == ']')
                    {
                        inBrackets = false;
                        result.Append('"');
                    }
                    else
                        result.Append(c == '"' ? "\"\"" : c.ToString());
                }
                else if (c == '[')
                {
                    inBrackets = true;
                    result.Append('"');
                }
                else
                {
                    inString = c == '\'';
                    result.Append(c);
                }
            }
            return result.ToString();
        }
    }

    public class TableCollection
    {
        private readonly Database _database;

        internal TableCollection(Database database)
        {
            _database = database;
        }

        public Table this[string name]
        {
            get
            {
                var names = _database.Parent.QueryNames(_database.Name,
                    "SELECT table_name::text FROM information_schema.tables WHERE table_schema = 'public' AND lower(table_name) = lower(@name)", name);
                return names.Any() ? new Table(_database, names.First()) : null;
            }
        }
    }

    public class Table
    {
        public Table(Database parent, string name)
        {
            Parent = parent;
            Name = name;
        }

        public Database Parent { get; }

        public string Name { get; }

        public ColumnCollection Columns { get; } = new ColumnCollection();

        public void Create()
        {
            var columns = Columns.Select(c => Server.Quote(c.Name) + " " + c.DataType.PostgreSqlName + (c.Nullable ? " NULL" : " NOT NULL"));
            Parent.Execute("CREATE TABLE " + Server.Quote(Name) + " (" + string.Join(", ", columns) + ")",
                "Create failed for Table '" + Name + "'.");
        }
    }

    public class ColumnCollection : Collection<Column>
    {
    }

    public class Column
    {
        public Column(Table parent, string name, DataType dataType)
        {
            Parent = parent;
            Name = name;
            DataType = dataType;
        }

        public Table Parent { get; }

        public string Name { get; }

        public DataType DataType { get; }

        public bool Nullable { get; set; } = true;
    }

    public class DataType
    {
        private DataType(string postgreSqlName)
        {
            PostgreSqlName = postgreSqlName;
        }

        internal string PostgreSqlName { get; }

        /// <summary>
        /// The only type offered here, mapped to varchar(n); SMO's DataType has many more.
        /// </summary>
        public static DataType NVarChar(int maxLength) => new DataType("varchar(" + maxLength + ")");
    }

    /// <summary>
    /// Two members only; SMO's IndexKeyType also has DriUniqueKey.
    /// </summary>
    public enum IndexKeyType
    {
        None,
        DriPrimaryKey
    }

    public class Index
    {
        public Index(Table parent, string name)
        {
            Parent = parent;
            Name = name;
        }

        public Table Parent { get; }

        public string Name { get; }

        public IndexKeyType IndexKeyType { get; set; }

        public Collection<IndexedColumn> IndexedColumns { get; } = new Collection<IndexedColumn>();

        public void Create()
        {
            var columns = string.Join(", ", IndexedColumns.Select(c => Server.Quote(c.Name)));
            var sql = IndexKeyType == IndexKeyType.DriPrimaryKey
                ? "ALTER TABLE " + Server.Quote(Parent.Name) + " ADD CONSTRAINT " + Server.Quote(Name) + " PRIMARY KEY (" + columns + ")"
                : "CREATE INDEX " + Server.Quote(Name) + " ON " + Server.Quote(Parent.Name) + " (" + columns + ")";
            Parent.Parent.Execute(sql, "Create failed for Index '" + Name + "'.");
        }
    }

    public class IndexedColumn
    {
        public IndexedColumn(Index index, string name)
        {
            Parent = index;
            Name = name;
        }

        public Index Parent { get; }

        public string Name { get; }
    }

    public class FailedOperationException : Exception
    {
        public FailedOperationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
