/*
 * Builds a temporary SQLite file that holds the tables of the script embedded in the data-access
 * assembly. The tests open contexts and managers on it through ConnectionString, and Dispose
 * clears the pools and deletes the file.
 */
using System;
using System.Data.SQLite;
using System.IO;

namespace Telbera.MobileAction.DAL.Tests
{
    /// <summary>
    /// A fresh database file with the tables of MobileActionModel.sql, deleted on dispose.
    /// </summary>
    public sealed class TestDatabase : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public TestDatabase()
        {
            // Foreign keys are enforced, and Guids are stored as text.
            ConnectionString = "Data Source=" + _path + ";Foreign Keys=True;BinaryGUID=False";
            using (var script = new StreamReader(typeof(MobileActionDbEntities).Assembly.GetManifestResourceStream("MobileActionModel.sql")))
            using (var connection = new SQLiteConnection(ConnectionString))
            using (var command = new SQLiteCommand(script.ReadToEnd(), connection))
            {
                // The whole script runs as one command.
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        public string ConnectionString { get; }

        public void Dispose()
        {
            // Pools are cleared first so that no pooled connection holds the file when it is
            // deleted.
            SQLiteConnection.ClearAllPools();
            File.Delete(_path);
        }
    }
}
