/*
 * Entity Framework Core context over a local SQLite file holding environments, apps, pages, rows,
 * columns, themes, documents, translations and push notifications. Each new instance applies
 * pending migrations in its constructor, so the schema is current before any query. OnConfiguring
 * resolves the file path, and OnModelCreating sets keys, cascade rules and the page type
 * conversion.
 */
namespace Telbera.MobileAction.DataModels.LocalEntity
{
    using System.IO;
    using Telbera.MobileAction.Code;
    using Microsoft.EntityFrameworkCore;

    public class AppsContext : DbContext
    {
        /// <summary>
        /// Changing this name points the context at a different file, leaving existing data behind.
        /// </summary>
        private const string DbFile = "dbAppConfigsV1.db";

        public DbSet<EnvironmentModel> EnvironmentModels { get; set; }

        public DbSet<AddoAppItem> AddoAppItems { get; set; }

        public DbSet<AddoPageItem> AddoPageItems { get; set; }

        public DbSet<AddoRowTool> AddoRowTools { get; set; }

        public DbSet<AddoColumnTool> AddoColumnTools { get; set; }

        public DbSet<AddoTheme> AddoThemes { get; set; }

        public DbSet<UserDocument> UserDocuments { get; set; }
        public DbSet<TranslationTexts> TranslationTexts { get; set; }

        public DbSet<PushNotifications> PushNotifications { get; set; }

        public AppsContext()
        {
            // Runs synchronously on every construction, creating the database if absent and
            // applying any migrations not yet recorded.
            this.Database.Migrate();
        }

        /// <summary>
        /// FileService.Instance must be ready before the first context is built, since the path
        /// comes from its DocumentsPath.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
            => optionsBuilder.UseSqlite($"Filename={Path.Combine(FileService.Instance.DocumentsPath, DbFile)}");

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<EnvironmentModel>().HasKey(key => key.Id);

            modelBuilder.Entity<AddoAppItem>().HasKey(key => key.AppGuidId);

            modelBuilder.Entity<AddoAppItem>()
                .HasOne(parent => parent.EnvironmentModel)
                .WithMany(child => child.AddoAppItems)
                .HasForeignKey(key => key.EnvironmentId)
                .OnDelete(DeleteBehavior.Cascade);

            modelBuilder.Entity<AddoPageItem>().HasKey(key => key.AddoPageId);
            
            modelBuilder.Entity<AddoPageItem>()
                .HasOne(parent => parent.AddoAppItem)
                .WithMany(child => child.Pages)
                .HasForeignKey(key => key.AddoAppId)
                .OnDelete(DeleteBehavior.Cascade);

            // Page types are saved as member names, so renaming a PageType member means older rows
            // no longer convert.
            modelBuilder.Entity<AddoPageItem>()
            .Property(e => e.AddoPageType)
            .HasConversion<string>();
            

            modelBuilder.Entity<AddoRowTool>().HasKey(key => key.AddoRowId);

            modelBuilder.Entity<AddoRowTool>().HasKey(key => key.AddoRowId);

            modelBuilder.Entity<AddoColumnTool>().HasKey(key => key.AddoColumnId);

            modelBuilder.Entity<AddoTheme>().HasKey(key => key.Id);

            // Composite key: one Title may repeat across SystemId values, but each pair must be
            // unique.
            modelBuilder.Entity<UserDocument>().HasKey(key => new {key.SystemId, key.Title});

            modelBuilder.Entity<TranslationTexts>().HasKey(key => key.ResourceStringId);

            modelBuilder.Entity<PushNotifications>().HasKey(key => key.NotificationMessageId);
        }
    }
}
