/*
 * Shared defaults for tools and pages: sizes, lengths, paging, labels, button navigation names,
 * hex colors, languages, themes and option texts. Most are const, so their values are copied into
 * calling code at compile time, and changing one means rebuilding the callers. The few static
 * members are initialized when the type is first used.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class ToolDefault
    {
		#region Column Resize Defaults
		/// <summary>
		/// Column layout defaults: at least one column, five items, and a width and height of 100
		/// each.
		/// </summary>
		public const int MinimumColumns = 1;
		public const int DefaultItemsCount = 5;
		public const int DefaultWidth = 100;
		public const int DefaultHeight = 100;
		#endregion
		#region Control Settings
		/// <summary>
		/// Text lengths run from MinLength 0 to MaxLength 10000, with MaxDisplayLength 250 and
		/// ComboMaxLength 30. PageSize is 10 and MaxPageIndex is 5.
		/// </summary>
		public const int MaxLength = 10000;
		public const int MaxDisplayLength = 250;
		public const int ComboMaxLength = 30;
		public const int MinLength = 0;
		public const int PageSize = 10;
		public const int MaxPageIndex = 5;
		public const bool DefaultIsRequired = false;
		public const string AppOwner = "IFSAPP";
		#endregion
		#region Control Default Formats
		/// <summary>
		/// A Xamarin.Forms Color cannot be const. This field is static without readonly, so any
		/// assignment changes it for every reader.
		/// </summary>
		public static Color DefaultCircleColor = Color.LightGray;
		public const string DefaultLabelText = "";
		public const string DefaultTextBoxText = "Text Box";
		/// <summary>
		/// Computed from the enum member's name when the type initializes, which is why it is
		/// static readonly rather than const.
		/// </summary>
		public static readonly string DefaultInOut = InOutType.In.ToString();
		public const string DefaultEvaluationType = "Text";
		public const string DefaultButtonText = "Button";
		#endregion
		#region Button
		public const string SamePage = "Same Page";
		public const string RefreshPage = "Refresh Page";
		public const string OpenFile = "Open File";
		public const string AppMain = "App Main";
		public const string ParentMainPage = "Parent Main Page";
		public const string StartupPage = "Startup Page";
		public const string GoBack = "Go Back";
		#endregion
		#region Return Value
		public const string ReturnValues = "Return Values";
		#endregion
		#region Time
		public const string DefaultTime = "00:00";
		#endregion
		#region Pen
		public const string PenWidth = "3";
		#endregion
		#region Hyperlink
		public const string Hyperlink = "Hyperlink";
		#endregion
		#region Size & Colors
		public const double FontSize = 14;
		public const string ScannerType = "Scan Code";
		public const double ButtonSize = 16;
		public const double LabelFontSize = 16;
		public const double LargeFontSize = 16;
		public const double LeftMarginSize = 15;
		public const double LabelHeight = 20;
		#endregion
		#region Text
		/// <summary>
		/// Colors are six-digit hex strings in #RRGGBB form.
		/// </summary>
		public const string DefaultTextColor = "#000000";
		#endregion
		#region Font
		public const string DefaultFontColor = "#000000";
		#endregion
		#region Link Color
		public const string HyperLinkColor = "#3c4ef0";
		#endregion
		#region Background Colors
		public const string DefaultBackgroundColor = "#FFFFFF";
		#endregion
		#region Check Box Satus
		public const bool DefaultCheckStausValue = false;
		#endregion
		#region PlaceHolder
		public const bool DefaultPlaceHolderDisplayValue = true;
		#endregion
		#region Label Display Format
		public const string DefaultLabelDisplayFormat = "Text";
		#endregion
		#region Radio Button List
		public const DisplayFormat DefaultDisplayFormat = DisplayFormat.Text;
		public const int DefaultItemHeight = 0;
		#endregion
		#region Button Type
		public const string DefaultButtonType = "Button";
		#endregion
		#region Message Types
		public const string Error = "Error";
		#endregion
		#region Theme
		public const string DefaultTheme = "DefaultTheme";
		public const string TelberaTheme = "Telbera";
		#endregion
		#region ScannerType
		public const string DefaultScannerType = "Barcode";
		#endregion
		#region Languages
		/// <summary>
		/// Culture names in language-region form.
		/// </summary>
		public const string USEnglish = "en-US";
		public const string Norwegian = "nb-NO";
		public const string Swedish = "sv-SE";
		#endregion
		#region Keys
		public const string AttachmentFolder = "Attachments";
		public const string ButtonOne = "ButtonOne";
		#endregion
		#region Yes No None Options
		public const string Yes = "Yes";
		public const string No = "No";
		public const string None = "None";
		#endregion
		#region AddoType
		/// <summary>
		/// These are shorts, the same type as ActionRequest.DbOption.
		/// </summary>
		public const short IFSDatabase = 0;
		public const short CloudDatabase = 1;
		#endregion
		/// <summary>
		/// Formats day, month and year without zero padding from local DateTime.Today on each read.
		/// Day 5 of month 3 gives 5-3- followed by the year.
		/// </summary>
		public static String GetCurrentDate { get { return String.Format("{0}-{1}-{2}", DateTime.Today.Day, DateTime.Today.Month, DateTime.Today.Year); } }
		#region Table Search
		public const int DefaultFilterBoxHeight = 40;
		#endregion
		/// <summary>
		/// Parsed once at type initialization from a braced Guid string. It is a static field
		/// without readonly.
		/// </summary>
		public static Guid DemoEnvironmentId = Guid.Parse("{279741E6-85F1-4ABE-B931-E1D40869028C}");
    }
}
