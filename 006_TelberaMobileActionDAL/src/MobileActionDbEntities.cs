/*
 * Defines the Entity Framework context for the DAL. It connects either through a named config
 * entry or through a SQLite entity connection string, and it exposes one DbSet per entity class.
 * CustomerManager opens one in a using block per query, so each call gets a fresh context that is
 * disposed afterwards.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace Telbera.MobileAction.DAL
{

    public partial class MobileActionDbEntities : DbContext
    {
        /// <summary>
        /// An empty or null string falls back to the named connection in the config file. Any other
        /// value is wrapped as an EF entity connection string that loads the model metadata from
        /// embedded resources and uses the SQLite provider.
        /// </summary>
        public MobileActionDbEntities(string connectionString)
            : base(string.IsNullOrEmpty(connectionString)? "name=MobileActionDbEntities" : "metadata=res://*/MobileActionModel.csdl|res://*/MobileActionModel.ssdl|res://*/MobileActionModel.msl;provider=System.Data.SQLite.EF6;provider connection string=\"" + connectionString + "\"")
        {
        }
        /// <summary>
        /// This works the same as passing null or an empty string to the other constructor: the
        /// connection comes from the MobileActionDbEntities entry in the config file.
        /// </summary>
        public MobileActionDbEntities()
            : base("name=MobileActionDbEntities") { }

        /// <summary>
        /// Throwing here makes EF refuse to build the model from code-first conventions. The model
        /// must come from the csdl, ssdl and msl metadata that an entity connection string names,
        /// so a plain database connection string fails with this exception.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<Application> Applications { get; set; }
        /// <summary>
        /// ApplicationDbContext maps Identity types to tables named AspUsers, AspRoles,
        /// AspUserClaims and AspUserLogins, the same names these sets carry.
        /// </summary>
        public virtual DbSet<AspRole> AspRoles { get; set; }
        public virtual DbSet<AspUserClaim> AspUserClaims { get; set; }
        public virtual DbSet<AspUserLogin> AspUserLogins { get; set; }
        public virtual DbSet<AspUser> AspUsers { get; set; }
        public virtual DbSet<ColumnLogic> ColumnLogics { get; set; }
        public virtual DbSet<Customer> Customers { get; set; }
        public virtual DbSet<CustomToolType> CustomToolTypes { get; set; }
        public virtual DbSet<Environment> Environments { get; set; }
        public virtual DbSet<Evaluation> Evaluations { get; set; }
        public virtual DbSet<IfsVersion> IfsVersions { get; set; }
        public virtual DbSet<PageColumn> PageColumns { get; set; }
        public virtual DbSet<PageRow> PageRows { get; set; }
        public virtual DbSet<PageType> PageTypes { get; set; }
        public virtual DbSet<PresentationObject> PresentationObjects { get; set; }
        public virtual DbSet<Question> Questions { get; set; }
        public virtual DbSet<RiskLibrary> RiskLibraries { get; set; }
        public virtual DbSet<SystemData> SystemDatas { get; set; }
        public virtual DbSet<ThemeProperty> ThemeProperties { get; set; }
        public virtual DbSet<ThemePropertyType> ThemePropertyTypes { get; set; }
        public virtual DbSet<ThemeToolCategory> ThemeToolCategories { get; set; }
        public virtual DbSet<ThemeTool> ThemeTools { get; set; }
        public virtual DbSet<Theme> Themes { get; set; }
        public virtual DbSet<GuideDoc> GuideDocs { get; set; }
        public virtual DbSet<ApplicationPage> ApplicationPages { get; set; }
        public virtual DbSet<SupportLanguage> SupportLanguages { get; set; }
        public virtual DbSet<TranslationText> TranslationTexts { get; set; }
    }
}
