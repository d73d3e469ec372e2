-- Creates the tables of DBAddoAppConfigEntities (Models.DB.ServiceMgtModel.ssdl) in a SQLite database.
-- Text compares without regard to case, as on the SQL Server store the model was made for.
CREATE TABLE "AddoApps" (
    "AddoAppId" integer NOT NULL PRIMARY KEY,
    "ClientId" int NOT NULL REFERENCES "AddoClients" ("ClientId") ON DELETE CASCADE,
    "AddoAppName" nvarchar COLLATE NOCASE,
    "IFSUserGroupCode" nvarchar COLLATE NOCASE,
    "AddoAppsSort" smallint NOT NULL,
    "AppActive" tinyint NOT NULL,
    "FontSize" int NOT NULL,
    "AddoMainPageTitle" nvarchar COLLATE NOCASE,
    "ParentId" int REFERENCES "AddoApps" ("AddoAppId"),
    "VersionNumber" integer NOT NULL
);
CREATE TABLE "AddoClients" (
    "ClientId" integer NOT NULL PRIMARY KEY,
    "ClientName" nvarchar COLLATE NOCASE,
    "IFSVersion" nvarchar COLLATE NOCASE,
    "MainTitle" nvarchar COLLATE NOCASE,
    "HideSettings" bit,
    "HideSSO" bit,
    "AppOwner" nvarchar COLLATE NOCASE,
    "MenuFontSize" int
);
CREATE TABLE "AddoColumns" (
    "AddoColumnId" integer NOT NULL PRIMARY KEY,
    "AddoRowId" integer NOT NULL REFERENCES "AddoPageRows" ("AddoRowId") ON DELETE CASCADE,
    "ToolTypeId" int NOT NULL REFERENCES "AddoToolTypes" ("ToolTypeId"),
    "AddoToolProperty" nvarchar COLLATE NOCASE,
    "AddoColumnSort" int NOT NULL
);
CREATE TABLE "AddoPageLogics" (
    "BackEndCode" nvarchar COLLATE NOCASE NOT NULL,
    "AddoPageId" integer NOT NULL REFERENCES "AddoPages" ("AddoPageId") ON DELETE CASCADE,
    "BackEndLogic" nvarchar COLLATE NOCASE,
    PRIMARY KEY ("BackEndCode", "AddoPageId")
);
CREATE TABLE "AddoPageRows" (
    "AddoRowId" integer NOT NULL PRIMARY KEY,
    "AddoPageId" integer NOT NULL REFERENCES "AddoPages" ("AddoPageId") ON DELETE CASCADE,
    "RowSort" smallint NOT NULL
);
CREATE TABLE "AddoToolLogics" (
    "BackEndCode" nvarchar COLLATE NOCASE NOT NULL,
    "AddoColumnId" integer NOT NULL REFERENCES "AddoColumns" ("AddoColumnId") ON DELETE CASCADE,
    "BackEndLogic" nvarchar COLLATE NOCASE,
    PRIMARY KEY ("BackEndCode", "AddoColumnId")
);
CREATE TABLE "AddoToolTypes" (
    "ToolTypeId" integer NOT NULL PRIMARY KEY,
    "ToolTypeCode" nvarchar COLLATE NOCASE
);
CREATE TABLE "AspNetRoles" (
    "Id" nvarchar COLLATE NOCASE NOT NULL PRIMARY KEY,
    "Name" nvarchar COLLATE NOCASE
);
CREATE TABLE "AspNetUserClaims" (
    "Id" integer NOT NULL PRIMARY KEY,
    "UserId" nvarchar COLLATE NOCASE NOT NULL REFERENCES "AspNetUsers" ("Id") ON DELETE CASCADE,
    "ClaimType" nvarchar COLLATE NOCASE,
    "ClaimValue" nvarchar COLLATE NOCASE
);
CREATE TABLE "AspNetUserLogins" (
    "LoginProvider" nvarchar COLLATE NOCASE NOT NULL,
    "ProviderKey" nvarchar COLLATE NOCASE NOT NULL,
    "UserId" nvarchar COLLATE NOCASE NOT NULL REFERENCES "AspNetUsers" ("Id") ON DELETE CASCADE,
    PRIMARY KEY ("LoginProvider", "ProviderKey", "UserId")
);
CREATE TABLE "AspNetUserRoles" (
    "UserId" nvarchar COLLATE NOCASE NOT NULL REFERENCES "AspNetUsers" ("Id") ON DELETE CASCADE,
    "RoleId" nvarchar COLLATE NOCASE NOT NULL REFERENCES "AspNetRoles" ("Id") ON DELETE CASCADE,
    "UserRoleId" nvarchar COLLATE NOCASE NOT NULL PRIMARY KEY
);
CREATE TABLE "EVALUATION_TAB" (
    "EVALUATION_ID" uniqueidentifier NOT NULL PRIMARY KEY,
    "LIBRARY_ID" uniqueidentifier NOT NULL REFERENCES "LIBRARY_TAB" ("LIBRARY_ID") ON DELETE CASCADE,
    "MAP_FIELD" nvarchar COLLATE NOCASE,
    "MAP_TEXT" nvarchar COLLATE NOCASE,
    "QUESTION" nvarchar COLLATE NOCASE,
    "TYPE" nvarchar COLLATE NOCASE,
    "SEQ" int NOT NULL,
    "PlaceHolderShow" bit,
    "OptionYes" nvarchar COLLATE NOCASE,
    "OptionNo" nvarchar COLLATE NOCASE,
    "BackEndLogic" nvarchar COLLATE NOCASE,
    "ElementText" nvarchar COLLATE NOCASE
);
CREATE TABLE "IFSUserGroups" (
    "IFSUserGroupId" integer NOT NULL PRIMARY KEY,
    "IFSUserGroupName" nvarchar COLLATE NOCASE,
    "GroupActive" tinyint NOT NULL
);
CREATE TABLE "LIBRARY_TAB" (
    "LIBRARY_ID" uniqueidentifier NOT NULL PRIMARY KEY,
    "TITLE" nvarchar COLLATE NOCASE,
    "BINARY" blob,
    "FILENAME" nvarchar COLLATE NOCASE,
    "DocClass" nvarchar COLLATE NOCASE,
    "DocFormat" nvarchar COLLATE NOCASE,
    "WorkState" nvarchar COLLATE NOCASE
);
CREATE TABLE "QUESTION_TAB" (
    "QUESTION_ID" uniqueidentifier NOT NULL PRIMARY KEY,
    "LIBRARY_ID" uniqueidentifier NOT NULL REFERENCES "LIBRARY_TAB" ("LIBRARY_ID") ON DELETE CASCADE,
    "MAP_FIELD" nvarchar COLLATE NOCASE,
    "MAP_TEXT" nvarchar COLLATE NOCASE,
    "QUESTION" nvarchar COLLATE NOCASE,
    "SEQ" int NOT NULL,
    "OptionYes" nvarchar COLLATE NOCASE,
    "OptionNo" nvarchar COLLATE NOCASE
);
CREATE TABLE "AddoPages" (
    "AddoPageId" integer NOT NULL PRIMARY KEY,
    "AddoAppId" int NOT NULL REFERENCES "AddoApps" ("AddoAppId") ON DELETE CASCADE,
    "AddoPageName" nvarchar COLLATE NOCASE,
    "AddoPageTitle" nvarchar COLLATE NOCASE,
    "AddoPageType" nvarchar COLLATE NOCASE,
    "BackEndCode" nvarchar COLLATE NOCASE,
    "PageActive" tinyint NOT NULL,
    "MainPage" tinyint NOT NULL,
    "AddoPageHelp" nvarchar COLLATE NOCASE,
    "DbOption" bit,
    "AddoPageTitle2" nvarchar COLLATE NOCASE,
    "FontSize" int,
    "FontSizeOption" bit
);
CREATE TABLE "AspNetUsers" (
    "Id" nvarchar COLLATE NOCASE NOT NULL PRIMARY KEY,
    "Email" nvarchar COLLATE NOCASE,
    "EmailConfirmed" bit NOT NULL,
    "PasswordHash" nvarchar COLLATE NOCASE,
    "SecurityStamp" nvarchar COLLATE NOCASE,
    "PhoneNumber" nvarchar COLLATE NOCASE,
    "PhoneNumberConfirmed" bit NOT NULL,
    "TwoFactorEnabled" bit NOT NULL,
    "LockoutEndDateUtc" datetime,
    "LockoutEnabled" bit NOT NULL,
    "AccessFailedCount" int NOT NULL,
    "UserName" nvarchar COLLATE NOCASE,
    "RiskLibraryEnable" bit NOT NULL,
    "FirstName" nvarchar COLLATE NOCASE,
    "LastName" nvarchar COLLATE NOCASE
);
CREATE TABLE "AddoAppIFSUserGroups" (
    "AddoAppId" integer NOT NULL REFERENCES "AddoApps" ("AddoAppId") ON DELETE CASCADE,
    "IFSUserGroupId" integer NOT NULL REFERENCES "IFSUserGroups" ("IFSUserGroupId") ON DELETE CASCADE,
    PRIMARY KEY ("AddoAppId", "IFSUserGroupId")
);
CREATE TABLE "AddoPageIFSUserGroups" (
    "AddoPageId" integer NOT NULL REFERENCES "AddoPages" ("AddoPageId") ON DELETE CASCADE,
    "IFSUserGroupId" integer NOT NULL REFERENCES "IFSUserGroups" ("IFSUserGroupId") ON DELETE CASCADE,
    PRIMARY KEY ("AddoPageId", "IFSUserGroupId")
);
