/*
 * Moves the SQLite schema forward by adding two language columns to EnvironmentModels and creating
 * the TranslationTexts table, and back by removing them; the designer half of this partial class
 * supplies the resulting model snapshot.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Telbera.MobileAction.Sqlite.Migrations
{
    public partial class Version2 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing environment rows keep a null language code until one is set.
            migrationBuilder.AddColumn<string>(
                name: "LanguageCode",
                table: "EnvironmentModels",
                nullable: true);

            // Non-nullable, so the default of 0 fills this column for every row already in
            // EnvironmentModels.
            migrationBuilder.AddColumn<long>(
                name: "LanguageVersion",
                table: "EnvironmentModels",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.CreateTable(
                name: "TranslationTexts",
                columns: table => new
                {
                    ResourceStringId = table.Column<Guid>(nullable: false),
                    EnvironmentId = table.Column<Guid>(nullable: false),
                    CustomerId = table.Column<int>(nullable: false),
                    DefaultLanguage = table.Column<string>(nullable: true),
                    SetLanguage = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // The key is the GUID column alone; EnvironmentId and CustomerId are plain
                    // columns here.
                    table.PrimaryKey("PK_TranslationTexts", x => x.ResourceStringId);
                });
        }

        /// <summary>
        /// Undoes Up by dropping the new table and then both added columns.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "TranslationTexts");

            migrationBuilder.DropColumn(
                name: "LanguageCode",
                table: "EnvironmentModels");

            migrationBuilder.DropColumn(
                name: "LanguageVersion",
                table: "EnvironmentModels");
        }
    }
}
