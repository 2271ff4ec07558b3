/*
 * Builds a fresh Firebird database for the Smart tests and writes the files that point SmartFB at
 * it. The constructor creates the database file, replacing any file already at that path. It then
 * runs the schema script and the sample-data script over one open connection, and writes three
 * connection text files, Bin/SmartAS.ini and a copy of Options.ini into the test assembly's base
 * directory. Because SmartDatabaseCollection registers it as an xUnit collection fixture, it is
 * built once before the first test of that collection runs, and every test there shares it.
 */
using System;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using Xunit;

namespace Program.Tests.Smart
{
    /// <summary>
    /// Creates the test database on this machine's Firebird from the schema that ships with 010 and the sample data,
    /// and writes the connection files that SmartFB reads beside the test assembly.
    /// </summary>
    public class SmartDatabase
    {
        public const string BID = "1";
        public static readonly string DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "010_Smart");
        public readonly string Database;

        public SmartDatabase()
        {
            // Each environment variable overrides its default when set, and Database joins the two
            // as host:file, the form written into every connection file below.
            string host = Environment.GetEnvironmentVariable("SMART_TEST_FBHOST") ?? "localhost";
            string file = Environment.GetEnvironmentVariable("SMART_TEST_FDB") ?? "/var/lib/firebird/3.0/data/smart_tests.fdb";
            Database = host + ":" + file;
            // Pooling is off and pools are cleared before CreateDatabase so that no pooled
            // connection still holds a database file being replaced.
            string cs = new FbConnectionStringBuilder { DataSource = host, Database = file, UserID = "SYSDBA", Password = "masterkey", Pooling = false }.ToString();
            FbConnection.ClearAllPools();
            FbConnection.CreateDatabase(cs, 16384, true, true);
            using (var c = new FbConnection(cs))
            {
                c.Open();
                // Order matters: schema.sql must run before sample.sql, whose rows need the tables
                // it creates.
                foreach (string sql in new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", "schema.sql"), Path.Combine(DataDir, "sample.sql") })
                {
                    var script = new FbScript(File.ReadAllText(sql));
                    script.Parse();
                    var batch = new FbBatchExecution(c);
                    batch.AppendSqlStatements(script);
                    batch.Execute(true);
                }
            }
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // All three files get the same single line, so every SmartFB connection lookup reaches
            // the one test database.
            foreach (string f in new[] { "dbor.txt", "dbcl.txt", "dbstr.txt" })
                File.WriteAllText(Path.Combine(dir, f), "Smart;1;" + Database + ";True\n");
            Directory.CreateDirectory(Path.Combine(dir, "Bin"));
            File.WriteAllText(Path.Combine(dir, "Bin", "SmartAS.ini"), "GS;" + Database + "\n");
            File.Copy(Path.Combine(DataDir, "Options.ini"), Path.Combine(dir, "Options.ini"), true);
        }
    }

    [CollectionDefinition("SmartDatabase")]
    public class SmartDatabaseCollection : ICollectionFixture<SmartDatabase> { }
}
