/*
 * Adds a PushNotifications table to the app's local SQLite database and records the full entity
 * model as it stands after that change. Up creates the table and Down drops it again.
 * BuildTargetModel describes every entity, key, index and relationship, and EF Core compares that
 * description with the live model when it builds the next migration. In that description the
 * cascade chain runs from environments to app items and then to pages. Rows and column tools hang
 * off pages and rows through optional keys that can be null.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Telbera.MobileAction.DataModels.LocalEntity;

namespace Telbera.MobileAction.DataModels.Migrations
{
    /// <summary>
    /// Binds this migration to AppsContext, so only that context's migration history applies or
    /// lists it.
    /// </summary>
    [DbContext(typeof(AppsContext))]
    [Migration("20220208061817_Version5")]
    public class Version5 : Migration
    {
        /// <summary>
        /// Creates only the PushNotifications table; the other tables in BuildTargetModel are not
        /// touched by this step.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The three string columns allow NULL, so a notification can be stored with any of app
            // name, page name or message missing. Only the Guid key is NOT NULL.
            migrationBuilder.CreateTable(
                name: "PushNotifications",
                columns: table => new
                {
                    NotificationMessageId = table.Column<Guid>(nullable: false),
                    AppName = table.Column<string>(nullable: true),
                    PageName = table.Column<string>(nullable: true),
                    NotificationMessage = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // With a single Guid primary key, inserting a second notification with the
                    // same NotificationMessageId fails with a key violation.
                    table.PrimaryKey("PK_PushNotifications", x => x.NotificationMessageId);
                });
        }

        /// <summary>
        /// Reverses Up when the database is migrated back below this migration.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table discards every stored notification; nothing is copied elsewhere
            // first.
            migrationBuilder.DropTable(
                name: "PushNotifications");
        }

        /// <summary>
        /// Snapshot of the whole model after this migration, used by the tooling and not to change
        /// the database. Column types use SQLite affinities: Guid and string map to TEXT, bool,
        /// short, int and long to INTEGER, double to REAL and byte[] to BLOB.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Records the EF Core version that produced this snapshot.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.5");

            // App item entity keyed by a Guid. Its numeric WelralinAppId is an ordinary column,
            // not the key.
            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.WelralinAppItem", b =>
                {
                    // ValueGeneratedOnAdd on a Guid key lets EF Core create a new Guid when an
                    // entity is added with an empty key.
                    b.Property<Guid>("AppGuidId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("WelralinAppId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("WelralinAppMainPageTitle")
                        .HasColumnType("TEXT");

                    b.Property<string>("WelralinAppName")
                        .HasColumnType("TEXT");

                    b.Property<short>("WelralinAppSort")
                        .HasColumnType("INTEGER");

                    // A nullable bool stored as INTEGER has three states: NULL, 0 and 1. The same
                    // holds for HideApp.
                    b.Property<bool?>("AllowPageAccessOnly")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AppVersion")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("EnvironmentId")
                        .HasColumnType("TEXT");

                    b.Property<bool?>("HideApp")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MainPageFontSize")
                        .HasColumnType("INTEGER");

                    b.Property<string>("PageTitleAlignment")
                        .HasColumnType("TEXT");

                    // ParentId has no relationship in this model, so the database does not check
                    // it against any other row.
                    b.Property<long?>("ParentId")
                        .HasColumnType("INTEGER");

                    b.HasKey("AppGuidId");

                    // This index backs the required EnvironmentId foreign key declared further
                    // down.
                    b.HasIndex("EnvironmentId");

                    b.ToTable("WelralinAppItems");
                });

            // Column tool entity, the lowest level under a row.
            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.WelralinColumnTool", b =>
                {
                    // A long key with ValueGeneratedOnAdd becomes an INTEGER key that SQLite
                    // numbers on insert. Page and row keys work the same way.
                    b.Property<long>("WelralinColumnId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("WelralinRowId")
                        .HasColumnType("INTEGER");

                    // The relationship to the row uses this nullable column, not WelralinRowId,
                    // which is a separate plain value.
                    b.Property<long?>("WelralinRowToolWelralinRowId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("WelralinToolProperty")
                        .HasColumnType("TEXT");

                    b.Property<string>("WelralinToolType")
                        .HasColumnType("TEXT");

                    b.Property<string>("BackEndCode")
                        .HasColumnType("TEXT");

                    b.Property<string>("BackEndSql")
                        .HasColumnType("TEXT");

                    b.Property<int>("ColumnSort")
                        .HasColumnType("INTEGER");

                    b.HasKey("WelralinColumnId");

                    // Indexes the nullable foreign key rather than WelralinRowId, matching the
                    // relationship declared below.
                    b.HasIndex("WelralinRowToolWelralinRowId");

                    b.ToTable("WelralinColumnTools");
                });

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.WelralinPageItem", b =>
                {
                    b.Property<long>("WelralinPageId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("WelralinAppId")
                        .HasColumnType("TEXT");

                    b.Property<string>("WelralinPageHelp")
                        .HasColumnType("TEXT");

                    b.Property<string>("WelralinPageName")
                        .HasColumnType("TEXT");

                    b.Property<string>("WelralinPageTitle")
                        .HasColumnType("TEXT");

                    b.Property<string>("WelralinPageTitle2")
                        .HasColumnType("TEXT");

                    // The only IsRequired string on a page, so WelralinPageType is NOT NULL and
                    // saving a page without it fails.
                    b.Property<string>("WelralinPageType")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("BackEndCode")
                        .HasColumnType("TEXT");

                    b.Property<short>("DbOption")
                        .HasColumnType("INTEGER");

                    // FontSize is a double stored as REAL, while the app's MainPageFontSize and
                    // the environment's MenuFontSize are ints.
                    b.Property<double>("FontSize")
                        .HasColumnType("REAL");

                    b.Property<bool>("FontSizeOption")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsAccessDenied")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsMainPage")
                        .HasColumnType("INTEGER");

                    b.Property<string>("JsonRows")
                        .HasColumnType("TEXT");

                    b.Property<bool>("MultipleOption")
                        .HasColumnType("INTEGER");

                    // PageGuidId is a plain nullable text value, separate from the numeric
                    // WelralinPageId key.
                    b.Property<string>("PageGuidId")
                        .HasColumnType("TEXT");

                    b.Property<string>("PageJsonProperties")
                        .HasColumnType("TEXT");

                    b.HasKey("WelralinPageId");

                    // Indexes the Guid foreign key that points at the app item's AppGuidId.
                    b.HasIndex("WelralinAppId");

                    b.ToTable("WelralinPageItems");
                });

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.WelralinRowTool", b =>
                {
                    b.Property<long>("WelralinRowId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("WelralinPageId")
                        .HasColumnType("INTEGER");

                    // As with columns, the page relationship runs through this nullable column
                    // rather than WelralinPageId.
                    b.Property<long?>("WelralinPageItemWelralinPageId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RowSort")
                        .HasColumnType("INTEGER");

                    b.HasKey("WelralinRowId");

                    b.HasIndex("WelralinPageItemWelralinPageId");

                    b.ToTable("WelralinRowTools");
                });

            // The theme's string key has no value generation, so callers must set Id before
            // saving. A duplicate Id is rejected.
            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.WelralinTheme", b =>
                {
                    b.Property<string>("Id")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsCustomTheme")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ThemeId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ThemeName")
                        .HasColumnType("TEXT");

                    b.Property<long>("ThemeVersionNumber")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ThemeXMLDefinition")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("WelralinThemes");
                });

            // Environment entity, the root of the cascade chain. Deleting one removes its app
            // items, and through them their pages.
            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.EnvironmentModel", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("AppOwner")
                        .HasColumnType("TEXT");

                    b.Property<string>("AuthProperties")
                        .HasColumnType("TEXT");

                    b.Property<string>("AuthType")
                        .HasColumnType("TEXT");

                    b.Property<string>("CloudServer")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomerName")
                        .HasColumnType("TEXT");

                    b.Property<string>("DatabaseVersion")
                        .HasColumnType("TEXT");

                    b.Property<string>("FontName")
                        .HasColumnType("TEXT");

                    b.Property<bool>("HideSSO")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HideSettings")
                        .HasColumnType("INTEGER");

                    b.Property<string>("IFSVersion")
                        .HasColumnType("TEXT");

                    // IsEnvironmentActive is a short, not a bool, so the INTEGER column can hold
                    // values other than 0 and 1.
                    b.Property<short>("IsEnvironmentActive")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsServiceMode")
                        .HasColumnType("INTEGER");

                    b.Property<string>("LanguageCode")
                        .HasColumnType("TEXT");

                    b.Property<long>("LanguageVersion")
                        .HasColumnType("INTEGER");

                    b.Property<string>("MainTitle")
                        .HasColumnType("TEXT");

                    b.Property<int>("MenuFontSize")
                        .HasColumnType("INTEGER");

                    b.Property<string>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<string>("UserName")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("EnvironmentModels");
                });

            // Model entry for the table that Up creates; its columns and key match the CreateTable
            // call.
            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.PushNotifications", b =>
                {
                    b.Property<Guid>("NotificationMessageId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("AppName")
                        .HasColumnType("TEXT");

                    b.Property<string>("NotificationMessage")
                        .HasColumnType("TEXT");

                    b.Property<string>("PageName")
                        .HasColumnType("TEXT");

                    b.HasKey("NotificationMessageId");

                    b.ToTable("PushNotifications");
                });

            // TranslationTexts has an EnvironmentId column but no relationship or index in this
            // model, so the column is not tied to any environment row.
            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.TranslationTexts", b =>
                {
                    b.Property<Guid>("ResourceStringId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<int>("CustomerId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("DefaultLanguage")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("EnvironmentId")
                        .HasColumnType("TEXT");

                    b.Property<string>("SetLanguage")
                        .HasColumnType("TEXT");

                    b.HasKey("ResourceStringId");

                    b.ToTable("TranslationTexts");
                });

            // Stores documents locally, with their content in BinaryData.
            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.UserDocument", b =>
                {
                    b.Property<string>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Title")
                        .HasColumnType("TEXT");

                    // byte[] maps to BLOB, and the column allows NULL, so a document row can exist
                    // without content.
                    b.Property<byte[]>("BinaryData")
                        .HasColumnType("BLOB");

                    b.Property<bool>("IsEnvironmentDoc")
                        .HasColumnType("INTEGER");

                    // Composite key: the same SystemId can hold many documents as long as their
                    // Titles differ. Both parts are required, and a repeated SystemId and Title
                    // pair is rejected.
                    b.HasKey("SystemId", "Title");

                    b.ToTable("UserDocuments");
                });

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.WelralinAppItem", b =>
                {
                    // Required relationship with cascade delete: each app item must point at an
                    // existing environment, and it is deleted with it.
                    b.HasOne("Telbera.MobileAction.DataModels.LocalEntity.EnvironmentModel", "EnvironmentModel")
                        .WithMany("WelralinAppItems")
                        .HasForeignKey("EnvironmentId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.WelralinColumnTool", b =>
                {
                    // No navigation exists from a column to its row; only the row's Columns
                    // collection exposes the link. No OnDelete is set, so EF Core applies its
                    // default for optional relationships (ClientSetNull).
                    b.HasOne("Telbera.MobileAction.DataModels.LocalEntity.WelralinRowTool", null)
                        .WithMany("Columns")
                        .HasForeignKey("WelralinRowToolWelralinRowId");
                });

            // Pages are required children of app items and are deleted with them.
            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.WelralinPageItem", b =>
                {
                    // The page's WelralinAppId holds the app's Guid key, not the app's numeric
                    // WelralinAppId.
                    b.HasOne("Telbera.MobileAction.DataModels.LocalEntity.WelralinAppItem", "WelralinAppItem")
                        .WithMany("Pages")
                        .HasForeignKey("WelralinAppId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Like the column relationship, this one has no navigation back from the row and no
            // OnDelete setting.
            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.WelralinRowTool", b =>
                {
                    // Rows link to their page through the shadow-named nullable key, not through
                    // WelralinPageId, so a row with a null key belongs to no page and is not
                    // deleted with one.
                    b.HasOne("Telbera.MobileAction.DataModels.LocalEntity.WelralinPageItem", null)
                        .WithMany("Rows")
                        .HasForeignKey("WelralinPageItemWelralinPageId");
                });
#pragma warning restore 612, 618
        }
    }
}
