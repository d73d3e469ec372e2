/*
 * Seeds and refreshes theme data in the MobileActionDbEntities database. AddDefaultCustomer
 * inserts a default customer row. AddDefaultTheme builds an XML definition from every
 * ThemeProperty default value and stores it as the Status 2 DefaultTheme. It then deletes the
 * other DefaultTheme rows and gives environments without a theme that one. A new theme takes the
 * Id of a customer looked up by name, so a matching customer must exist first. UpdateTheme merges
 * the stored category, tool and property tree with a freshly built template through three nested
 * merge methods, deletes every stored category and inserts the merged result; with a null or empty
 * connection string it returns a failed ReturnValue while the other two methods do nothing.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Xml.Linq;
using Telbera.MobileAction.DAL;

namespace Telbera.Cloud.General.DataAccess
{
    public partial class ThemeManager
    {
        /// <summary>
        /// Adding default customer
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="logHelper"></param>
        public static void AddDefaultCustomer(string connectionString, LogHelper logHelper)
        {
            if (!string.IsNullOrEmpty(connectionString))
            {
                using (var mobileActionDbEntities = new MobileActionDbEntities(connectionString))
                {
                    // The lookup needs both the name and IsActive of 2; a row with that name but
                    // another IsActive value does not count, so a second default row would be
                    // inserted beside it.
                    var customerCheckExist = mobileActionDbEntities.Customers.Any(e => e.CustomerName.Equals("TelberaDefault") && e.IsActive == 2);
                    if (!customerCheckExist)
                    {
                        // The Id is computed by hand as the current maximum plus one, and the
                        // nullable cast makes an empty table start at 1; for example, Ids 1, 2 and
                        // 7 give 8.
                        var customer = new Customer
                        {
                            Id = (mobileActionDbEntities.Customers.Max(u => (int?)u.Id) ?? 0) + 1,
                            CustomerName = "TelberaDefault",
                            CustomerLogo = null,
                            IsActive = 2
                        };
                        mobileActionDbEntities.Customers.Add(customer);
                        mobileActionDbEntities.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Adding default theme
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="logHelper"></param>
        public static void AddDefaultTheme(string connectionString, LogHelper logHelper)
        {
            if (!string.IsNullOrEmpty(connectionString))
            {
                using (var mobileActionDbEntities = new MobileActionDbEntities(connectionString))
                {
                    // Only a DefaultTheme row with Status 2 is updated in place; rows of that name
                    // with other statuses are deleted further down.
                    var existingTheme = mobileActionDbEntities.Themes.FirstOrDefault(e => e.ThemeName.Equals("DefaultTheme") && e.Status == 2);
                    // Every theme property is loaded into memory, because the XML is assembled
                    // from all of them at once.
                    var themePropertyValues = mobileActionDbEntities.ThemeProperties.ToList();

                    var defaultTheme = new XDocument();
                    var colors = new XElement("DefaultTheme");
                    // With no properties at all, no theme is written or updated, but the clean-up
                    // and environment steps below still run.
                    if (themePropertyValues.Count() > 0)
                    {
                        var colorProperty = themePropertyValues.Where(x => x.PropertyTypeId == 1)?.ToList();
                        var imageProperty = themePropertyValues.Where(x => x.PropertyTypeId == 2)?.ToList();
                        if (colorProperty?.Count > 0)
                        {
                            // Each colour property becomes a child element named by PropertyName
                            // and holding DefaultValue, so property names must be valid XML names
                            // or XElement throws.
                            colors.Add(new XElement("Color", colorProperty.Select(x => new XElement(x.PropertyName, x.DefaultValue))));
                        }

                        if (imageProperty?.Count > 0)
                        {
                            // Image properties keep only the second comma-separated segment of
                            // DefaultValue, so "a,b,c" stores "b"; a null DefaultValue gives an
                            // empty element.
                            colors.Add(new XElement("ImageAttribute", imageProperty.Select(x => new XElement(x.PropertyName, x.DefaultValue?.Split(',')[1]))));
                        }

                        defaultTheme.Add(colors);
                        // Reparsing and saving with DisableFormatting gives a single-line string
                        // such as <DefaultTheme><Color><Name>Value</Name></Color></DefaultTheme>.
                        var defaultThemeXmlDefinition = XElement.Parse(defaultTheme.ToString()).ToString(SaveOptions.DisableFormatting);

                        //check in theme table is already exsisting
                        if (existingTheme != null)
                        {
                            existingTheme.XmlDefinition = defaultThemeXmlDefinition;
                            // Marking the entry Modified makes SaveChanges write the row as an
                            // update of the tracked entity.
                            mobileActionDbEntities.Entry(existingTheme).State = System.Data.Entity.EntityState.Modified;
                        }
                        else
                        {
                            // The new theme gets Id max plus one, version 1, and the Id of the
                            // first customer whose name matches the given string.
                            var theme = new Theme
                            {
                                Id = (mobileActionDbEntities.Themes.Max(u => (int?)u.Id) ?? 0) + 1,
                                Status = 2,
                                ThemeName = "DefaultTheme",
                                XmlDefinition = defaultThemeXmlDefinition,
                                CustomerId = mobileActionDbEntities.Customers.FirstOrDefault(e => e.CustomerName == "telberadefault").Id,
                                ThemeVersionNumber = 1
                            };
                            mobileActionDbEntities.Themes.Add(theme);
                        }
                        mobileActionDbEntities.SaveChanges();
                    }

                    // This runs after the save above, so the Status 2 row just written is kept and
                    // every other DefaultTheme row is removed; Include loads their Environments
                    // into the context with them.
                    if (mobileActionDbEntities.Themes.Any(e => e.ThemeName.Equals("DefaultTheme") && e.Status != 2))
                    {
                        var dependentThemeObject = mobileActionDbEntities.Themes.Where(y => y.ThemeName == "DefaultTheme" && y.Status != 2).Include(x => x.Environments);
                        mobileActionDbEntities.Themes.RemoveRange(dependentThemeObject);
                        mobileActionDbEntities.SaveChanges();
                    }

                    if (mobileActionDbEntities.Environments.Any(x => x.ThemeId == null))
                    {
                        // If no Status 2 DefaultTheme exists, FirstOrDefault over the Id column
                        // yields 0, and that value is assigned.
                        var defaultThemeId = (mobileActionDbEntities.Themes.Where(x => x.ThemeName == "DefaultTheme" && x.Status == 2).Select(y => y.Id)).FirstOrDefault();
                        // The environments are materialised first so the assignment runs on
                        // tracked entities, which SaveChanges then writes.
                        mobileActionDbEntities.Environments.Where(q => q.ThemeId == null).ToList().ForEach(a => a.ThemeId = defaultThemeId);
                        mobileActionDbEntities.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Update all the themes
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="logHelper"></param>
        public static ReturnValue UpdateTheme(string connectionString, LogHelper logHelper)
        {
            try
            {
                if (!string.IsNullOrEmpty(connectionString))
                {
                    // UpdateThemePropertiesType runs before this context is opened, so it runs
                    // before the property types are read below.
                    UpdateThemePropertiesType(connectionString, logHelper);
                    using (var mobileActionDbEntities = new MobileActionDbEntities(connectionString))
                    {
                        // The whole stored tree is loaded, categories with their tools and those
                        // tools' properties, because the merge needs names and IsCustomMade flags
                        // at all three levels.
                        var existingCategories = mobileActionDbEntities.ThemeToolCategories.Include("ThemeTools").Include("ThemeTools.ThemeProperties")?.ToList();
                        // GetCategories builds the template tree from the property types; an empty
                        // list is passed when the set yields null.
                        var latestCategories = GetUpdatedTheme(existingCategories, GetCategories(mobileActionDbEntities.ThemePropertyTypes?.ToList() ?? new List<ThemePropertyType>()));
                        // Every stored category is deleted and saved before inserting; the merge
                        // never puts a stored entity into its result, only template objects or
                        // fresh copies.
                        mobileActionDbEntities.ThemeToolCategories.RemoveRange(existingCategories);
                        mobileActionDbEntities.SaveChanges();
                        // When the merge returns null or an empty list, the table is left empty.
                        if (latestCategories?.Count > 0)
                        {
                            mobileActionDbEntities.ThemeToolCategories.AddRange(latestCategories);
                            mobileActionDbEntities.SaveChanges();
                        }
                    }
                }
                else
                {
                    return new ReturnValue() { IsSuccess = false, ErrorMessage = "Invalid database connection!" };
                }
            }
            catch (Exception ex)
            {
                // Any exception, including ones from the SaveChanges calls, becomes a failed
                // ReturnValue whose message is logged when a logHelper is given.
                var result = new ReturnValue();
                result.SetException("Error occured while updating themes ", ex);
                logHelper?.WriteLog(result.Message, LogHelper.LogType.Error);
                return result;
            }

            return new ReturnValue() { IsSuccess = true };
        }

        /// <summary>
        /// Merges stored categories into the template by ThemeCategoryName, case-sensitively; if
        /// either list is null or empty the template is returned as it is. Template categories come
        /// first in template order, then the stored ones the template lacks. For example, template
        /// [A, B] and stored [B custom-made, C] give [A, copy of B with merged tools, copy of C
        /// without tools].
        /// </summary>
        private static List<ThemeToolCategory> GetUpdatedTheme(List<ThemeToolCategory> existingCategories, List<ThemeToolCategory> themeToolCategories)
        {
            if (existingCategories?.Count > 0 && themeToolCategories?.Count > 0)
            {
                var result = new List<ThemeToolCategory>();
                foreach (var themeToolCategory in themeToolCategories)
                {
                    var ecategory = existingCategories.FirstOrDefault(e => e.ThemeCategoryName.Equals(themeToolCategory.ThemeCategoryName));
                    if (ecategory != null)
                    {
                        var nCategory = new ThemeToolCategory();
                        // A custom-made stored category keeps its own name, order, status and flag
                        // in a fresh object, since the stored entity is about to be deleted;
                        // otherwise the template object itself is reused.
                        if (ecategory.IsCustomMade == true)
                        {
                            nCategory = new ThemeToolCategory() { ThemeCategoryName = ecategory.ThemeCategoryName, ThemeCategoryOrder = ecategory.ThemeCategoryOrder, ThemeCategoryStatus = ecategory.ThemeCategoryStatus, IsCustomMade = ecategory.IsCustomMade };
                        }
                        else
                        {
                            nCategory = themeToolCategory;
                        }

                        // In both cases the tools come from merging this category's stored tools
                        // with its template tools.
                        nCategory.ThemeTools = GetUpdatedTools(ecategory.ThemeTools?.ToList(), themeToolCategory.ThemeTools?.ToList());
                        result.Add(nCategory);
                    }
                    else
                    {
                        result.Add(themeToolCategory);
                    }
                }

                // Stored categories missing from the template are kept as scalar copies only;
                // their tools are not carried over.
                foreach (var category in existingCategories)
                {
                    if (!result.Any(e => e.ThemeCategoryName.Equals(category.ThemeCategoryName)))
                    {
                        result.Add(new ThemeToolCategory() { ThemeCategoryName = category.ThemeCategoryName, ThemeCategoryOrder = category.ThemeCategoryOrder, ThemeCategoryStatus = category.ThemeCategoryStatus, IsCustomMade = category.IsCustomMade });
                    }
                }

                return result;
            }

            return themeToolCategories;
        }

        /// <summary>
        /// Same merge as GetUpdatedTheme one level down, matching tools by ToolName; a null or
        /// empty list on either side returns the template tools.
        /// </summary>
        private static List<ThemeTool> GetUpdatedTools(List<ThemeTool> existingTools, List<ThemeTool> themeTools)
        {
            if (existingTools?.Count > 0 && themeTools?.Count > 0)
            {
                var result = new List<ThemeTool>();
                foreach (var themeTool in themeTools)
                {
                    var etool = existingTools.FirstOrDefault(e => e.ToolName.Equals(themeTool.ToolName));
                    if (etool != null)
                    {
                        var nTool = new ThemeTool();
                        if (etool.IsCustomMade == true)
                        {
                            // A custom-made stored tool is rebuilt from its scalar fields, keeping
                            // its ClassName, ToolActive and IsCustomTool values.
                            nTool = new ThemeTool() { ToolName = etool.ToolName, ToolDisplayName = etool.ToolDisplayName, ClassName = etool.ClassName, ToolActive = etool.ToolActive, IsCustomTool = etool.IsCustomTool, IsCustomMade = etool.IsCustomMade };
                        }
                        else
                        {
                            nTool = themeTool;
                        }

                        // Properties are merged for every matched tool, whether the stored or the
                        // template version is kept.
                        nTool.ThemeProperties = GetUpdatedProerties(etool.ThemeProperties?.ToList(), themeTool.ThemeProperties?.ToList());
                        result.Add(nTool);
                    }
                    else
                    {
                        result.Add(themeTool);
                    }
                }

                foreach (var tool in existingTools)
                {
                    if (!result.Any(e => e.ToolName.Equals(tool.ToolName)))
                    {
                        // Stored-only tools are appended without their properties.
                        result.Add(new ThemeTool() { ToolName = tool.ToolName, ToolDisplayName = tool.ToolDisplayName, ClassName = tool.ClassName, ToolActive = tool.ToolActive, IsCustomTool = tool.IsCustomTool, IsCustomMade = tool.IsCustomMade });
                    }
                }

                return result;
            }

            return themeTools;
        }

        /// <summary>
        /// Last level of the merge, matching by PropertyName; there are no children, so a matched
        /// property that is not custom-made is replaced outright by the template one, dropping the
        /// stored DefaultValue.
        /// </summary>
        private static List<ThemeProperty> GetUpdatedProerties(List<ThemeProperty> existingProperties, List<ThemeProperty> themeProeprties)
        {
            if (existingProperties?.Count > 0 && themeProeprties?.Count > 0)
            {
                var results = new List<ThemeProperty>();
                foreach (var themeProperty in themeProeprties)
                {
                    var eproperty = existingProperties.FirstOrDefault(e => e.PropertyName.Equals(themeProperty.PropertyName));
                    if (eproperty != null)
                    {
                        var nProperty = new ThemeProperty();
                        if (eproperty.IsCustomMade == true)
                        {
                            // Custom-made properties keep their stored DefaultValue,
                            // CssPropertyName and PropertyStatus.
                            nProperty = new ThemeProperty() { PropertyTypeId = eproperty.PropertyTypeId, PropertyName = eproperty.PropertyName, PropertyDisplayName = eproperty.PropertyDisplayName, CssPropertyName = eproperty.CssPropertyName, DefaultValue = eproperty.DefaultValue, PropertyStatus = eproperty.PropertyStatus, IsCustomMade = eproperty.IsCustomMade };
                        }
                        else
                        {
                            nProperty = themeProperty;
                        }
                        results.Add(nProperty);
                    }
                    else
                    {
                        results.Add(themeProperty);
                    }
                }

                // Stored properties the template lacks are appended as copies after the template
                // ones, so they survive the refresh.
                foreach (var property in existingProperties)
                {
                    if (!results.Any(e => e.PropertyName.Equals(property.PropertyName)))
                    {
                        results.Add(new ThemeProperty() { PropertyTypeId = property.PropertyTypeId, PropertyName = property.PropertyName, PropertyDisplayName = property.PropertyDisplayName, CssPropertyName = property.CssPropertyName, DefaultValue = property.DefaultValue, PropertyStatus = property.PropertyStatus, IsCustomMade = property.IsCustomMade });
                    }
                }

                return results;
            }

            return themeProeprties;
        }
    }
}
