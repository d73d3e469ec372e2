/*
 * Builds the fixed, ordered set of theme tool categories for ThemeManager. Each category covers
 * one group of styled elements, such as the splash screen, headers, menu items, icons, footer and
 * tabs. GetCategories creates a ThemeToolCategory, adds its ThemeTool entries, appends it to the
 * result list and then bumps a running counter, so each category is stamped with its 1-based
 * position. Every tool gets its property list from GetThemeProperties for its own enum value, and
 * the same themePropertyTypes list is passed unchanged to all 68 of those calls. All state is
 * local (the counter, the current category and the result list) and is rebuilt on every call.
 */
namespace Telbera.Cloud.General.DataAccess
{
  using System;
  using System.Collections.Generic;

  using Telbera.Cloud.General.Elements.Static;
  using Telbera.MobileAction.DAL;

  /// <summary>
  /// Theme manager.
  /// </summary>
  public partial class ThemeManager
  {
    /// <summary>
    /// Gets the categories.
    /// </summary>
    /// <param name="themePropertyTypes">Theme property types.</param>
    /// <returns>Categories.</returns>
    private static List<ThemeToolCategory> GetCategories(List<ThemePropertyType> themePropertyTypes)
    {
      // Running 1-based position written into each category's ThemeCategoryOrder. It is bumped
      // only after a category is appended, so the n-th category built gets order n; the last one,
      // Tabbed Panel Properties, ends up with 28.
      var themeCategoryOrder = 1;
      // Result list. Categories are appended in the same sequence in which their order values
      // count up, so list index i always holds the category whose ThemeCategoryOrder is i + 1, for
      // example index 0 holds order 1 and index 27 holds order 28.
      var themeCategories = new List<ThemeToolCategory>();

      // Category 1, Splash Screen Properties. Unlike every later initializer, this one does not
      // assign ThemeTools, so the Add calls below need the list that ThemeToolCategory itself
      // leaves in that property to be non-null. Every category in this method gets
      // ThemeCategoryStatus 1.
      var themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Splash Screen Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
      };

      // Each ThemeTool follows one pattern. ToolName is the enum member's name via ToString,
      // ClassName is a hand-written hyphenated string, and ThemeProperties comes from
      // GetThemeProperties for the same enum value. ToolActive is true for every tool and
      // IsCustomTool is 0 unless marked otherwise. ToolName and the GetThemeProperties argument
      // must name the same member, or the tool carries properties fetched for another type.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.SplashScreenImage.ToString(),
        ClassName = "splash-screen-image",
        ThemeProperties = GetThemeProperties(ThemeToolType.SplashScreenImage, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Splash Screen Image",
        IsCustomTool = 0,
      });

      // Second splash tool. Tools keep the order in which they are added, so within this category
      // the image comes at index 0 and the background at index 1.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.SplashScreenBackground.ToString(),
        ClassName = "splash-screen-background",
        ThemeProperties = GetThemeProperties(ThemeToolType.SplashScreenBackground, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Splash Screen Background",
        IsCustomTool = 0,
      });

      // Appended only after its tools are in place. The list stores a reference to this object, so
      // each later block creates a new ThemeToolCategory before reassigning the variable; reusing
      // the same object would make several list entries point to one category.
      themeCategories.Add(themeCategory);

      // Moves the counter from 1 to 2 for Loading Properties. Leaving out any of these increments
      // would give two neighbouring categories the same order value and shift nothing else.
      themeCategoryOrder++;

      // Category 2, Loading Properties. From here on each initializer assigns its own empty
      // ThemeTools list, so no tool list is shared between categories, and tools added to one
      // never appear in another.
      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Loading Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // The single tool of this category. Its class name loading-text is the hyphenated form of
      // the enum name, as with most tools, but nothing in the code derives one from the other.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.LoadingText.ToString(),
        ClassName = "loading-text",
        ThemeProperties = GetThemeProperties(ThemeToolType.LoadingText, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Loading Text",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 2 to 3.
      themeCategoryOrder++;

      // Category 3, Page Properties, holds only the PageBackground tool.
      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Page Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Page-wide background styling is looked up for PageBackground. Its class name
      // page-background follows the tool name here, but other tools further down do not.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.PageBackground.ToString(),
        ClassName = "page-background",
        ThemeProperties = GetThemeProperties(ThemeToolType.PageBackground, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Page Background",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 3 to 4 for Logo Properties.
      themeCategoryOrder++;

      // Category 4, Logo Properties. The Logo tool here is a different enum value from
      // AlternateLogo, which sits in Other Icons Properties at order 21, so each has its own
      // property list.
      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Logo Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // One tool with class logo and IsCustomTool 0.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.Logo.ToString(),
        ClassName = "logo",
        ThemeProperties = GetThemeProperties(ThemeToolType.Logo, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Logo",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 4 to 5 for the app name category.
      themeCategoryOrder++;

      // Main App Name Properties
      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "App Name Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 5. The category name says App Name while the enum value and class name carry the
      // Main prefix. Only the ThemeToolType value decides which properties GetThemeProperties
      // returns; the category name plays no part in that lookup.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.MainAppName.ToString(),
        ClassName = "main-app-name",
        ThemeProperties = GetThemeProperties(ThemeToolType.MainAppName, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Main App Name",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 5 to 6 for Main Header Properties.
      themeCategoryOrder++;

      // Main Header Properties

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Main Header Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 6, Main Header Properties, holds five tools in this order: header, header text,
      // refresh icon, help icon and menu icon. Their class names share the main-header prefix.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.MainHeader.ToString(),
        ClassName = "main-header",
        ThemeProperties = GetThemeProperties(ThemeToolType.MainHeader, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Main Header",
        IsCustomTool = 0,
      });

      // Text styling is looked up separately from the header background above, so each has its own
      // property list even though both sit in one category.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.MainHeaderText.ToString(),
        ClassName = "main-header-text",
        ThemeProperties = GetThemeProperties(ThemeToolType.MainHeaderText, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Main Header Text",
        IsCustomTool = 0,
      });

      // Refresh and help icons are distinct enum values, each fetching its own properties.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.MainHeaderRefreshIcon.ToString(),
        ClassName = "main-header-refresh-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.MainHeaderRefreshIcon, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Main Header Refresh Icon",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.MainHeaderHelpIcon.ToString(),
        ClassName = "main-header-help-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.MainHeaderHelpIcon, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Main Header Help Icon",
        IsCustomTool = 0,
      });

      // ToolName here is MenuIcon, yet its ClassName uses the main-header- prefix. ClassName is
      // never computed from ToolName, so renaming one leaves the other unchanged.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.MenuIcon.ToString(),
        ClassName = "main-header-menu-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.MenuIcon, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Menu Icon",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 6 to 7.
      themeCategoryOrder++;

      // Nav Header Properties

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Page Title Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 7. It is named Page Title Properties but groups the five Header enum tools, whose
      // class names share the nav-header prefix; the first of them styles the header itself.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.Header.ToString(),
        ClassName = "nav-header",
        ThemeProperties = GetThemeProperties(ThemeToolType.Header, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Header",
        IsCustomTool = 0,
      });

      // The back, add and approve icon tools that follow each pass their own enum value to
      // GetThemeProperties. Class names drop the Icon suffix, for example nav-header-back.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.HeaderBackIcon.ToString(),
        ClassName = "nav-header-back",
        ThemeProperties = GetThemeProperties(ThemeToolType.HeaderBackIcon, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Header Back Icon",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.HeaderAddIcon.ToString(),
        ClassName = "nav-header-add",
        ThemeProperties = GetThemeProperties(ThemeToolType.HeaderAddIcon, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Header Add Icon",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.HeaderApproveIcon.ToString(),
        ClassName = "nav-header-approve",
        ThemeProperties = GetThemeProperties(ThemeToolType.HeaderApproveIcon, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Header Approve Icon",
        IsCustomTool = 0,
      });

      // Last of the five tools in this category, for the header text.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.HeaderText.ToString(),
        ClassName = "nav-header-text",
        ThemeProperties = GetThemeProperties(ThemeToolType.HeaderText, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Header Text",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 7 to 8.
      themeCategoryOrder++;

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Label Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 8. Label is the first tool with IsCustomTool set to 1; the only tools flagged
      // this way are Label, Email, DisabledButton, CustomLine and CheckBox. Its class name
      // header-label-text does not follow the enum name.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.Label.ToString(),
        ClassName = "header-label-text",
        ThemeProperties = GetThemeProperties(ThemeToolType.Label, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Label",
        IsCustomTool = 1,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 8 to 9 for Email Properties.
      themeCategoryOrder++;

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Email Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 9, Email, is also flagged IsCustomTool 1. Its class name
      // text-box-with-image-email shares a prefix with the cloud status tool in the next category,
      // even though that tool stays at 0.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.Email.ToString(),
        ClassName = "text-box-with-image-email",
        ThemeProperties = GetThemeProperties(ThemeToolType.Email, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Email",
        IsCustomTool = 1,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 9 to 10.
      themeCategoryOrder++;

      // Cloud Status Properties
      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Cloud Status Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 10, Cloud Status Properties, has one tool with IsCustomTool 0. The shared
      // text-box-with-image prefix in the class name has no effect on that flag.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.TextBoxCloudStatus.ToString(),
        ClassName = "text-box-with-image-cloud-status",
        ThemeProperties = GetThemeProperties(ThemeToolType.TextBoxCloudStatus, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Text Box Cloud Status",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 10 to 11.
      themeCategoryOrder++;

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Text Box Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 11, Text Box Properties. Plain text inputs map to class normal-text-inputs.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.TextBox.ToString(),
        ClassName = "normal-text-inputs",
        ThemeProperties = GetThemeProperties(ThemeToolType.TextBox, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Text Box",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 11 to 12.
      themeCategoryOrder++;

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Button Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 12, Button Properties. DisabledButton in the next category and CancelButton at
      // order 22 are separate enum values with their own property lists.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.Button.ToString(),
        ClassName = "normal-button",
        ThemeProperties = GetThemeProperties(ThemeToolType.Button, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Button",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 12 to 13.
      themeCategoryOrder++;

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Disable Button Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 13. The category name says Disable Button while the enum, class and display text
      // say DisabledButton. ToolName comes from the enum itself, so it always matches the value
      // passed to GetThemeProperties. The tool is flagged IsCustomTool 1.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.DisabledButton.ToString(),
        ClassName = "disabled-button",
        ThemeProperties = GetThemeProperties(ThemeToolType.DisabledButton, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Disabled Button",
        IsCustomTool = 1,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 13 to 14.
      themeCategoryOrder++;

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Privacy Link Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 14, Privacy Link Properties, has a single tool.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.PrivacyLink.ToString(),
        ClassName = "privacy-link",
        ThemeProperties = GetThemeProperties(ThemeToolType.PrivacyLink, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Privacy Link",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 14 to 15.
      themeCategoryOrder++;

      // Nav Menu Properties

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Menu Item Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 15, Menu Item Properties. It holds ten tools, the second-largest group, added in
      // this order: background circle, item icon, list details icon, background, text, action
      // button, counter, settings, about and logout.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.MenuIconBackgroundCircle.ToString(),
        ClassName = "menu-icon-background-circle",
        ThemeProperties = GetThemeProperties(ThemeToolType.MenuIconBackgroundCircle, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Menu Icon Background Circle",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.MenuItemIcon.ToString(),
        ClassName = "menu-item-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.MenuItemIcon, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Menu Item Icon",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.MenuListDetailsIcon.ToString(),
        ClassName = "menu-list-details-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.MenuListDetailsIcon, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Menu List Details Icon",
        IsCustomTool = 0,
      });

      // Item background and item text are looked up as separate tools, so each can carry a
      // different property set.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.MenuItemBackground.ToString(),
        ClassName = "menu-item-background",
        ThemeProperties = GetThemeProperties(ThemeToolType.MenuItemBackground, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Menu Item Background",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.MenuItemText.ToString(),
        ClassName = "menu-item-middle-text",
        ThemeProperties = GetThemeProperties(ThemeToolType.MenuItemText, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Menu Item Text",
        IsCustomTool = 0,
      });

      // ActionButton maps to class menu-item-counter while Counter maps to menu-item-counter-text,
      // so the class names pair up differently from the tool names.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.ActionButton.ToString(),
        ClassName = "menu-item-counter",
        ThemeProperties = GetThemeProperties(ThemeToolType.ActionButton, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Action Button",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.Counter.ToString(),
        ClassName = "menu-item-counter-text",
        ThemeProperties = GetThemeProperties(ThemeToolType.Counter, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Counter",
        IsCustomTool = 0,
      });

      // Settings, About and Logout here are menu item icons. SettingsBar and AboutBar at order 19,
      // and DarkSettings, DarkAbout and DarkLogout at order 20, are distinct enum values that
      // fetch their own properties.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.Settings.ToString(),
        ClassName = "menu-item-settings-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.Settings, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Settings",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.About.ToString(),
        ClassName = "menu-item-about-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.About, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "About",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.Logout.ToString(),
        ClassName = "menu-item-logout-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.Logout, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Logout",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 15 to 16.
      themeCategoryOrder++;

      // Radio Button Properties

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Radio Button Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 16, Radio Button Properties. The checked state is added before the unchecked
      // state, and each is a separate enum value.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.RadioButtonChecked.ToString(),
        ClassName = "radio-button-checked",
        ThemeProperties = GetThemeProperties(ThemeToolType.RadioButtonChecked, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Radio Button Checked",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.RadioButtonUnchecked.ToString(),
        ClassName = "radio-button-unchecked",
        ThemeProperties = GetThemeProperties(ThemeToolType.RadioButtonUnchecked, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Radio Button Unchecked",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 16 to 17.
      themeCategoryOrder++;

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Document Type Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 17 holds one tool, HeaderDocumentType, with class header-document-type.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.HeaderDocumentType.ToString(),
        ClassName = "header-document-type",
        ThemeProperties = GetThemeProperties(ThemeToolType.HeaderDocumentType, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Header Document Type",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 17 to 18.
      themeCategoryOrder++;

      // Expander Area Properies
      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Expander Area Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 18, Expander Area Properties. The collapsed state comes before the expanded one;
      // the class names share the expander-area prefix.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.ExpanderCollapsed.ToString(),
        ClassName = "expander-area-collapsed",
        ThemeProperties = GetThemeProperties(ThemeToolType.ExpanderCollapsed, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Expander Collapsed",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.ExpanderExpanded.ToString(),
        ClassName = "expander-area-expanded",
        ThemeProperties = GetThemeProperties(ThemeToolType.ExpanderExpanded, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Expander Expanded",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 18 to 19.
      themeCategoryOrder++;

      // Bar Icons Properties

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Bar Icons Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 19, Bar Icons Properties, has two tools whose class names use the bar- prefix and
      // the -icon suffix.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.AboutBar.ToString(),
        ClassName = "bar-about-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.AboutBar, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "About Bar",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.SettingsBar.ToString(),
        ClassName = "bar-settings-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.SettingsBar, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Settings Bar",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 19 to 20.
      themeCategoryOrder++;

      // Dark Icons Properties
      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Dark Icons Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 20, Dark Icons Properties, has three tools: about, logout and settings, in that
      // order.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.DarkAbout.ToString(),
        ClassName = "dark-about",
        ThemeProperties = GetThemeProperties(ThemeToolType.DarkAbout, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Dark About",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.DarkLogout.ToString(),
        ClassName = "dark-logout",
        ThemeProperties = GetThemeProperties(ThemeToolType.DarkLogout, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Dark Logout",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.DarkSettings.ToString(),
        ClassName = "dark-settings",
        ThemeProperties = GetThemeProperties(ThemeToolType.DarkSettings, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Dark Settings",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 20 to 21.
      themeCategoryOrder++;

      // Other Icons Properties
      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Other Icons Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 21, Other Icons Properties, is the largest group with 14 tools. They range from
      // cancel, enable and disable icons to AlternateLogo and ButtonSeperator, and the list order
      // follows the Add calls below.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.CancelIcon.ToString(),
        ClassName = "cancel-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.CancelIcon, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Cancel Icon",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.DisableIcon.ToString(),
        ClassName = "disable-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.DisableIcon, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Disable Icon",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.ElementMarkIcon.ToString(),
        ClassName = "elementmark-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.ElementMarkIcon, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Element Mark Icon",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.EnableIcon.ToString(),
        ClassName = "enable-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.EnableIcon, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Enable Icon",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.FolderIcon.ToString(),
        ClassName = "folder-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.FolderIcon, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Folder Icon",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.GpsIcon.ToString(),
        ClassName = "gps-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.GpsIcon, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Gps Icon",
        IsCustomTool = 0,
      });

      // DocumentSettings and DocumentCollapsed map to classes with the document-icon- prefix,
      // which the enum names do not contain.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.DocumentSettings.ToString(),
        ClassName = "document-icon-settings",
        ThemeProperties = GetThemeProperties(ThemeToolType.DocumentSettings, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Document Settings",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.DocumentCollapsed.ToString(),
        ClassName = "document-icon-collapsed",
        ThemeProperties = GetThemeProperties(ThemeToolType.DocumentCollapsed, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Document Collapsed",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.CallIcon.ToString(),
        ClassName = "call-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.CallIcon, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Call Icon",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.CloseIcon.ToString(),
        ClassName = "close-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.CloseIcon, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Close Icon",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.SearchIcon.ToString(),
        ClassName = "search-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.SearchIcon, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Search Icon",
        IsCustomTool = 0,
      });

      // AlternateLogo sits among the icons rather than in Logo Properties at order 4.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.AlternateLogo.ToString(),
        ClassName = "alternate-logo",
        ThemeProperties = GetThemeProperties(ThemeToolType.AlternateLogo, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Alternate Logo",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.RemoveIcon.ToString(),
        ClassName = "remove-icon",
        ThemeProperties = GetThemeProperties(ThemeToolType.RemoveIcon, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Remove Icon",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.ButtonSeperator.ToString(),
        ClassName = "button-seperator",
        ThemeProperties = GetThemeProperties(ThemeToolType.ButtonSeperator, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Button Seperator",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 21 to 22.
      themeCategoryOrder++;

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Cancel Button Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 22, Cancel Button Properties. This tool is separate from CancelIcon in the
      // previous category and from Button at order 12.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.CancelButton.ToString(),
        ClassName = "cancel-button",
        ThemeProperties = GetThemeProperties(ThemeToolType.CancelButton, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Cancel Button",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 22 to 23.
      themeCategoryOrder++;

      // Footer Properties

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Footer Panel Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 23, Footer Panel Properties. Its three tools share the nav-footer class prefix:
      // the panel, its button and its top line.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.FooterPanel.ToString(),
        ClassName = "nav-footer",
        ThemeProperties = GetThemeProperties(ThemeToolType.FooterPanel, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Footer Panel",
        IsCustomTool = 0,
      });

      // The display text adds the word Background, which the enum name FooterPanelButton lacks;
      // only ToolDisplayName carries that wording.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.FooterPanelButton.ToString(),
        ClassName = "nav-footer-button",
        ThemeProperties = GetThemeProperties(ThemeToolType.FooterPanelButton, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Footer Panel Button Background",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.FooterTopLine.ToString(),
        ClassName = "nav-footer-top-line",
        ThemeProperties = GetThemeProperties(ThemeToolType.FooterTopLine, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Footer Top Line",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 23 to 24.
      themeCategoryOrder++;

      // Custom Line Properies

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Custom Line Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 24, Custom Line Properties, with its one tool flagged IsCustomTool 1.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.CustomLine.ToString(),
        ClassName = "custom-line",
        ThemeProperties = GetThemeProperties(ThemeToolType.CustomLine, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Custom Line",
        IsCustomTool = 1,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 24 to 25.
      themeCategoryOrder++;

      // Required Information Properties

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Required Information Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 25. ToolName holds the enum name RequiredAsterisk while ToolDisplayName reads
      // Required Field Indicator, so matching by ToolName needs the enum name, not the label.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.RequiredAsterisk.ToString(),
        ClassName = "required-asterisk",
        ThemeProperties = GetThemeProperties(ThemeToolType.RequiredAsterisk, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Required Field Indicator",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 25 to 26.
      themeCategoryOrder++;

      // Check Box Properties

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Check Box Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 26, Check Box Properties. CheckBox is the last tool flagged IsCustomTool 1.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.CheckBox.ToString(),
        ClassName = "checkbox",
        ThemeProperties = GetThemeProperties(ThemeToolType.CheckBox, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Check Box",
        IsCustomTool = 1,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 26 to 27.
      themeCategoryOrder++;

      // Doc Header Properties

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Document Type Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 27 holds one HeaderDocumentType tool; GetThemeProperties is called again for this
      // entry.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.HeaderDocumentType.ToString(),
        ClassName = "header-document-type",
        ThemeProperties = GetThemeProperties(ThemeToolType.HeaderDocumentType, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Header Document Type",
        IsCustomTool = 0,
      });

      themeCategories.Add(themeCategory);

      // Counter moves from 27 to 28 for the final category.
      themeCategoryOrder++;

      // Tabbed Section Properties

      themeCategory = new ThemeToolCategory
      {
        ThemeCategoryName = "Tabbed Panel Properties",
        ThemeCategoryOrder = themeCategoryOrder,
        ThemeCategoryStatus = 1,
        ThemeTools = new List<ThemeTool>()
      };

      // Category 28, Tabbed Panel Properties. Its three tools use the nav-tabbed class prefix and
      // mirror the panel, button and top line of the footer at order 23.
      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.TabbedPanel.ToString(),
        ClassName = "nav-tabbed",
        ThemeProperties = GetThemeProperties(ThemeToolType.TabbedPanel, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Tabbed Panel",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.TabbedButton.ToString(),
        ClassName = "nav-tabbed-button",
        ThemeProperties = GetThemeProperties(ThemeToolType.TabbedButton, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Tabbed Button",
        IsCustomTool = 0,
      });

      themeCategory.ThemeTools.Add(new ThemeTool
      {
        ToolName = ThemeToolType.TabbedTopLine.ToString(),
        ClassName = "nav-tabbed-top-line",
        ThemeProperties = GetThemeProperties(ThemeToolType.TabbedTopLine, themePropertyTypes),
        ToolActive = true,
        ToolDisplayName = "Tabbed Top Line",
        IsCustomTool = 0,
      });

      // Last append. No increment follows, so the counter stops at 28, equal to the number of
      // categories in the list.
      themeCategories.Add(themeCategory);

      // The list is built fresh on every call, so changes a caller makes to it never carry into
      // later calls. All 68 GetThemeProperties lookups run again each time.
      return themeCategories;
    }
  }
}
