/*
 * Seeds the theme property type table with one row each for the Color, Image and Fonts attributes,
 * adding only the names not already stored. A static builder supplies new, unsaved entities. The
 * update method checks each one by name against the database within a single context and then
 * saves once.
 */
using Telbera.Cloud.General.Elements.Static;
using Telbera.MobileAction.DAL;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Telbera.Cloud.General.DataAccess
{
    public partial class ThemeManager
    {
        private static void UpdateThemePropertiesType(string connectionString, LogHelper logHelper)
        {
            // A null or empty connection string returns without touching the database.
            if (string.IsNullOrEmpty(connectionString))
            {
                return;
            }
            using (var entity = new MobileActionDbEntities(connectionString))
            {
                var themePropertyTypes = GetThemePropertyTypes();
                foreach (var propType in themePropertyTypes)
                {
                    // Only the name is compared, so an existing row with a different description
                    // or active flag is left as it is.
                    var check = entity.ThemePropertyTypes.Any(e => e.PropertyTypeName.Equals(propType.PropertyTypeName));
                    if (!check)
                    {
                        entity.ThemePropertyTypes.Add(propType);
                    }
                }

                // A single SaveChanges commits all the additions together, and writes nothing when
                // every name already exists.
                entity.SaveChanges();
            }
        }
        private static List<ThemePropertyType> GetThemePropertyTypes()
        {
            return new List<ThemePropertyType>(){
                new ThemePropertyType(){
                    // Stored names come from the enum member's ToString. Renaming a member
                    // therefore adds a new row on the next run instead of matching the old one.
                    PropertyTypeName = ThemePropertyAttribute.Color.ToString(),
                    PropertyTypeDescription = "Color Type Properties",
                    PropertyTypeActive = true
                },
                new ThemePropertyType(){
                    PropertyTypeName = ThemePropertyAttribute.Image.ToString(),
                    PropertyTypeDescription = "Image Type Properties",
                    PropertyTypeActive = true
                },
                new ThemePropertyType(){
                    PropertyTypeName = ThemePropertyAttribute.Fonts.ToString(),
                    PropertyTypeDescription = "Fonts Type Properties",
                    PropertyTypeActive = true
                }
            };
        }
    }
}
