using System;
using Telbera.MobileAction.DataModels.LocalEntity;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Telbera.MobileAction.DataModels.Migrations
{
    [DbContext(typeof(AppsContext))]
    [Migration("20200610133033_InitialMigration")]
    partial class InitialMigration
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "3.1.5");

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.AddoAppItem", b =>
                {
                    b.Property<Guid>("AppGuidId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddoAppId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AddoAppMainPageTitle")
                        .HasColumnType("TEXT");

                    b.Property<string>("AddoAppName")
                        .HasColumnType("TEXT");

                    b.Property<short>("AddoAppSort")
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

                    b.ToTable("AddoAppItems");
                });

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.AddoColumnTool", b =>
                {
                    b.Property<long>("AddoColumnId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddoRowId")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AddoRowToolAddoRowId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AddoToolProperty")
                        .HasColumnType("TEXT");

                    b.Property<string>("AddoToolType")
                        .HasColumnType("TEXT");

                    b.Property<string>("BackEndCode")
                        .HasColumnType("TEXT");

                    b.Property<string>("BackEndSql")
                        .HasColumnType("TEXT");

                    b.Property<int>("ColumnSort")
                        .HasColumnType("INTEGER");

                    b.HasKey("AddoColumnId");

                    b.HasIndex("AddoRowToolAddoRowId");

                    b.ToTable("AddoColumnTools");
                });

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.AddoPageItem", b =>
                {
                    b.Property<long>("AddoPageId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("AddoAppId")
                        .HasColumnType("TEXT");

                    b.Property<string>("AddoPageHelp")
                        .HasColumnType("TEXT");

                    b.Property<string>("AddoPageName")
                        .HasColumnType("TEXT");

                    b.Property<string>("AddoPageTitle")
                        .HasColumnType("TEXT");

                    b.Property<string>("AddoPageTitle2")
                        .HasColumnType("TEXT");

                    b.Property<string>("AddoPageType")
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

                    b.HasKey("AddoPageId");

                    b.HasIndex("AddoAppId");

                    b.ToTable("AddoPageItems");
                });

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.AddoRowTool", b =>
                {
                    b.Property<long>("AddoRowId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddoPageId")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AddoPageItemAddoPageId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RowSort")
                        .HasColumnType("INTEGER");

                    b.HasKey("AddoRowId");

                    b.HasIndex("AddoPageItemAddoPageId");

                    b.ToTable("AddoRowTools");
                });

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.AddoTheme", b =>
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

                    b.ToTable("AddoThemes");
                });

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.EnvironmentModel", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("AppOwner")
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

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.AddoAppItem", b =>
                {
                    b.HasOne("Telbera.MobileAction.DataModels.LocalEntity.EnvironmentModel", "EnvironmentModel")
                        .WithMany("AddoAppItems")
                        .HasForeignKey("EnvironmentId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.AddoColumnTool", b =>
                {
                    b.HasOne("Telbera.MobileAction.DataModels.LocalEntity.AddoRowTool", null)
                        .WithMany("Columns")
                        .HasForeignKey("AddoRowToolAddoRowId");
                });

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.AddoPageItem", b =>
                {
                    b.HasOne("Telbera.MobileAction.DataModels.LocalEntity.AddoAppItem", "AddoAppItem")
                        .WithMany("Pages")
                        .HasForeignKey("AddoAppId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Telbera.MobileAction.DataModels.LocalEntity.AddoRowTool", b =>
                {
                    b.HasOne("Telbera.MobileAction.DataModels.LocalEntity.AddoPageItem", null)
                        .WithMany("Rows")
                        .HasForeignKey("AddoPageItemAddoPageId");
                });
#pragma warning restore 612, 618
        }
    }
}
