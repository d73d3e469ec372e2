-- Creates the tables of MobileActionDbEntities (MobileActionModel.ssdl) in a SQLite database.
-- Text compares without regard to case, as on the SQL Server store the model was made for.
CREATE TABLE "Applications" (
    "Id" integer NOT NULL PRIMARY KEY,
    "AppGuidId" uniqueidentifier NOT NULL,
    "EnvironmentId" int NOT NULL REFERENCES "Environments" ("Id"),
    "ApplicationName" nvarchar COLLATE NOCASE,
    "AppsSort" smallint NOT NULL,
    "AppActive" tinyint NOT NULL,
    "FontSize" int NOT NULL,
    "MainPageTitle" nvarchar COLLATE NOCASE,
    "ParentId" integer,
    "AppVersion" integer NOT NULL,
    "PageTitleAlignment" nvarchar COLLATE NOCASE
);
CREATE TABLE "AspRoles" (
    "Id" nvarchar COLLATE NOCASE NOT NULL PRIMARY KEY,
    "Name" nvarchar COLLATE NOCASE
);
CREATE TABLE "AspUserClaims" (
    "Id" integer NOT NULL PRIMARY KEY,
    "UserId" nvarchar COLLATE NOCASE NOT NULL REFERENCES "AspUsers" ("Id") ON DELETE CASCADE,
    "ClaimType" nvarchar COLLATE NOCASE,
    "ClaimValue" nvarchar COLLATE NOCASE
);
CREATE TABLE "AspUserLogins" (
    "LoginProvider" nvarchar COLLATE NOCASE NOT NULL,
    "ProviderKey" nvarchar COLLATE NOCASE NOT NULL,
    "UserId" nvarchar COLLATE NOCASE NOT NULL REFERENCES "AspUsers" ("Id") ON DELETE CASCADE,
    PRIMARY KEY ("LoginProvider", "ProviderKey", "UserId")
);
CREATE TABLE "AspUsers" (
    "Id" nvarchar COLLATE NOCASE NOT NULL PRIMARY KEY,
    "Email" nvarchar COLLATE NOCASE,
    "PasswordHash" nvarchar COLLATE NOCASE,
    "SecurityStamp" nvarchar COLLATE NOCASE,
    "UserName" nvarchar COLLATE NOCASE NOT NULL UNIQUE,
    "FirstName" nvarchar COLLATE NOCASE,
    "LastName" nvarchar COLLATE NOCASE
);
CREATE TABLE "ColumnLogics" (
    "Id" integer NOT NULL PRIMARY KEY,
    "BackEndCode" nvarchar COLLATE NOCASE,
    "ColumnId" integer NOT NULL REFERENCES "PageColumns" ("Id"),
    "BackEndLogic" nvarchar COLLATE NOCASE,
    "ActionStyle" nvarchar COLLATE NOCASE
);
CREATE TABLE "Customers" (
    "Id" integer NOT NULL PRIMARY KEY,
    "CustomerName" nvarchar COLLATE NOCASE,
    "CustomerLogo" blob,
    "IsActive" tinyint NOT NULL,
    "LanguageCode" nvarchar COLLATE NOCASE,
    "LanguageVersion" integer
);
CREATE TABLE "CustomToolTypes" (
    "Id" integer NOT NULL PRIMARY KEY,
    "ToolTypeCode" nvarchar COLLATE NOCASE
);
CREATE TABLE "Environments" (
    "Id" integer NOT NULL PRIMARY KEY,
    "SystemId" nvarchar COLLATE NOCASE,
    "CustomerId" int NOT NULL REFERENCES "Customers" ("Id"),
    "IfsVersionId" int NOT NULL REFERENCES "IfsVersions" ("Id"),
    "FontId" int NOT NULL,
    "HideSSO" bit NOT NULL,
    "AppOwner" nvarchar COLLATE NOCASE,
    "HideSettings" bit NOT NULL,
    "MainTitle" nvarchar COLLATE NOCASE,
    "ServiceMode" bit NOT NULL,
    "MenuFontSize" int NOT NULL,
    "EnvironmentActive" tinyint NOT NULL,
    "ThemeId" int REFERENCES "Themes" ("Id"),
    "LandscapeModeMenuVisible" bit NOT NULL,
    "ServiceModeMessage" nvarchar COLLATE NOCASE,
    "AuthType" nvarchar COLLATE NOCASE,
    "AuthProperties" nvarchar COLLATE NOCASE
);
CREATE TABLE "Evaluations" (
    "Id" integer NOT NULL PRIMARY KEY,
    "LibraryId" integer NOT NULL REFERENCES "RiskLibraries" ("Id"),
    "MapField" nvarchar COLLATE NOCASE,
    "QuestionText" nvarchar COLLATE NOCASE,
    "EvaluationType" nvarchar COLLATE NOCASE,
    "Seq" int NOT NULL,
    "PlaceHolderShow" bit NOT NULL,
    "OptionYes" nvarchar COLLATE NOCASE,
    "OptionNo" nvarchar COLLATE NOCASE,
    "BackEndLogic" nvarchar COLLATE NOCASE,
    "ElementText" nvarchar COLLATE NOCASE,
    "MapText" nvarchar COLLATE NOCASE,
    "EvaluationGuidId" uniqueidentifier NOT NULL
);
CREATE TABLE "IfsVersions" (
    "Id" integer NOT NULL PRIMARY KEY,
    "VersionDisplay" nvarchar COLLATE NOCASE,
    "VersionEnum" nvarchar COLLATE NOCASE
);
CREATE TABLE "PageColumns" (
    "Id" integer NOT NULL PRIMARY KEY,
    "RowId" integer NOT NULL REFERENCES "PageRows" ("Id"),
    "ToolTypeId" int NOT NULL REFERENCES "CustomToolTypes" ("Id"),
    "ToolProperty" nvarchar COLLATE NOCASE,
    "ColumnSort" int NOT NULL
);
CREATE TABLE "PageRows" (
    "Id" integer NOT NULL PRIMARY KEY,
    "PageId" integer NOT NULL REFERENCES "ApplicationPages" ("Id"),
    "RowSort" smallint NOT NULL
);
CREATE TABLE "PageTypes" (
    "Id" integer NOT NULL PRIMARY KEY,
    "PageTypeName" nvarchar COLLATE NOCASE,
    "PageTypeCategory" nvarchar COLLATE NOCASE,
    "PageTypeActive" bit NOT NULL
);
CREATE TABLE "PresentationObjects" (
    "Id" integer NOT NULL PRIMARY KEY,
    "PresObjectId" nvarchar COLLATE NOCASE,
    "PresObjectDescription" nvarchar COLLATE NOCASE,
    "PresObjectActive" tinyint NOT NULL
);
CREATE TABLE "Questions" (
    "Id" integer NOT NULL PRIMARY KEY,
    "LibraryId" integer NOT NULL REFERENCES "RiskLibraries" ("Id"),
    "MapField" nvarchar COLLATE NOCASE,
    "QuestionText" nvarchar COLLATE NOCASE,
    "Seq" int NOT NULL,
    "OptionYes" nvarchar COLLATE NOCASE,
    "OptionNo" nvarchar COLLATE NOCASE,
    "MapText" nvarchar COLLATE NOCASE
);
CREATE TABLE "RiskLibraries" (
    "Id" integer NOT NULL PRIMARY KEY,
    "LibraryGuidId" uniqueidentifier NOT NULL,
    "Title" nvarchar COLLATE NOCASE,
    "Binary" blob,
    "FileName" nvarchar COLLATE NOCASE,
    "DocClass" nvarchar COLLATE NOCASE,
    "DocFormat" nvarchar COLLATE NOCASE,
    "WorkState" nvarchar COLLATE NOCASE,
    "EnvironmentId" int NOT NULL REFERENCES "Environments" ("Id"),
    "LibraryActive" tinyint NOT NULL,
    "LibrarySort" smallint NOT NULL
);
CREATE TABLE "SystemDatas" (
    "Id" nvarchar COLLATE NOCASE NOT NULL PRIMARY KEY,
    "SystemValue" nvarchar COLLATE NOCASE
);
CREATE TABLE "ThemeProperties" (
    "Id" integer NOT NULL PRIMARY KEY,
    "PropertyTypeId" int NOT NULL REFERENCES "ThemePropertyTypes" ("Id"),
    "ToolId" int NOT NULL REFERENCES "ThemeTools" ("Id") ON DELETE CASCADE,
    "PropertyName" nvarchar COLLATE NOCASE,
    "PropertyDisplayName" nvarchar COLLATE NOCASE,
    "CssPropertyName" nvarchar COLLATE NOCASE,
    "DefaultValue" nvarchar COLLATE NOCASE,
    "PropertyStatus" smallint NOT NULL,
    "IsCustomMade" bit
);
CREATE TABLE "ThemePropertyTypes" (
    "Id" integer NOT NULL PRIMARY KEY,
    "PropertyTypeName" nvarchar COLLATE NOCASE,
    "PropertyTypeDescription" nvarchar COLLATE NOCASE,
    "PropertyTypeActive" bit NOT NULL
);
CREATE TABLE "ThemeToolCategories" (
    "Id" integer NOT NULL PRIMARY KEY,
    "ThemeCategoryName" nvarchar COLLATE NOCASE,
    "ThemeCategoryOrder" int,
    "ThemeCategoryStatus" int,
    "IsCustomMade" bit
);
CREATE TABLE "ThemeTools" (
    "Id" integer NOT NULL PRIMARY KEY,
    "ToolName" nvarchar COLLATE NOCASE,
    "ClassName" nvarchar COLLATE NOCASE,
    "ThemeToolCategoryId" int NOT NULL REFERENCES "ThemeToolCategories" ("Id") ON DELETE CASCADE,
    "ToolActive" bit NOT NULL,
    "ToolDisplayName" nvarchar COLLATE NOCASE,
    "IsCustomTool" smallint NOT NULL,
    "IsCustomMade" bit
);
CREATE TABLE "Themes" (
    "Id" integer NOT NULL PRIMARY KEY,
    "ThemeName" nvarchar COLLATE NOCASE,
    "Status" int NOT NULL,
    "XmlDefinition" nvarchar COLLATE NOCASE,
    "CustomerId" int NOT NULL REFERENCES "Customers" ("Id"),
    "ThemeVersionNumber" integer
);
CREATE TABLE "GuideDocs" (
    "Id" integer NOT NULL PRIMARY KEY,
    "Title" nvarchar COLLATE NOCASE,
    "Binary" blob,
    "FileName" nvarchar COLLATE NOCASE,
    "DocVersion" nvarchar COLLATE NOCASE,
    "WorkState" nvarchar COLLATE NOCASE,
    "UploadByAdmin" bit
);
CREATE TABLE "ApplicationPages" (
    "Id" integer NOT NULL PRIMARY KEY,
    "PageGuidId" uniqueidentifier NOT NULL,
    "ApplicationId" integer NOT NULL REFERENCES "Applications" ("Id"),
    "PageName" nvarchar COLLATE NOCASE,
    "PageTitle" nvarchar COLLATE NOCASE,
    "PageTitle2" nvarchar COLLATE NOCASE,
    "PageTypeId" int NOT NULL REFERENCES "PageTypes" ("Id"),
    "BackEndLogic" nvarchar COLLATE NOCASE,
    "MainPage" bit NOT NULL,
    "PageHelp" nvarchar COLLATE NOCASE,
    "DbOption" smallint NOT NULL,
    "PageFontSize" int NOT NULL,
    "FontSizeOption" bit NOT NULL,
    "PageActive" tinyint NOT NULL,
    "PageProperty" nvarchar COLLATE NOCASE
);
CREATE TABLE "SupportLanguages" (
    "Id" integer NOT NULL PRIMARY KEY,
    "LanguageGuidId" uniqueidentifier NOT NULL,
    "LanguageCode" nvarchar COLLATE NOCASE,
    "LanguageName" nvarchar COLLATE NOCASE,
    "DefaultLanguage" bit NOT NULL,
    "IsActive" tinyint NOT NULL
);
CREATE TABLE "TranslationTexts" (
    "Id" integer NOT NULL PRIMARY KEY,
    "CustomerId" int NOT NULL REFERENCES "Customers" ("Id"),
    "ResourceStringId" uniqueidentifier NOT NULL,
    "LanguageJson" nvarchar COLLATE NOCASE,
    "IsActive" tinyint NOT NULL
);
CREATE TABLE "ApplicationPresentationObjects" (
    "ApplicationId" integer NOT NULL REFERENCES "Applications" ("Id") ON DELETE CASCADE,
    "PresentationObjectId" integer NOT NULL REFERENCES "PresentationObjects" ("Id") ON DELETE CASCADE,
    PRIMARY KEY ("ApplicationId", "PresentationObjectId")
);
CREATE TABLE "ApplicationPagePresentationObjects" (
    "PageId" integer NOT NULL REFERENCES "ApplicationPages" ("Id") ON DELETE CASCADE,
    "PresentationObjectId" integer NOT NULL REFERENCES "PresentationObjects" ("Id") ON DELETE CASCADE,
    PRIMARY KEY ("PageId", "PresentationObjectId")
);
CREATE TABLE "EnvironmentPresentationObjects" (
    "EnvironmentId" int NOT NULL REFERENCES "Environments" ("Id") ON DELETE CASCADE,
    "PresentationObjectId" integer NOT NULL REFERENCES "PresentationObjects" ("Id") ON DELETE CASCADE,
    PRIMARY KEY ("EnvironmentId", "PresentationObjectId")
);
CREATE TABLE "EnvironmentGuideDocs" (
    "EnvironmentId" int NOT NULL REFERENCES "Environments" ("Id") ON DELETE CASCADE,
    "GuideDocId" int NOT NULL REFERENCES "GuideDocs" ("Id") ON DELETE CASCADE,
    PRIMARY KEY ("EnvironmentId", "GuideDocId")
);
CREATE TABLE "CustomerToolTypes" (
    "CustomerId" int NOT NULL REFERENCES "Customers" ("Id") ON DELETE CASCADE,
    "ToolTypeId" int NOT NULL REFERENCES "CustomToolTypes" ("Id") ON DELETE CASCADE,
    PRIMARY KEY ("CustomerId", "ToolTypeId")
);
CREATE TABLE "AspUserRoles" (
    "UserId" nvarchar COLLATE NOCASE NOT NULL REFERENCES "AspUsers" ("Id") ON DELETE CASCADE,
    "RoleId" nvarchar COLLATE NOCASE NOT NULL REFERENCES "AspRoles" ("Id") ON DELETE CASCADE,
    PRIMARY KEY ("UserId", "RoleId")
);
CREATE TABLE "CustomerUsers" (
    "CustomerId" int NOT NULL REFERENCES "Customers" ("Id") ON DELETE CASCADE,
    "UserId" nvarchar COLLATE NOCASE NOT NULL REFERENCES "AspUsers" ("Id") ON DELETE CASCADE,
    PRIMARY KEY ("CustomerId", "UserId")
);
CREATE TABLE "EnvironmentUsers" (
    "EnvironmentId" int NOT NULL REFERENCES "Environments" ("Id") ON DELETE CASCADE,
    "UserId" nvarchar COLLATE NOCASE NOT NULL REFERENCES "AspUsers" ("Id") ON DELETE CASCADE,
    PRIMARY KEY ("EnvironmentId", "UserId")
);
