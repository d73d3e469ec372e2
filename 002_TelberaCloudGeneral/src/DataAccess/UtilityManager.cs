/*
 * Brings a SQL Server database up to the version of a DacPac package and seeds the rows the
 * application needs. UpdateDacPac reads the stored version from the SystemData "Version" row
 * through GetDatabaseVersion. When the package is newer, it either requires admin credentials
 * (fresh database) or takes a backup, then deploys the package and writes the new version back
 * with UpdateDatabaseVersion. After any successful path it seeds data: SetupInitialData for a
 * database with no stored version, UpdateFeatureData otherwise. Theme configuration is then
 * refreshed when the application's theme version is ahead. Errors come back as ReturnValue objects
 * rather than exceptions, except those the narrow catch blocks don't cover.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Telbera.Cloud.General.Properties;
using Telbera.MobileAction.DAL;
using Telbera.MobileAction.DAL.DataManagers;
using Telbera.Cloud.General.Elements.Static;

namespace Telbera.Cloud.General.DataAccess
{
    public class UtilityManager
    {
        /// <summary>
        /// Returns failure for an empty catalog name or a missing package file. Only
        /// DacServicesException is caught here; other exceptions, such as
        /// SqlConnectionStringBuilder rejecting a malformed connection string, reach the caller.
        /// </summary>
        public static ReturnValue UpdateDacPac(DataAccessUtility dataAccessUtility, LogHelper logHelper)
        {
            ReturnValue result;
            try
            {
                // InitialCatalog is the empty string when the connection string names no database,
                // which routes to the "Invalid Database connection" result.
                var databaseInfo = GetDatabaseInfo(dataAccessUtility.DbConnectionString)?.InitialCatalog;
                if (!string.IsNullOrEmpty(databaseInfo))
                {
                    // Read once before deployment. This pre-deploy value drives every later
                    // decision (fresh setup, backup, tools/theme carry-over, theme refresh), even
                    // after the database has been upgraded.
                    var databaseVersionInfo = GetDatabaseVersion(dataAccessUtility.DbConnectionString,logHelper);
                    
                    if (File.Exists(dataAccessUtility.DacPacPath))
                    {
                        using (var dacPac = Microsoft.SqlServer.Dac.DacPackage.Load(dataAccessUtility.DacPacPath))
                        {
                            // The package's Minor and Build numbers become Feature and Tools;
                            // Theme is not set from the package.
                            var dacPacVersion = new VersionInfo()
                            {
                                Major = dacPac.Version.Major,
                                Feature = dacPac.Version.Minor,
                                Tools = dacPac.Version.Build
                            };
                            
                            // Upgrade path, taken when AppVersion.IsRevisionHigherVersion reports
                            // the package ahead of the database. The other two branches leave the
                            // schema untouched but still report success, so the seeding steps
                            // after the using block run either way.
                            if (AppVersion.IsRevisionHigherVersion(dacPacVersion,databaseVersionInfo))
                            {
                                logHelper?.WriteLog("Cloud Service Version: " + AppVersion.MobileActionVersion.VersionNumber,LogHelper.LogType.Debug);
                                logHelper?.WriteLog("Database Version: " + databaseVersionInfo.VersionNumber, LogHelper.LogType.Debug);
                                logHelper?.WriteLog("DacPac File Version: " + dacPacVersion.VersionNumber, LogHelper.LogType.Debug);

                                // Starts as success and is replaced only by the credential check
                                // or the backup result; with backups disabled on an existing
                                // database it stays successful.
                                result = new ReturnValue() { IsSuccess = true };
                                // GetDatabaseVersion falls back to AppVersion.PreviousVersion when
                                // no version row exists or reading fails. In that case no backup
                                // is taken, but both web admin credentials must be present,
                                // because SetupInitialData later creates the admin user from them.
                                if (AppVersion.IsPreviousVersion(databaseVersionInfo))
                                {
                                    if (!string.IsNullOrEmpty(dataAccessUtility.WebAdminUser) &&
                                        !string.IsNullOrEmpty(dataAccessUtility.WebAdminPassword))
                                    {
                                        logHelper?.WriteLog("New database setup is on progress",LogHelper.LogType.Information);
                                    }
                                    else
                                    {
                                        result = new ReturnValue()
                                        {
                                            IsSuccess = false,
                                            ErrorMessage = Resources.ProvideDefaultUser
                                        };
                                    }
                                }
                                else if(!dataAccessUtility.IsBackupDisabled)
                                {
                                    result = BackUpDatabase(dataAccessUtility.DbConnectionString, dataAccessUtility.BackupPath);
                                }

                                // On success the message may carry the backup file path from
                                // BackUpDatabase, so it is logged before deploying.
                                if (result.IsSuccess)
                                {
                                    if (!string.IsNullOrEmpty(result.ErrorMessage))
                                    {
                                        logHelper?.WriteLog(result.ErrorMessage ?? "", LogHelper.LogType.Information);
                                    }

                                    logHelper?.WriteLog("Updating database...", LogHelper.LogType.Information);
                                    // database update
                                    var dacServices = new Microsoft.SqlServer.Dac.DacServices(dataAccessUtility.DbConnectionString);
                                    // The third argument lets DacServices upgrade an existing
                                    // database of that name instead of refusing because it already
                                    // exists.
                                    dacServices.Deploy(dacPac, databaseInfo, true);

                                    logHelper?.WriteLog("Updating data to support current version...", LogHelper.LogType.Information);
                                    
                                    // Builds the version to store. Major and Feature come from the
                                    // package; Tools and Theme are reset to 0 when the package's
                                    // Major is higher, otherwise kept from the old database. For
                                    // example, a package 3.1.5 over a database 2.9.7 with theme 4
                                    // stores 3.1.0 with theme 0, while a package 3.2.5 over 3.1.7
                                    // with theme 2 stores 3.2.7 with theme 2.
                                    var databaseVersion = dacPacVersion;
                                    databaseVersion.Tools = databaseVersion.Major > databaseVersionInfo.Major ? 0 : databaseVersionInfo.Tools;
                                    databaseVersion.Theme = databaseVersion.Major > databaseVersionInfo.Major ? 0 : databaseVersionInfo.Theme;

                                    result = UpdateDatabaseVersion(dataAccessUtility.DbConnectionString, databaseVersion);
                                    if (result.IsSuccess)
                                    {
                                        // Both branches set the same success text in ErrorMessage;
                                        // this one also logs a warning that the package is older
                                        // than the running service version.
                                        if (AppVersion.IsRevisionHigherVersion(AppVersion.MobileActionVersion,
                                            databaseVersion))
                                        {
                                            logHelper?.WriteLog("Provided DacPac file version is " + databaseVersion.VersionNumber + " but latest Cloud Service version is " + AppVersion.MobileActionVersion.VersionNumber,
                                                LogHelper.LogType.Warning);
                                            result.ErrorMessage = databaseInfo + " Database has been successfully updated to Version : " +
                                                                  databaseVersion.VersionNumber;
                                        }
                                        else
                                        {
                                            result.ErrorMessage = databaseInfo + " Database has been successfully updated to Version : " +
                                                                  databaseVersion.VersionNumber;
                                        }
                                    }
                                }
                            }
                            else if (AppVersion.IsRevisionHigherVersion(AppVersion.MobileActionVersion,
                                databaseVersionInfo))
                            {
                                result = new ReturnValue() { IsSuccess = true };
                                logHelper?.WriteLog("Database version is upto date. Provided DacPac file version is " + dacPacVersion.VersionNumber + " but latest Cloud Service version is " + AppVersion.MobileActionVersion.VersionNumber,
                                    LogHelper.LogType.Warning);
                            }
                            else
                            {
                                // Everything is current; the message reports the stored database
                                // version.
                                result = new ReturnValue()
                                {
                                    IsSuccess = true,
                                    ErrorMessage = "Database version is upto date (Database Version: " + databaseVersionInfo.VersionNumber + ")"
                                };
                            }

                            dacPac.Dispose();
                            
                            // Seeding runs after the upgrade path and after both up-to-date paths,
                            // but only if the earlier steps succeeded.
                            if (result.IsSuccess)
                            {
                                ThemeManager.AddDefaultCustomer(dataAccessUtility.DbConnectionString,logHelper);

                                // Uses the pre-deploy version, so a database that had no version
                                // row gets the full initial data set even though a version was
                                // just written.
                                if (AppVersion.IsPreviousVersion(databaseVersionInfo))
                                {
                                    result = SetupInitialData(dataAccessUtility,logHelper, dacPacVersion);
                                }
                                else
                                {
                                    result = UpdateFeatureData(dataAccessUtility.DbConnectionString,dacPacVersion, logHelper);
                                }

                                // Theme refresh happens only when seeding succeeded and the
                                // service's theme version is ahead of the theme stored before
                                // deployment.
                                if (result.IsSuccess && AppVersion.IsThemeHigherVersion(AppVersion.MobileActionVersion, databaseVersionInfo))
                                {
                                    logHelper?.WriteLog("Updating new theme configurations", LogHelper.LogType.Information);
                                    result = ThemeManager.UpdateTheme(dataAccessUtility.DbConnectionString, logHelper);
                                    if (result.IsSuccess)
                                    {
                                        ThemeManager.AddDefaultTheme(dataAccessUtility.DbConnectionString, logHelper);

                                        // Re-read here because UpdateDatabaseVersion may already
                                        // have replaced the stored version above; only Theme is
                                        // overwritten so the deployed Major, Feature and Tools are
                                        // kept.
                                        var currentDatabaseVersionInfo = GetDatabaseVersion(dataAccessUtility.DbConnectionString, logHelper);

                                        currentDatabaseVersionInfo.Theme = AppVersion.MobileActionVersion.Theme;

                                        result = UpdateDatabaseVersion(dataAccessUtility.DbConnectionString,currentDatabaseVersionInfo);

                                        if (result.IsSuccess)
                                        {
                                            if (AppVersion.IsThemeHigherVersion(AppVersion.MobileActionVersion, databaseVersionInfo))
                                            {
                                                logHelper?.WriteLog("Theme Version has been updated to " + AppVersion.MobileActionVersion.VersionNumber, LogHelper.LogType.Information);
                                            }
                                            else
                                            {
                                                logHelper?.WriteLog("Theme Version is upto date (" + AppVersion.MobileActionVersion.VersionNumber + ")", LogHelper.LogType.Information);
                                            }
                                        }
                                    }
                                }
                            }

                            return result;
                        }
                    }

                    // Reached only when the package file is missing, because the block that loads
                    // the package always returns.
                    result = new ReturnValue()
                    {
                        IsSuccess = false,
                        ErrorMessage = "DacPac file doesn't exist in given file path"
                    };
                }
                else
                {
                    result = new ReturnValue()
                    {
                        IsSuccess = false,
                        ErrorMessage = "Invalid Database connection"
                    };
                }
            }
            catch (Microsoft.SqlServer.Dac.DacServicesException ex)
            {
                result = new ReturnValue();
                result.SetException("DacPac file fail to update", ex);
            }

            return result;
        }

        #region FeatureData

        /// <summary>
        /// Runs versioned data steps and combines their outcomes: IsSuccess turns false if any step
        /// fails, and each failing message is appended with a newline. The language step runs only
        /// when the version is reported higher than 2.9. For example, 3.0 refreshes the supported
        /// languages, while 2.8 returns success with an empty message.
        /// </summary>
        public static ReturnValue UpdateFeatureData(string connectionString, VersionInfo version, LogHelper logHelper)
        {
            var status = new ReturnValue();
            var isSuccess = true;
            var errMsg = string.Empty;

            if (AppVersion.IsRevisionHigherVersion(version,new VersionInfo()
            {
                Major = 2,Feature = 9
            }))
            {
                status = DataManager.UpdateSupportLanguages(connectionString, GetSupportLanguages());
                isSuccess = status.IsSuccess ? isSuccess : false;
                errMsg += status.IsSuccess ? "" : status.ErrorMessage + System.Environment.NewLine;
            }

            return new ReturnValue { IsSuccess = isSuccess, ErrorMessage = errMsg };
        }
        #endregion FeatureData

        #region Common

        /// <summary>
        /// Parses the provider connection string so callers can read parts such as InitialCatalog;
        /// it does not open a connection.
        /// </summary>
        public static SqlConnectionStringBuilder GetDatabaseInfo(string providerConnectionString)
        {
            return new SqlConnectionStringBuilder(providerConnectionString);
        }

        /// <summary>
        /// Looks up the SystemData row whose trimmed Id equals the name of SystemDataId.Version and
        /// parses its trimmed value with AppVersion.GetVersionInfo. A missing row, an empty value
        /// or any exception (logged as a warning) all yield AppVersion.PreviousVersion.
        /// </summary>
        public static VersionInfo GetDatabaseVersion(string connectionString, LogHelper logHelper)
        {
            try
            {
                using (var context = new MobileActionDbEntities(connectionString))
                {
                    var result = context.SystemDatas.FirstOrDefault(e =>
                        e.Id.Trim().Equals(SystemDataId.Version.ToString())
                    )?.SystemValue.SafeTrimAll();

                    if (!string.IsNullOrEmpty(result))
                    {
                        return AppVersion.GetVersionInfo(result);
                    }
                }
            }
            catch (Exception ex)
            {
                var result = new ReturnValue();
                result.SetException("Fail to get database version number",ex);
                // logHelper may be null here, as in the other
                // methods.
                logHelper?.WriteLog(result.ErrorMessage, LogHelper.LogType.Warning);
            }

            return AppVersion.PreviousVersion;
        }

        /// <summary>
        /// Writes a full backup to "&lt;catalog&gt;_&lt;yyyyMMddHHmmss&gt;.bak" inside
        /// backupFolder, with the timestamp taken from local time. An empty or nonexistent folder
        /// returns failure, and only SqlException is caught.
        /// </summary>
        private static ReturnValue BackUpDatabase(string connectionString, string backupFolder)
        {
            ReturnValue result;
            try
            {
                if (!string.IsNullOrEmpty(backupFolder) && Directory.Exists(backupFolder))
                {
                    var databaseInfo = GetDatabaseInfo(connectionString);
                    var dbBackUpPath = string.Format("{0}_{1:yyyyMMddHHmmss}.bak", databaseInfo.InitialCatalog, DateTime.Now);
                    // The folder and file name are joined with a backslash. The path is resolved
                    // by the SQL Server instance when the BACKUP command runs.
                    dbBackUpPath = backupFolder + "\\" + dbBackUpPath; 
                     
                    using (var sqlConnection = new SqlConnection(databaseInfo.ConnectionString))
                    {
                        // The database name cannot be passed as a parameter, so it is
                        // bracket-quoted, with any "]" doubled to keep it a single identifier; the
                        // disk path does go in as a parameter.
                        using (var cmd = new SqlCommand("Backup database [" + databaseInfo.InitialCatalog.Replace("]", "]]") + "] to disk=@backupPath"
                            , sqlConnection))
                        {
                            cmd.Parameters.AddWithValue("@backupPath", dbBackUpPath);
                            sqlConnection.Open();
                            cmd.ExecuteNonQuery();
                        }

                        // On success ErrorMessage holds the backup path, and UpdateDacPac logs it
                        // as information.
                        result = new ReturnValue()
                        {
                            IsSuccess = true,
                            ErrorMessage = "Database backup has been saved as " + dbBackUpPath
                        };
                    }
                }
                else
                {
                    result = new ReturnValue()
                    {
                        IsSuccess = false,
                        ErrorMessage = "Database backup folder path is invalid"
                    };
                }
            }
            catch (SqlException ex)
            {
                result = new ReturnValue();
                result.SetException("Fail to backup database", ex);
            }

            return result;
        }

        /// <summary>
        /// Stores version.VersionNumber in the SystemData "Version" row, updating the existing row
        /// or inserting one if absent, with a single SaveChanges. Any exception comes back as a
        /// failed ReturnValue.
        /// </summary>
        public static ReturnValue UpdateDatabaseVersion(string connectionString, VersionInfo version)
        {
            try
            {
                using (var context = new MobileActionDbEntities(connectionString))
                {
                    var systemRow = context.SystemDatas.FirstOrDefault(
                        e => e.Id.Trim().Equals(SystemDataId.Version.ToString())
                    );

                    if (systemRow != null)
                    {
                        systemRow.SystemValue = version.VersionNumber;
                    }
                    else
                    {
                        systemRow = new SystemData
                        {
                            Id = SystemDataId.Version.ToString(),
                            SystemValue = version.VersionNumber
                        };

                        context.SystemDatas.Add(systemRow);
                    }

                    context.SaveChanges();
                    return new ReturnValue() { IsSuccess = true };
                }
            }
            catch (Exception ex)
            {
                var result = new ReturnValue();
                result.SetException("Fail to backup database", ex);
                return result;
            }
        }


        #endregion

        #region Test Environment Model
        /// <summary>
        /// Reads the service mode of the given system id from the database
        /// </summary>
        public static bool GetServiceMode(string connectionString, string systemId, LogHelper logHelper)
        {
            // Default returned when the system id has no Environment row or the lookup throws.
            bool isMobileActionInTestMode = false;

            try
            {
               using (var context = new MobileActionDbEntities(connectionString))
               {
                   // Matches on trimmed SystemId values on both sides, so ids differing only by
                   // surrounding spaces are treated as equal.
                   var result = context.Environments.FirstOrDefault(e => e.SystemId.Trim().Equals(systemId.Trim()));
                   if (result != null)
                   {
                       return result.ServiceMode;
                   }

                   logHelper?.WriteLog(systemId + " doesn't exist. Please add " + systemId + " system id first and try again!", LogHelper.LogType.Warning);
               }
            }
            catch (Exception ex)
            {
                var result = new ReturnValue();
                result.SetException("Fail to check Service Mode",ex);
            }

            return isMobileActionInTestMode;
        }


        #endregion Test Environment Model

        #region AdminTool 

        #region Upgrade DB

        /// <summary>
        /// Seeds a database that has no stored version, in this order: roles, admin user, version
        /// lookup rows, tool types, page types, a presentation object, the version number and
        /// languages. Roles are saved first because the admin user is linked to the SuperAdmin role
        /// right after. All seeding sits inside the role-count check, so if UserRoleTypes yields no
        /// names nothing is added. Any exception returns a failed ReturnValue built from it.
        /// </summary>
        public static ReturnValue SetupInitialData(DataAccessUtility dataAccessUtility, LogHelper logHelper, VersionInfo versionInfo)
        {
            try
            {
                logHelper?.WriteLog("Importing initial data", LogHelper.LogType.Information);
                using (var context = new MobileActionDbEntities(dataAccessUtility.DbConnectionString))
                { 
                    logHelper?.WriteLog("Adding user roles", LogHelper.LogType.Debug);
                    // user roles
                    var newUserRoles = GeneralMethods.GetEnumAsList<UserRoleTypes>();
                    if (newUserRoles?.Count > 0)
                    {
                        // Existing role names are loaded once; only enum names not already present
                        // are added, each with a new GUID string as Id.
                        var currentRoles = context.AspRoles.Select(e => e.Name)?.ToList() ?? new List<string>();
                        foreach (var role in newUserRoles)
                        {
                            if (!currentRoles.Contains(role))
                            {
                                context.AspRoles.Add(new AspRole
                                {
                                    Id = Guid.NewGuid().ToString(),
                                    Name = role
                                }); 
                            }
                        }

                        context.SaveChanges();

                        // user admin
                        var userName = "admin@telbera.example";
                        // The admin user is created only when no user with this fixed name exists.
                        // The user itself is created from WebAdminUser and WebAdminPassword, which
                        // UpdateDacPac requires for this path.
                        if (!context.AspUsers.Any(e => e.UserName.Trim().Equals(userName)))
                        {
                            logHelper?.WriteLog("Adding super user", LogHelper.LogType.Debug);
                            var user = new UserManager(dataAccessUtility.DbConnectionString);
                            user.CreateNewUser(dataAccessUtility.WebAdminUser, dataAccessUtility.WebAdminPassword,
                                "Admin",
                                "Telbera");

                            // UserManager reports its outcome through IsSuccess and ErrorMessage;
                            // a failure stops seeding and its message is returned.
                            if (user.IsSuccess)
                            {
                                var addedUser = context.AspUsers.FirstOrDefault(e =>
                                    e.UserName.Equals(dataAccessUtility.WebAdminUser));
                                if (addedUser != null)
                                {
                                    // Looked up by the SuperAdmin enum name, which the role step
                                    // above has just ensured exists.
                                    var role =
                                        context.AspRoles.FirstOrDefault(e => e.Name.Equals(UserRoleTypes.SuperAdmin.ToString()));
                                    addedUser.AspRoles.Add(role);
                                    context.SaveChanges();
                                }
                                else
                                {
                                    return new ReturnValue()
                                    {
                                        IsSuccess = false,
                                        ErrorMessage = "Couldn't create new user due to some technical errors"
                                    };
                                }
                            }
                            else
                            {
                                return new ReturnValue()
                                {
                                    IsSuccess = false, ErrorMessage = user.ErrorMessage
                                };
                            }
                        }

                        var ifsVersions = GetIFSVersions();
                        if (ifsVersions != null)
                        {
                            logHelper?.WriteLog("Adding IFS versions", LogHelper.LogType.Debug);
                            foreach (var ifsVersion in ifsVersions)
                            {
                                // Each lookup pair is inserted only when no row has the same
                                // trimmed VersionEnum value. The dictionary key is stored as the
                                // display text and the value as the enum text.
                                if (!context.IfsVersions.Any(e =>
                                    e.VersionEnum.Trim().Equals(ifsVersion.Value)))
                                {
                                    context.IfsVersions.Add(new IfsVersion
                                    {
                                        VersionDisplay = ifsVersion.Key,
                                        VersionEnum = ifsVersion.Value
                                    });
                                }
                            }

                            context.SaveChanges();
                        }
                         
                        var newToolTypes = GeneralMethods.GetEnumAsList<ToolType>();
                        if (newToolTypes?.Count > 0)
                        {
                            logHelper?.WriteLog("Adding Tool Types", LogHelper.LogType.Debug);
                            var currentToolTypes = context.CustomToolTypes?.Select(e => e.ToolTypeCode)?.ToList() ??
                                                   new List<string>();

                            // Tool type Ids are set explicitly here, so the next Id continues from
                            // the current maximum. With existing Ids 1 to 4 and two new enum
                            // names, the new rows get 5 and 6; an empty table starts from 1.
                            var toolIds = context.CustomToolTypes?.Select(w => new
                            {
                                maxId = w.Id
                            });
                            var lastId = toolIds.Any() ? toolIds.Max(e => e.maxId) : 0;

                            foreach (var tool in newToolTypes)
                            {
                                if (!currentToolTypes.Contains(tool))
                                {
                                    lastId++;
                                    var newTool = new CustomToolType
                                    {
                                        Id = lastId,
                                        ToolTypeCode = tool
                                    };

                                    context.CustomToolTypes.Add(newTool);
                                }
                            }
                            context.SaveChanges();
                        }
                        

                        var pageTypes = GetPageTypes();
                        if (pageTypes?.Count > 0)
                        {
                            logHelper?.WriteLog("Adding Page Types", LogHelper.LogType.Debug);
                            
                            foreach (var pageType in pageTypes)
                            {
                                // Page types are inserted only if no row with the same trimmed
                                // name exists; new rows are marked active.
                                if (!context.PageTypes.Any(e => e.PageTypeName.Trim().Equals(pageType.PageTypeName)))
                                {
                                    context.PageTypes.Add(new Telbera.MobileAction.DAL.PageType
                                    {
                                        PageTypeName = pageType.PageTypeName,
                                        PageTypeCategory = pageType.PageTypeCategory,
                                        PageTypeActive = true
                                    });
                                }
                            }

                            context.SaveChanges();
                        }

                        // Adds the presentation object whose id and description are both "All",
                        // marked active with 1.
                        context.PresentationObjects.Add(new PresentationObject
                        {
                            PresObjectId = "All",
                            PresObjectDescription = "All",
                            PresObjectActive = 1
                        });

                        context.SaveChanges();

                        // set version number to SystemData
                        UpdateDatabaseVersion(dataAccessUtility.DbConnectionString, versionInfo);

                        // A language update failure is logged as an error but does not change the
                        // value this method returns.
                        var result = DataManager.UpdateSupportLanguages(dataAccessUtility.DbConnectionString,GetSupportLanguages());

                        if (!result.IsSuccess)
                        {
                            logHelper?.WriteLog(result.ErrorMessage ?? "",LogHelper.LogType.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return new ReturnValue("Fail to add initial data", ex);
            }

            return new ReturnValue();
        }

        /// <summary>
        /// Display text mapped to the enum text stored in the version lookup table;
        /// SetupInitialData compares the values, not the keys, against existing rows.
        /// </summary>
        private static Dictionary<string, string> GetIFSVersions()
        {
            return new Dictionary<string, string>{
                    { "IFS version 7", "IFSVersion7" },
                    { "IFS version 7.5", "IFSVersion75" },
                    { "IFS version 8", "IFSVersion8" },
                    { "IFS version 9", "IFSVersion9" },
                    { "IFS version 10", "IFSVersion10" }
                };
        }

        /// <summary>
        /// Fixed list of twelve page types across three categories: three Page, three Context and
        /// six Panel.
        /// </summary>
        private static List<PageTypeItem> GetPageTypes()
        {
            return new List<PageTypeItem>
                {
                    new PageTypeItem { PageTypeCategory = "Page", PageTypeName = "Regular" },
                    new PageTypeItem { PageTypeCategory = "Page", PageTypeName = "Details" },
                    new PageTypeItem { PageTypeCategory = "Page", PageTypeName = "List" },
                    new PageTypeItem { PageTypeCategory = "Context", PageTypeName = "Menu" },
                    new PageTypeItem { PageTypeCategory = "Context", PageTypeName = "Info" },
                    new PageTypeItem { PageTypeCategory = "Context", PageTypeName = "ContextPage" },
                    new PageTypeItem { PageTypeCategory = "Panel", PageTypeName = "ListPanel" },
                    new PageTypeItem { PageTypeCategory = "Panel", PageTypeName = "DocBoxPanel" },
                    new PageTypeItem { PageTypeCategory = "Panel", PageTypeName = "ExpandablePanel" },
                    new PageTypeItem { PageTypeCategory = "Panel", PageTypeName = "FooterPanel" },
                    new PageTypeItem { PageTypeCategory = "Panel", PageTypeName = "FileExplorer" },
                    new PageTypeItem { PageTypeCategory = "Panel", PageTypeName = "DetailPanel" }
                };
        }

        /// <summary>
        /// Three active languages, with en-US as the only default. Used both by initial setup and
        /// by UpdateFeatureData.
        /// </summary>
        private static List<SupportLanguage> GetSupportLanguages()
        {
            return new List<SupportLanguage>
            {
                new SupportLanguage
                {
                    LanguageCode = "en-US",
                    LanguageName = "English",
                    IsActive = (byte)1,
                    DefaultLanguage = true
                },
                new SupportLanguage
                {
                    LanguageCode = "nb-NO",
                    LanguageName = "Norwegian",
                    IsActive = (byte)1,
                    DefaultLanguage = false
                },
                new SupportLanguage
                {
                    LanguageCode = "sv-SE",
                    LanguageName = "Swedish",
                    IsActive = (byte)1,
                    DefaultLanguage = false
                }
            };


        }
        #endregion

        #endregion
    }

    // Page type model
    public class PageTypeItem
    {
        /// <summary>
        /// Compared against existing PageType rows by name only; the category is copied into new
        /// rows but is not part of the match.
        /// </summary>
        public string PageTypeName { get; set; }
        public string PageTypeCategory { get; set; }

    }
}
