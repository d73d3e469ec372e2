using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace Telbera.MobileAction.DAL
{
    /// <summary>
    /// EF6 settings for the SQLite store, found by EF in this assembly: the provider that the model
    /// and the connection strings name, and plain connection strings opened on SQLite.
    /// </summary>
    public class MobileActionDbConfiguration : DbConfiguration
    {
        public MobileActionDbConfiguration()
        {
            var providerServices = (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite", providerServices);
            SetProviderServices("System.Data.SQLite.EF6", providerServices);
            SetDefaultConnectionFactory(new SQLiteConnectionFactory());
        }

        private class SQLiteConnectionFactory : IDbConnectionFactory
        {
            public DbConnection CreateConnection(string nameOrConnectionString)
            {
                return new SQLiteConnection(nameOrConnectionString);
            }
        }
    }
}
