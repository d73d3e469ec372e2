using System;
using Telbera.MobileAction.DataModels.LocalEntity;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Telbera.MobileAction.DataModels.Migrations
{
    [DbContext(typeof(AppsContext))]
    [Migration("20210913185334_Version4")]
    public class Version4 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "AuthProperties",
                table: "EnvironmentModels",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "AuthType",
                table: "EnvironmentModels",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "AuthProperties",
                table: "EnvironmentModels");

            migrationBuilder.DropColumn(
                name: "AuthType",
                table: "EnvironmentModels");
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.5");

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.WelralinAppItem", b =>
                {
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

                    b.Property<long?>("ParentId")
                        .HasColumnType("INTEGER");

                    b.HasKey("AppGuidId");

                    b.HasIndex("EnvironmentId");

                    b.ToTable("WelralinAppItems");
                });

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.WelralinColumnTool", b =>
                {
                    b.Property<long>("WelralinColumnId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("WelralinRowId")
                        .HasColumnType("INTEGER");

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

                    b.Property<string>("WelralinPageType")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("BackEndCode")
                        .HasColumnType("TEXT");

                    b.Property<short>("DbOption")
                        .HasColumnType("INTEGER");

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

                    b.Property<string>("PageGuidId")
                        .HasColumnType("TEXT");

                    b.Property<string>("PageJsonProperties")
                        .HasColumnType("TEXT");

                    b.HasKey("WelralinPageId");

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

                    b.Property<long?>("WelralinPageItemWelralinPageId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RowSort")
                        .HasColumnType("INTEGER");

                    b.HasKey("WelralinRowId");

                    b.HasIndex("WelralinPageItemWelralinPageId");

                    b.ToTable("WelralinRowTools");
                });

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

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.UserDocument", b =>
                {
                    b.Property<string>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Title")
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("BinaryData")
                        .HasColumnType("BLOB");

                    b.Property<bool>("IsEnvironmentDoc")
                        .HasColumnType("INTEGER");

                    b.HasKey("SystemId", "Title");

                    b.ToTable("UserDocuments");
                });

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.WelralinAppItem", b =>
                {
                    b.HasOne("Telbera.MobileAction.DataModels.LocalEntity.EnvironmentModel", "EnvironmentModel")
                        .WithMany("WelralinAppItems")
                        .HasForeignKey("EnvironmentId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.WelralinColumnTool", b =>
                {
                    b.HasOne("Telbera.MobileAction.DataModels.LocalEntity.WelralinRowTool", null)
                        .WithMany("Columns")
                        .HasForeignKey("WelralinRowToolWelralinRowId");
                });

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.WelralinPageItem", b =>
                {
                    b.HasOne("Telbera.MobileAction.DataModels.LocalEntity.WelralinAppItem", "WelralinAppItem")
                        .WithMany("Pages")
                        .HasForeignKey("WelralinAppId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.WelralinRowTool", b =>
                {
                    b.HasOne("Telbera.MobileAction.DataModels.LocalEntity.WelralinPageItem", null)
                        .WithMany("Rows")
                        .HasForeignKey("WelralinPageItemWelralinPageId");
                });
#pragma warning restore 612, 618
        }
    }
}
