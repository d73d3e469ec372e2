/*
 * A Xamarin.Forms StackLayout that holds the state of one tool on a custom page, including view
 * models, layout settings, signatures and attachment tools. The tool item and command are stored
 * in bindable properties so bindings and code share one value. A static helper turns a Color into
 * an ARGB hex string.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Newtonsoft.Json;
using Xamarin.Forms;
using Telbera.MobileAction.Controls.CustomControls;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.DataModels;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.ViewModels;
using Xamarin.Forms.Xaml;

namespace Telbera.MobileAction.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomTool : StackLayout
    {
        #region "Properties"
        protected bool IsTestMode => false;
        public MainViewModel MainViewModel { get; protected set; }
        public CustomPageViewModel ViewModel { get; set; }
        public AddoPageItem CurrentPageItem { get; set; }
        public List<AddoAttachmentListButtonTool> AttachmentTool;
        public ICommand ButtonCommand { get; set; }
        public ToolType Type { get; set; }
        public IAddoTool ToolProperties { get; set; }
        /// <summary>
        /// Reads and writes go through ToolProperty via GetValue and SetValue, so a value set by a
        /// binding is the same one this accessor returns.
        /// </summary>
        public ToolItem CustomToolItem
        {
            get => (ToolItem)GetValue(ToolProperty);
            set => SetValue(ToolProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public List<ActionParameter> ColumnParameters { get; set; }
        public List<ClearTextTool> ClearTextTools { get; set; }
        public bool IsDoubleColumns { get; set; }
        public double GridLength { get; set; } = 1;
        public int GridLegnthPecentage { get; set; } = 100;
        public ListPanel CustomListPanel { get; set; }
        /// <summary>
        /// Starts as an empty dictionary, so entries can be added without a null check.
        /// </summary>
        public Dictionary<int, byte[]> Signatures { get; set; } = new Dictionary<int, byte[]>();
        public CustomPageViewModel ParentViewModel { get; set; }
        public bool HasAParent => ParentViewModel != null;
        /// <summary>
        /// This is true only when CurrentPageItem has been assigned.
        /// </summary>
        public bool IsAnInnerChild => CurrentPageItem != null;
        public bool SkipTool { get; set; }
        public View SignatureTool { get; set; }
        #endregion

        #region "Methods"
        #region "Constructor"
        public CustomTool()
        {
            InitializeComponent();
            // Writes null through the bindable property after the XAML loads, so the tool starts
            // with no item.
            CustomToolItem = null;
        }
        #endregion

        /// <summary>
        /// Each channel from 0 to 1 is scaled by 255 and truncated, then written alpha first, as
        /// #AARRGGBB. For example, R=1, G=0.5, B=0, A=1 gives 255, 127, 0 and 255, which becomes
        /// "#FFFF7F00".
        /// </summary>
        public static string GetHexString(Color color)
        {
            var red = (int)(color.R * 255);
            var green = (int)(color.G * 255);
            var blue = (int)(color.B * 255);
            var alpha = (int)(color.A * 255);
            var hex = $"#{alpha:X2}{red:X2}{green:X2}{blue:X2}";

            return hex;
        }
        #endregion
    }
}
