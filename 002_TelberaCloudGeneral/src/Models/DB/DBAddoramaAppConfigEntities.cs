/*
 * Maps the app-configuration database for Entity Framework 6. DBAddoAppConfigEntities is a
 * database-first DbContext, and each of its DbSet properties exposes the table of one entity class
 * below. Clients own apps, and apps can nest under a parent app and own pages. Pages hold ordered
 * rows, and rows hold ordered columns that each place one tool type; page and column logic rows
 * attach back-end text to a page or a column. A second group mirrors the ASP.NET Identity user,
 * role, claim and login tables, with extra user fields that CustomUserManager reads and writes,
 * and library rows own evaluation and question rows through LIBRARY_ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;

namespace Telbera.Cloud.General.Models.DB
{
    #region Data Models
    #region CUSTOM ENTITIES
    /// <summary>
    /// EF6 takes its DbConfiguration for this context from the named type instead of finding one by
    /// convention, so provider and execution settings come from that class.
    /// </summary>
    [DbConfigurationType(typeof(Telbera.MobileAction.DAL.MobileActionDbConfiguration))]
    public class DBAddoAppConfigEntities : DbContext
    {
        /// <summary>
        /// Reads the connection string with this name from the application's configuration file;
        /// because OnModelCreating throws, it has to be an entity connection string that carries
        /// the model metadata.
        /// </summary>
        public DBAddoAppConfigEntities()
            : base("name=DBWelralinAppConfigEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Stops Entity Framework from building the model from these classes by convention, so
            // the mapping must come from the metadata in the connection string; if EF falls back
            // to code-first, creating the model throws.
            throw new UnintentionalCodeFirstException();
        }

        /// <summary>
        /// Each DbSet queries and changes one table; a LINQ query against it runs in the database
        /// only when it is enumerated, not when the property is read.
        /// </summary>
        public virtual DbSet<AddoApp> AddoApps { get; set; }
        public virtual DbSet<AddoClient> AddoClients { get; set; }
        public virtual DbSet<AddoColumn> AddoColumns { get; set; }
        public virtual DbSet<AddoPageLogic> AddoPageLogics { get; set; }
        public virtual DbSet<AddoPageRow> AddoPageRows { get; set; }
        public virtual DbSet<AddoToolLogic> AddoToolLogics { get; set; }
        public virtual DbSet<AddoToolType> AddoToolTypes { get; set; }
        /// <summary>
        /// The AspNet sets follow the ASP.NET Identity table layout, and AspNetUser and
        /// AspNetUserRole carry extra columns that CustomUserManager uses.
        /// </summary>
        public virtual DbSet<AspNetRole> AspNetRoles { get; set; }
        public virtual DbSet<AspNetUserClaim> AspNetUserClaims { get; set; }
        public virtual DbSet<AspNetUserLogin> AspNetUserLogins { get; set; }
        public virtual DbSet<AspNetUserRole> AspNetUserRoles { get; set; }
        public virtual DbSet<EVALUATION_TAB> EVALUATION_TAB { get; set; }
        public virtual DbSet<IFSUserGroup> IFSUserGroups { get; set; }
        public virtual DbSet<LIBRARY_TAB> LIBRARY_TAB { get; set; }

        public virtual DbSet<QUESTION_TAB> QUESTION_TAB { get; set; }
        public virtual DbSet<AddoPage> AddoPages { get; set; }
        public virtual DbSet<AspNetUser> AspNetUsers { get; set; }

        /// <summary>
        /// Constructor for entity framework. Uses the given connection string, or the one from the configuration file when it is empty
        /// </summary>
        /// <param name="connectionString">Connection string for the database</param>

        public DBAddoAppConfigEntities(string connectionString)
            : base(string.IsNullOrEmpty(connectionString) ? "name=DBWelralinAppConfigEntities" : @"metadata=res://*/Models.DB.ServiceMgtModel.csdl|res://*/Models.DB.ServiceMgtModel.ssdl|res://*/Models.DB.ServiceMgtModel.msl;provider=System.Data.SQLite.EF6;provider connection string=""" + connectionString + @"""")
        {
        }
    }
    #endregion  
    #endregion

    #region ENTITIES
    /// <summary>
    /// One app of a client. ParentId links it to a parent app through AddoApp1, and AddoApps1
    /// holds its child apps.
    /// </summary>
    public class AddoApp
    {
        /// <summary>
        /// Every collection navigation starts as an empty set, so a new app can take pages, groups
        /// and child apps before it is saved, without null checks.
        /// </summary>
        public AddoApp()
        {
            this.IFSUserGroups = new HashSet<IFSUserGroup>();
            this.AddoPages = new HashSet<AddoPage>();
            this.AddoApps1 = new HashSet<AddoApp>();
        }

        public int AddoAppId { get; set; }
        public int ClientId { get; set; }
        public string AddoAppName { get; set; }
        public string IFSUserGroupCode { get; set; }
        public short AddoAppsSort { get; set; }
        /// <summary>
        /// The active flag is stored as a byte rather than a bool, so code compares it as a number.
        /// </summary>
        public byte AppActive { get; set; }
        public int FontSize { get; set; }
        public string AddoMainPageTitle { get; set; }
        /// <summary>
        /// Null means the app has no parent; otherwise the value matches the AddoAppId of the app
        /// held in AddoApp1.
        /// </summary>
        public Nullable<int> ParentId { get; set; }
        public long VersionNumber { get; set; }

        /// <summary>
        /// The navigation properties are virtual, so EF can load them lazily through proxies when
        /// that is enabled; reading one after the context is disposed then fails.
        /// </summary>
        public virtual AddoClient AddoClient { get; set; }
        /// <summary>
        /// This is a many-to-many link with IFSUserGroup: each side keeps a collection of the
        /// other, and no join entity is exposed.
        /// </summary>
        public virtual ICollection<IFSUserGroup> IFSUserGroups { get; set; }
        public virtual ICollection<AddoPage> AddoPages { get; set; }
        public virtual ICollection<AddoApp> AddoApps1 { get; set; }
        public virtual AddoApp AddoApp1 { get; set; }
    }
    /// <summary>
    /// Top of the hierarchy; each app points back to one client through ClientId.
    /// </summary>
    public class AddoClient
    {
        public AddoClient()
        {
            this.AddoApps = new HashSet<AddoApp>();

        }

        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public string IFSVersion { get; set; }
        public string MainTitle { get; set; }
        /// <summary>
        /// The nullable flags have three states, so a missing value can be told apart from false.
        /// </summary>
        public Nullable<bool> HideSettings { get; set; }
        public Nullable<bool> HideSSO { get; set; }
        public string AppOwner { get; set; }
        public Nullable<int> MenuFontSize { get; set; }

        public virtual ICollection<AddoApp> AddoApps { get; set; }
    }
    public class AddoColumn
    {
        public AddoColumn()
        {
            this.AddoToolLogics = new HashSet<AddoToolLogic>();
        }

        /// <summary>
        /// Ties a tool type to a position in a page row. AddoColumnSort orders the columns
        /// within their row.
        /// </summary>
        public long AddoColumnId { get; set; }
        /// <summary>
        /// Foreign key to the row that holds this column; ToolTypeId picks the tool placed in it.
        /// </summary>
        public long AddoRowId { get; set; }
        public int ToolTypeId { get; set; }
        public string AddoToolProperty { get; set; }
        public int AddoColumnSort { get; set; }

        public virtual AddoPageRow AddoPageRow { get; set; }
        public virtual AddoToolType AddoToolType { get; set; }
        public virtual ICollection<AddoToolLogic> AddoToolLogics { get; set; }
    }
    /// <summary>
    /// A page of one app, found through AddoAppId; its layout is AddoPageRows, each row holding
    /// AddoColumns, ordered by RowSort and AddoColumnSort.
    /// </summary>
    public class AddoPage
    {
        public AddoPage()
        {
            this.AddoPageLogics = new HashSet<AddoPageLogic>();
            this.AddoPageRows = new HashSet<AddoPageRow>();
            this.IFSUserGroups = new HashSet<IFSUserGroup>();
        }

        public long AddoPageId { get; set; }
        public int AddoAppId { get; set; }
        public string AddoPageName { get; set; }
        public string AddoPageTitle { get; set; }
        public string AddoPageType { get; set; }
        /// <summary>
        /// This is a single code on the page itself; AddoPageLogics can hold many BackEndCode and
        /// BackEndLogic pairs for the same page.
        /// </summary>
        public string BackEndCode { get; set; }
        public byte PageActive { get; set; }
        public byte MainPage { get; set; }
        public string AddoPageHelp { get; set; }
        public Nullable<bool> DbOption { get; set; }
        public string AddoPageTitle2 { get; set; }
        public Nullable<int> FontSize { get; set; }
        public Nullable<bool> FontSizeOption { get; set; }

        public virtual AddoApp AddoApp { get; set; }
        public virtual ICollection<AddoPageLogic> AddoPageLogics { get; set; }
        public virtual ICollection<AddoPageRow> AddoPageRows { get; set; }
        public virtual ICollection<IFSUserGroup> IFSUserGroups { get; set; }
    }
    /// <summary>
    /// Pairs a BackEndCode with BackEndLogic text for one page, linked by AddoPageId; it has no
    /// collections of its own.
    /// </summary>
    public class AddoPageLogic
    {
        public string BackEndCode { get; set; }
        public long AddoPageId { get; set; }
        public string BackEndLogic { get; set; }

        public virtual AddoPage AddoPage { get; set; }
    }
    public class AddoPageRow
    {
        public AddoPageRow()
        {
            this.AddoColumns = new HashSet<AddoColumn>();
        }

        /// <summary>
        /// Rows of a page; RowSort orders them within AddoPageId.
        /// </summary>
        public long AddoRowId { get; set; }
        public long AddoPageId { get; set; }
        public short RowSort { get; set; }

        public virtual ICollection<AddoColumn> AddoColumns { get; set; }
        public virtual AddoPage AddoPage { get; set; }
    }
    /// <summary>
    /// Same shape as AddoPageLogic, but tied to a single column through AddoColumnId.
    /// </summary>
    public class AddoToolLogic
    {
        public string BackEndCode { get; set; }
        public long AddoColumnId { get; set; }
        public string BackEndLogic { get; set; }

        public virtual AddoColumn AddoColumn { get; set; }
    }

    /// <summary>
    /// Lookup of tool types; AddoColumns lists each column that uses this type.
    /// </summary>
    public class AddoToolType
    {
        public AddoToolType()
        {
            this.AddoColumns = new HashSet<AddoColumn>();
        }

        public int ToolTypeId { get; set; }
        public string ToolTypeCode { get; set; }

        public virtual ICollection<AddoColumn> AddoColumns { get; set; }
    }
    public class AspNetRole
    {
        public AspNetRole()
        {
            this.AspNetUserRoles = new HashSet<AspNetUserRole>();
        }

        public string Id { get; set; }
        public string Name { get; set; }

        public virtual ICollection<AspNetUserRole> AspNetUserRoles { get; set; }
    }
    public class AspNetUser
    {
        public AspNetUser()
        {
            this.AspNetUserClaims = new HashSet<AspNetUserClaim>();
            this.AspNetUserLogins = new HashSet<AspNetUserLogin>();
            this.AspNetUserRoles = new HashSet<AspNetUserRole>();
        }

        /// <summary>
        /// Identity uses string keys, so the UserId and RoleId columns in the link, claim and login
        /// rows are strings as well.
        /// </summary>
        public string Id { get; set; }

        public string Email { get; set; }
        public bool EmailConfirmed { get; set; }
        public string PasswordHash { get; set; }
        public string SecurityStamp { get; set; }
        public string PhoneNumber { get; set; }
        public bool PhoneNumberConfirmed { get; set; }
        public bool TwoFactorEnabled { get; set; }
        /// <summary>
        /// Null means no lockout end time is set for the user.
        /// </summary>
        public Nullable<System.DateTime> LockoutEndDateUtc { get; set; }
        public bool LockoutEnabled { get; set; }
        public int AccessFailedCount { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// An extra column beyond the Identity layout; CustomUserManager sets it and uses it to
        /// choose which role id it stores.
        /// </summary>
        public bool RiskLibraryEnable { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }

        public virtual ICollection<AspNetUserClaim> AspNetUserClaims { get; set; }
        public virtual ICollection<AspNetUserLogin> AspNetUserLogins { get; set; }
        public virtual ICollection<AspNetUserRole> AspNetUserRoles { get; set; }
    }
    public class AspNetUserClaim
    {
        public int Id { get; set; }
        public string UserId { get; set; }
        public string ClaimType { get; set; }
        public string ClaimValue { get; set; }

        public virtual AspNetUser AspNetUser { get; set; }

        public AspNetUserClaim()
        {

        }
    }
    public class AspNetUserLogin
    {
        public string LoginProvider { get; set; }
        public string ProviderKey { get; set; }
        public string UserId { get; set; }

        public virtual AspNetUser AspNetUser { get; set; }

        public AspNetUserLogin()
        {

        }
    }
    /// <summary>
    /// Links one user to one role; UserRoleId is an extra string column that AddCustomUser fills
    /// with a new GUID for each row.
    /// </summary>
    public class AspNetUserRole
    {
        public string UserId { get; set; }
        public string RoleId { get; set; }
        public string UserRoleId { get; set; }

        public virtual AspNetRole AspNetRole { get; set; }
        public virtual AspNetUser AspNetUser { get; set; }

        public AspNetUserRole()
        {

        }
    }

    /// <summary>
    /// Belongs to one library through LIBRARY_ID and is keyed by a GUID instead of an integer id.
    /// </summary>
    public class EVALUATION_TAB
    {

        public System.Guid EVALUATION_ID { get; set; }
        public System.Guid LIBRARY_ID { get; set; }
        public string MAP_FIELD { get; set; }
        public string MAP_TEXT { get; set; }
        public string QUESTION { get; set; }
        public string TYPE { get; set; }
        public int SEQ { get; set; }
        public Nullable<bool> PlaceHolderShow { get; set; }
        public string OptionYes { get; set; }
        public string OptionNo { get; set; }
        public string BackEndLogic { get; set; }
        public string ElementText { get; set; }

        public virtual LIBRARY_TAB LIBRARY_TAB { get; set; }

        public EVALUATION_TAB()
        {

        }
    }
    /// <summary>
    /// A user group that can be attached to many apps and many pages; GroupActive is stored as a
    /// byte.
    /// </summary>
    public class IFSUserGroup
    {
        public IFSUserGroup()
        {
            this.AddoApps = new HashSet<AddoApp>();
            this.AddoPages = new HashSet<AddoPage>();
        }

        public int IFSUserGroupId { get; set; }
        public string IFSUserGroupName { get; set; }
        public byte GroupActive { get; set; }

        public virtual ICollection<AddoApp> AddoApps { get; set; }
        public virtual ICollection<AddoPage> AddoPages { get; set; }
    }
    /// <summary>
    /// Holds a stored file: BINARY carries its raw bytes, FILENAME, DocClass and DocFormat describe
    /// it, and the evaluation and question rows hang off it.
    /// </summary>
    public class LIBRARY_TAB
    {
        public LIBRARY_TAB()
        {
            this.EVALUATION_TAB = new HashSet<EVALUATION_TAB>();
            this.QUESTION_TAB = new HashSet<QUESTION_TAB>();
        }

        public System.Guid LIBRARY_ID { get; set; }
        public string TITLE { get; set; }
        public byte[] BINARY { get; set; }
        public string FILENAME { get; set; }
        public string DocClass { get; set; }
        public string DocFormat { get; set; }
        public string WorkState { get; set; }

        public virtual ICollection<EVALUATION_TAB> EVALUATION_TAB { get; set; }
        public virtual ICollection<QUESTION_TAB> QUESTION_TAB { get; set; }
    }
    /// <summary>
    /// Like EVALUATION_TAB but without TYPE, PlaceHolderShow, BackEndLogic or ElementText; it also
    /// belongs to one library by LIBRARY_ID.
    /// </summary>
    public class QUESTION_TAB
    {
        public System.Guid QUESTION_ID { get; set; }
        public System.Guid LIBRARY_ID { get; set; }
        public string MAP_FIELD { get; set; }
        public string MAP_TEXT { get; set; }
        public string QUESTION { get; set; }
        public int SEQ { get; set; }
        public string OptionYes { get; set; }
        public string OptionNo { get; set; }

        public virtual LIBRARY_TAB LIBRARY_TAB { get; set; }

        public QUESTION_TAB()
        {

        }
    }
    #endregion
}
