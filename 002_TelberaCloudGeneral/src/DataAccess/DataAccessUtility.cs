namespace Telbera.Cloud.General.DataAccess
{
    /// <summary>
    /// Settings for setting up or upgrading the configuration database.
    /// </summary>
    public class DataAccessUtility
    {
        public string DbConnectionString { get; set; }
        public string DacPacPath { get; set; }
        public string BackupPath { get; set; }
        public bool IsBackupDisabled { get; set; }
        public string WebAdminUser { get; set; }
        public string WebAdminPassword { get; set; }
    }
}
