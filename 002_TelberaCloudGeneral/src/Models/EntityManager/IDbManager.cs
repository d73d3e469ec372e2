using Telbera.Cloud.General.Collection;

namespace Telbera.Cloud.General.Models.EntityManager
{
    //Dont change the interface unless you are sure you would implement changes in all the Dbmanagers
    public interface IDbManager
    {
        string InnerExceptionMessage { get; set; }
        bool CheckAndThrowException();
        /// <summary>
        /// clienName is optional and defaults to null, so callers may pass only the version.
        /// </summary>
        ClientItem GetSettings(VersionInfo versionInfo, string clienName = null);
        string GetLibraryTextBackEndLogicSql(string backEndCode);
        string GetPageBackEndLogicSql(string backEndCode);
        string GetBackEndLogicSql(string backEndCode);
        string ExecuteSqlCommand(string sqlExpression);
        /// <summary>
        /// Returns a VersionInfo, the same type GetSettings takes as input.
        /// </summary>
        VersionInfo GetDatabaseVersion();
    }
}
