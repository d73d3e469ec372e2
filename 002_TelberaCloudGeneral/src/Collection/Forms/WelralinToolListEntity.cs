/*
 * Holds default constants for form tools. ToolBase offers a small set on an instance class, and
 * the static ToolDefault offers a fuller set plus two values computed at runtime. The tool classes
 * assign ToolDefault.DefaultInOut to their InOut property.
 */
namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Its button text is "Button", whereas ToolDefault.DefaultButtonText is "Submit", so the two
    /// classes are not interchangeable for button text.
    /// </summary>
    public class ToolBase
    {
        public const int DefaultWidth = 100;
        public const int DefaultHeight = 40;
        public const string DefaultLabelText = "Label";
        public const string DefaultTextBoxText = "Text Box";
        public const string DefaultButtonText = "Button";
    }

    public static class ToolDefault
    {
        public const int MinimumColumns = 1; 
        public const int DefaultItemsCount = 5;
        public const int DefaultWidth = 100;
        public const int DefaultHeight = 40;
        public const int MaxLength = 10000;
        public const int MaxDisplayLength = 250;
        public const int ComboMaxLength = 30;
        public const int MinLength = 0;
        public const int DefaultNumber = 0;
        public const bool DefaultIsRequired = false;
        public const string DefaultLabelText = "Label";
        public const string DefaultTextBoxText = "Text Box";
        public const string DefaultEvaluationType = "Text";
        public const string DefaultButtonText = "Submit";
        /// <summary>
        /// Colours are six-digit hex strings with a leading #; these two are black and white.
        /// </summary>
        public const string DefaultTextColor = "#000000";
        public const string DefaultBackgroundColor = "#FFFFFF";
        public const string DefaultTime = "00:00";
        public const string DefaultUrl = "";
        public const double DefaultFontSize = 12.0;
        public const double DefaultButtonSize = 16.0;
        public const double DefaultLabelFontSize = 16.0;
        public const int DefaultItemHeight = 0;
        public const int DefaultFilterBoxHeight = 40;
        public const string DefaultButtonType = "Button";
        public const string DefaultScannerType = "Barcode";
        public const string DefaultConfirmationButton = "ButtonOne";

        /// <summary>
        /// Builds day-month-year from DateTime.Today without zero padding, so the fifth day of the
        /// third month gives 5-3 followed by the year. Because it is a property, it is recomputed
        /// on every read.
        /// </summary>
        public static string GetCurrentDate => $"{System.DateTime.Today.Day}-{System.DateTime.Today.Month}-{System.DateTime.Today.Year}";

        /// <summary>
        /// This is static readonly rather than const because Enum.ToString runs at type
        /// initialization; the value is the member name In.
        /// </summary>
        public static readonly string DefaultInOut = InOutType.In.ToString();

    }
}
