/*
 * Tests the rule evaluators in QuickAccess and CustomTool through inline cases. Each case builds
 * ActionParameter values by field name and checks whether a condition, a parsed format rule or a
 * condition string holds for them.
 */
using System.Collections.Generic;
using System.Linq;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Xunit;

namespace Telbera.MobileAction.Tests
{
    public class QuickAccessTests
    {
        /// <summary>
        /// The tested value sits on the left of the comparison: 4 is less than 5, and the later
        /// date is greater than the set one. Integers compare by value, so 05 equals 5. A null
        /// value never matches.
        /// </summary>
        [Theory]
        [InlineData(WelralinCondition.Equal, WelralinDataType.Integer, "5", "05", true)]
        [InlineData(WelralinCondition.Equal, WelralinDataType.Text, "\"\"", " ", true)]
        [InlineData(WelralinCondition.NotEqual, WelralinDataType.Text, "A", "B", true)]
        [InlineData(WelralinCondition.LessThan, WelralinDataType.Numeric, "5", "4", true)]
        [InlineData(WelralinCondition.GreaterThan, WelralinDataType.Date, "2024-01-01", "2024-02-01", true)]
        [InlineData(WelralinCondition.Equal, WelralinDataType.Integer, "5", null, false)]
        public void IsConditionMatchComparesByDataType(WelralinCondition condition, WelralinDataType dataType, string compareTo, string value, bool expected)
        {
            var format = new FormatStatus { Condition = condition, DataType = dataType, Value = compareTo };

            Assert.Equal(expected, QuickAccess.IsConditionMatch(format, value));
        }

        [Theory]
        [InlineData("0", "2", true)]
        [InlineData("1", "0", true)]
        [InlineData("0", "0", false)]
        [InlineData(null, "2", false)]
        public void AFormatRuleAppliesWhenItsConditionsMatch(string a, string b, bool expected)
        {
            // Parsed as a name, then comma-separated bindings (field, operator, value, type,
            // joiner), then tools (target, format, setting), with @ between the three parts.
            var formats = QuickAccess.GetFormatStatusList("%Format1@A:=:1:Integer:Or,B:=:2:Integer:And@Total^Font Color^#FF0000,Total^Visibility^false");
            var parameters = new List<ActionParameter> { new ActionParameter { FieldName = "B", FieldValue = b } };
            // When a is null, field A is left out entirely, and the rule then fails even though B
            // is 2.
            if (a != null)
                parameters.Add(new ActionParameter { FieldName = "A", FieldValue = a });

            var format = Assert.Single(formats);
            Assert.Equal(new[] { WelralinFormatType.FontColor, WelralinFormatType.Visibility }, format.Tools.Select(i => i.FormatType));
            Assert.Equal("#FF0000", format.Tools[0].Setting);
            Assert.Equal(expected, QuickAccess.IsCriteriaMatch(format.Bindings, parameters));
        }

        /// <summary>
        /// A joiner inside a row (^OR) and one between groups (:OR: or :AND:) are both tried. With
        /// A at 0 and B at 2, only the OR join holds.
        /// </summary>
        [Theory]
        [InlineData("A^=^1^Text^OR:B^=^2^Text", "1", "0", true)]
        [InlineData("A^=^1^Text^OR:B^=^2^Text", "0", "0", false)]
        [InlineData("A^=^1^Text:OR:B^=^2^Text", "0", "2", true)]
        [InlineData("A^=^1^Text:AND:B^=^2^Text", "0", "2", false)]
        public void AnActionButtonIsEnabledWhenItsConditionRowsAndGroupsHold(string condition, string a, string b, bool expected)
        {
            var parameters = new List<ActionParameter>
            {
                new ActionParameter { FieldName = "A", FieldValue = a },
                new ActionParameter { FieldName = "B", FieldValue = b }
            };

            Assert.Equal(expected, new CustomTool().SetEnable(parameters, condition, true));
        }

        [Theory]
        [InlineData("3", true)]
        [InlineData("2", false)]
        public void AStatusCheckOfTypeNumberComparesFractions(string current, bool expected)
        {
            // The check holds for 3 and fails for 2, so the decimal 2.5 is read as a number and
            // not as text.
            var check = new ConditionItem { Condition = "]", ConditionValue = "2.5", ConditionType = "Number", CurrentValue = current };

            Assert.Equal(expected, CustomTool.CheckControllerConditions(check));
        }
    }
}
