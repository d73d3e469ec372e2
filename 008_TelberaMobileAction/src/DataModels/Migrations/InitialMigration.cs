/*
 * Builds the local SQLite schema for environments, the app, page, row and column tree beneath
 * them, plus themes and user documents, and can remove it again. Up creates the tables that have
 * no foreign keys first, then each child table after its parent, and adds an index on every
 * foreign-key column at the end. Down drops the tables so that no table is dropped while another
 * still points at it. Deletes cascade from an environment to its apps and from an app to its
 * pages. Below the pages the links are nullable and restrictive, so deleting stops there.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Telbera.MobileAction.DataModels.Migrations
{
    public partial class InitialMigration : Migration
    {
        /// <summary>
        /// Every table here is created from scratch, so Up expects a database where none of these
        /// tables exist yet.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Themes are keyed by a caller-supplied string, because the column has no generated
            // default and cannot be null. A second insert with the same Id is rejected.
            migrationBuilder.CreateTable(
                name: "AddoThemes",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    ThemeId = table.Column<int>(type: "INTEGER", nullable: false),
                    ThemeName = table.Column<string>(type: "TEXT", nullable: true),
                    ThemeXMLDefinition = table.Column<string>(type: "TEXT", nullable: true),
                    IsCustomTheme = table.Column<bool>(type: "INTEGER", nullable: false),
                    ThemeVersionNumber = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The constraint names set here are the names Down and any later migrations
                    // would use to find these keys.
                    table.PrimaryKey("PK_AddoThemes", x => x.Id);
                });

            // Environments must exist before AddoAppItems, because that table's foreign key refers
            // to this table's Id.
            migrationBuilder.CreateTable(
                name: "EnvironmentModels",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    CustomerName = table.Column<string>(type: "TEXT", nullable: true),
                    CloudServer = table.Column<string>(type: "TEXT", nullable: true),
                    UserName = table.Column<string>(type: "TEXT", nullable: true),
                    IFSVersion = table.Column<string>(type: "TEXT", nullable: true),
                    DatabaseVersion = table.Column<string>(type: "TEXT", nullable: true),
                    SystemId = table.Column<string>(type: "TEXT", nullable: true),
                    IsServiceMode = table.Column<bool>(type: "INTEGER", nullable: false),
                    AppOwner = table.Column<string>(type: "TEXT", nullable: true),
                    HideSettings = table.Column<bool>(type: "INTEGER", nullable: false),
                    MainTitle = table.Column<string>(type: "TEXT", nullable: true),
                    HideSSO = table.Column<bool>(type: "INTEGER", nullable: false),
                    MenuFontSize = table.Column<int>(type: "INTEGER", nullable: false),
                    IsEnvironmentActive = table.Column<short>(type: "INTEGER", nullable: false),
                    FontName = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The Guid key is stored as TEXT, so lookups by environment compare string
                    // forms of the Guid.
                    table.PrimaryKey("PK_EnvironmentModels", x => x.Id);
                });

            // UserDocuments is independent of the other tables. Its only rule is the composite key
            // created below.
            migrationBuilder.CreateTable(
                name: "UserDocuments",
                columns: table => new
                {
                    SystemId = table.Column<string>(type: "TEXT", nullable: false),
                    Title = table.Column<string>(type: "TEXT", nullable: false),
                    BinaryData = table.Column<byte[]>(type: "BLOB", nullable: true),
                    IsEnvironmentDoc = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets one Title appear under several SystemIds but not
                    // twice under the same one. For example, ("A", "Manual") and ("B", "Manual")
                    // can both be stored, but a second ("A", "Manual") fails.
                    table.PrimaryKey("PK_UserDocuments", x => new { x.SystemId, x.Title });
                });

            // The Guid primary key is AppGuidId, not AddoAppId. AddoAppId is an ordinary non-null
            // number with no uniqueness rule, and pages link to apps through AppGuidId.
            migrationBuilder.CreateTable(
                name: "AddoAppItems",
                columns: table => new
                {
                    AppGuidId = table.Column<Guid>(type: "TEXT", nullable: false),
                    AddoAppId = table.Column<long>(type: "INTEGER", nullable: false),
                    EnvironmentId = table.Column<Guid>(type: "TEXT", nullable: false),
                    AddoAppName = table.Column<string>(type: "TEXT", nullable: true),
                    AddoAppSort = table.Column<short>(type: "INTEGER", nullable: false),
                    MainPageFontSize = table.Column<int>(type: "INTEGER", nullable: false),
                    ParentId = table.Column<long>(type: "INTEGER", nullable: true),
                    AddoAppMainPageTitle = table.Column<string>(type: "TEXT", nullable: true),
                    AppVersion = table.Column<long>(type: "INTEGER", nullable: false),
                    HideApp = table.Column<bool>(type: "INTEGER", nullable: true),
                    AllowPageAccessOnly = table.Column<bool>(type: "INTEGER", nullable: true),
                    PageTitleAlignment = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AddoAppItems", x => x.AppGuidId);
                    // With Cascade, deleting an environment also removes every app row whose
                    // EnvironmentId matches it. The column is non-null, so every app must belong
                    // to an existing environment.
                    table.ForeignKey(
                        name: "FK_AddoAppItems_EnvironmentModels_EnvironmentId",
                        column: x => x.EnvironmentId,
                        principalTable: "EnvironmentModels",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Created after AddoAppItems because its foreign key needs that table. The
            // Autoincrement annotation makes SQLite hand out ids that are not reused after rows
            // are deleted.
            migrationBuilder.CreateTable(
                name: "AddoPageItems",
                columns: table => new
                {
                    AddoPageId = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AddoAppId = table.Column<Guid>(type: "TEXT", nullable: false),
                    AddoPageName = table.Column<string>(type: "TEXT", nullable: true),
                    AddoPageTitle = table.Column<string>(type: "TEXT", nullable: true),
                    AddoPageTitle2 = table.Column<string>(type: "TEXT", nullable: true),
                    AddoPageHelp = table.Column<string>(type: "TEXT", nullable: true),
                    AddoPageType = table.Column<string>(type: "TEXT", nullable: false),
                    PageJsonProperties = table.Column<string>(type: "TEXT", nullable: true),
                    MultipleOption = table.Column<bool>(type: "INTEGER", nullable: false),
                    DbOption = table.Column<short>(type: "INTEGER", nullable: false),
                    IsMainPage = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsAccessDenied = table.Column<bool>(type: "INTEGER", nullable: false),
                    JsonRows = table.Column<string>(type: "TEXT", nullable: true),
                    PageGuidId = table.Column<string>(type: "TEXT", nullable: true),
                    FontSize = table.Column<double>(type: "REAL", nullable: false),
                    FontSizeOption = table.Column<bool>(type: "INTEGER", nullable: false),
                    BackEndCode = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AddoPageItems", x => x.AddoPageId);
                    // AddoAppId here holds the parent's AppGuidId Guid, not the numeric AddoAppId.
                    // Deleting an app cascades to its pages.
                    table.ForeignKey(
                        name: "FK_AddoPageItems_AddoAppItems_AddoAppId",
                        column: x => x.AddoAppId,
                        principalTable: "AddoAppItems",
                        principalColumn: "AppGuidId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Rows point at pages through the nullable AddoPageItemAddoPageId column. The separate
            // non-null AddoPageId column has no constraint in this schema.
            migrationBuilder.CreateTable(
                name: "AddoRowTools",
                columns: table => new
                {
                    AddoRowId = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AddoPageId = table.Column<long>(type: "INTEGER", nullable: false),
                    RowSort = table.Column<int>(type: "INTEGER", nullable: false),
                    AddoPageItemAddoPageId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AddoRowTools", x => x.AddoRowId);
                    // Restrict means a page cannot be deleted while any row still references it
                    // through this column. So an environment or app delete whose cascade reaches
                    // such a page fails, unless those rows are removed or unlinked first. A null
                    // value leaves the row unattached and always passes the check.
                    table.ForeignKey(
                        name: "FK_AddoRowTools_AddoPageItems_AddoPageItemAddoPageId",
                        column: x => x.AddoPageItemAddoPageId,
                        principalTable: "AddoPageItems",
                        principalColumn: "AddoPageId",
                        onDelete: ReferentialAction.Restrict);
                });

            // Columns are created last among the tree tables because they point at AddoRowTools.
            // As with rows, the non-null AddoRowId is unconstrained, and the link is the nullable
            // AddoRowToolAddoRowId.
            migrationBuilder.CreateTable(
                name: "AddoColumnTools",
                columns: table => new
                {
                    AddoColumnId = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AddoRowId = table.Column<long>(type: "INTEGER", nullable: false),
                    AddoToolProperty = table.Column<string>(type: "TEXT", nullable: true),
                    BackEndSql = table.Column<string>(type: "TEXT", nullable: true),
                    BackEndCode = table.Column<string>(type: "TEXT", nullable: true),
                    AddoToolType = table.Column<string>(type: "TEXT", nullable: true),
                    ColumnSort = table.Column<int>(type: "INTEGER", nullable: false),
                    AddoRowToolAddoRowId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AddoColumnTools", x => x.AddoColumnId);
                    // Restrict again blocks deleting a row that still has columns linked to it. A
                    // null link leaves the column unattached.
                    table.ForeignKey(
                        name: "FK_AddoColumnTools_AddoRowTools_AddoRowToolAddoRowId",
                        column: x => x.AddoRowToolAddoRowId,
                        principalTable: "AddoRowTools",
                        principalColumn: "AddoRowId",
                        onDelete: ReferentialAction.Restrict);
                });

            // This index and the three after it cover exactly the four foreign-key columns. They
            // let child lookups and the delete checks find matching rows without a full table
            // scan.
            migrationBuilder.CreateIndex(
                name: "IX_AddoAppItems_EnvironmentId",
                table: "AddoAppItems",
                column: "EnvironmentId");

            migrationBuilder.CreateIndex(
                name: "IX_AddoColumnTools_AddoRowToolAddoRowId",
                table: "AddoColumnTools",
                column: "AddoRowToolAddoRowId");

            migrationBuilder.CreateIndex(
                name: "IX_AddoPageItems_AddoAppId",
                table: "AddoPageItems",
                column: "AddoAppId");

            migrationBuilder.CreateIndex(
                name: "IX_AddoRowTools_AddoPageItemAddoPageId",
                table: "AddoRowTools",
                column: "AddoPageItemAddoPageId");
        }

        /// <summary>
        /// Down must drop child tables before their parents, or the foreign-key constraints would
        /// block the drop.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // AddoColumnTools goes first because nothing references it, while it references
            // AddoRowTools.
            migrationBuilder.DropTable(
                name: "AddoColumnTools");

            // AddoThemes and UserDocuments have no relationships, so their position in the drop
            // sequence does not matter.
            migrationBuilder.DropTable(
                name: "AddoThemes");

            migrationBuilder.DropTable(
                name: "UserDocuments");

            // Safe to drop only once AddoColumnTools is gone, since that table held the foreign
            // key into AddoRowTools.
            migrationBuilder.DropTable(
                name: "AddoRowTools");

            // Dropped after AddoRowTools, which referenced it, and before AddoAppItems, which it
            // references.
            migrationBuilder.DropTable(
                name: "AddoPageItems");

            migrationBuilder.DropTable(
                name: "AddoAppItems");

            // EnvironmentModels is dropped last because AddoAppItems, now gone, was the only table
            // pointing at it.
            migrationBuilder.DropTable(
                name: "EnvironmentModels");
        }
    }
}
