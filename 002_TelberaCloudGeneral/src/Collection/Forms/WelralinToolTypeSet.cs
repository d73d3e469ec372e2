/*
 * Provides static helpers for form tools: a font lookup table, a factory that turns a ToolType
 * into a new tool object with default settings, a cast extension, an enum-to-names helper and byte
 * conversions for ItemActive. A caller can create a tool as IWelralinTool with SetAddoTool and
 * then reach its concrete settings through ToAddoTool. Apart from the shared font dictionary, no
 * member keeps state.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telbera.Cloud.General.Collection.Forms
{
    public static class AddoToolTypeSet
    {
        /// <summary>
        /// Keys are case-sensitive display names, and each value pairs a font id from 1 to 6 with a
        /// name in file.ttf#family form. Indexing a missing key throws KeyNotFoundException, so use
        /// TryGetValue for unknown names. Being static, this one dictionary is shared by all
        /// callers.
        /// </summary>
        public static readonly Dictionary<string, WelralinFont> AddoFontTypes =
            new Dictionary<string, WelralinFont>
            {
                {
                    "micra bold scan3",
                    new WelralinFont {FontId = 1, FontName = "micra-bold-scan3.ttf#micra-bold-scan3"}
                },
                {
                    "Pacifico",
                    new WelralinFont {FontId = 2, FontName = "Pacifico.ttf#Pacifico"}
                },
                {
                    "glyphicons halflings regular",
                    new WelralinFont {FontId = 3, FontName = "glyphicons-halflings-regular.ttf#glyphicons-halflings-regular"}
                },
                {
                    "Merriweather-Regular",
                    new WelralinFont {FontId = 4, FontName = "Merriweather-Regular.ttf#Merriweather-Regular"}
                },
                {
                    "OpenSans-Bold",
                    new WelralinFont {FontId = 5, FontName = "OpenSans-Bold.ttf#OpenSans-Bold"}
                },
                {
                    "OpenSans-Regular",
                    new WelralinFont {FontId = 6, FontName = "OpenSans-Regular.ttf#OpenSans-Regular"}
                }
            };

        /// <summary>
        /// Creates an empty tool with default settings for the given type. Any type not listed,
        /// including WelralinYesNoOption-style types without a case, falls back to a blank panel
        /// instead of throwing.
        /// </summary>
        public static IWelralinTool SetAddoTool(ToolType toolType)
        {
            // Each case builds a new object, so callers can change the returned tool without
            // affecting others. No case returns WelralinSignatureTool, WelralinSearchHeaderTool or
            // WelralinYesNoOptionTool.
            switch (toolType)
            {
                case ToolType.AddoTextBox:
                    return new WelralinTextBoxTool();
                case ToolType.AddoLabel:
                    return new WelralinLabelTool();
                case ToolType.AddoButton:
                    return new WelralinButtonTool();
                case ToolType.AddoListButton:
                    return new WelralinListButtonTool();
                case ToolType.AddoSendMail:
                    return new WelralinSendMailTool();
                case ToolType.AddoSearchBox:
                    return new WelralinSearchBoxTool();
                case ToolType.AddoSearchBox2:
                    return new WelralinSearchBox2Tool();
                case ToolType.AddoComboBox:
                    return new WelralinComboBoxTool();
                case ToolType.AddoOrderBy:
                    return new WelralinOrderByTool();
                case ToolType.AddoDetailLabel:
                    return new WelralinDetailLabelTool();
                case ToolType.AddoHeaderLabel:
                    return new WelralinHeaderLabelTool();
                case ToolType.AddoHeaderImage:
                    return new WelralinHeaderImageTool();
                case ToolType.AddoHiddenLabel:
                    return new WelralinHiddenLabelTool();
                case ToolType.AddoPhoneCallButton:
                    return new WelralinPhoneCallButtonTool();
                case ToolType.AddoRiskQuestion:
                    return new WelralinRiskQuestionTool();
                case ToolType.AddoRiskEvaluation:
                    return new WelralinRiskEvaluationTool();
                default:
                    return new WelralinBlankPanelTool();
            }
        }

        /// <summary>
        /// This is a direct cast: a null tool comes back as null, and a tool that is not a T throws
        /// InvalidCastException, as when a WelralinTextBoxTool is requested as
        /// WelralinSearchBoxTool.
        /// </summary>
        public static T ToAddoTool<T>(this IWelralinTool welralinTool)  where T : class
        {
            return (T)welralinTool;
        }

        /// <summary>
        /// Returns the enum member names in declaration order, for example
        /// ["Left","Center","Right"] for WelralinTextAlignment.
        /// </summary>
        public static List<string> GetEnumAsList<T>()
        {
            // Enum.GetValues orders members by underlying value, which matches declaration order
            // for enums without explicit values. T must be an enum, or GetValues throws
            // ArgumentException.
            return System.Enum.GetValues(typeof(T)).Cast<T>().Select(x => x.ToString()).ToList();
        }

        #region ItemActive Enum Functions

        /// <summary>
        /// Active becomes 1, and every other ItemActive member becomes 0.
        /// </summary>
        public static byte GetActiveCode(ItemActive active)
        {
            return active.Equals(ItemActive.Active) ? System.Convert.ToByte(1) : System.Convert.ToByte(0);
        }

        /// <summary>
        /// The reverse mapping: 1 gives Active, and any other byte, such as 0 or 2, gives Inactive,
        /// so a 2 does not survive a round trip.
        /// </summary>
        public static ItemActive GetActiveCode(byte active)
        {
            return active.Equals(1) ? ItemActive.Active : ItemActive.Inactive;
        }
        #endregion
    }
}
