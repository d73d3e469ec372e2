/*
 * Creates a temporary SQLite file for each instance and builds its tables by running two SQL
 * scripts embedded in the data-access assemblies. It exposes the connection string that entity
 * contexts and managers open, and Dispose clears the connection pools and deletes the file.
 */
using System;
using System.Data.SQLite;
using System.IO;
using Telbera.Cloud.General.Models.DB;
using Telbera.MobileAction.DAL;

namespace Telbera.Cloud.General.Tests
{
    /// <summary>
    /// A fresh database file with the tables of both shipped scripts, deleted on dispose.
    /// </summary>
    public sealed class TestDatabase : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public TestDatabase()
        {
            // Foreign Keys=True makes SQLite enforce the scripts' constraints, and
            // BinaryGUID=False stores Guids as text.
            ConnectionString = "Data Source=" + _path + ";Foreign Keys=True;BinaryGUID=False";
            // Each script is read from the assembly of the type given; both run against the same
            // file, so their tables sit together.
            Run(typeof(MobileActionDbEntities), "MobileActionModel.sql");
            Run(typeof(DBAddoAppConfigEntities), "Models.DB.ServiceMgtModel.sql");
        }

        public string ConnectionString { get; }

        private void Run(Type typeInAssembly, string scriptName)
        {
            using (var script = new StreamReader(typeInAssembly.Assembly.GetManifestResourceStream(scriptName)))
            using (var connection = new SQLiteConnection(ConnectionString))
            using (var command = new SQLiteCommand(script.ReadToEnd(), connection))
            {
                // The whole script runs as one command on a short-lived connection.
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            // Pooled connections could still hold the file open, so the pools are cleared before
            // File.Delete.
            SQLiteConnection.ClearAllPools();
            File.Delete(_path);
        }
    }
}
