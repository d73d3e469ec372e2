/*
 * Builds a layout for picking risk details: the constructor creates a view model from the tool's
 * settings, binds to it, copies its consequence and probability lists into the matching named
 * controls, and restores risk selections already saved on the tool item.
 */
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Models;
using Telbera.MobileAction.ViewModels;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Telbera.MobileAction.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RiskCategorySelectPageNew : StackLayout
    {
        protected RiskCategorySelectViewModel ViewModel { get; set; }

        public RiskCategorySelectPageNew(MasterDetailMainPage page, CustomPageViewModel cusPageVm, CustomTool customTool)
        {
            InitializeComponent();

            // A direct cast, so tool properties of any other type throw here.
            var toolProperties = (Telbera.MobileAction.DataModels.LocalConfigs.AddoRiskElementControlTool)customTool.ToolProperties;

            ViewModel = new RiskCategorySelectViewModel(page, cusPageVm, toolProperties, customTool);

            BindingContext = ViewModel;

            if (ViewModel.Consequences != null)
            {
                foreach (var consequence in ViewModel.Consequences)
                {
                    Consequences.Items.Add(consequence);
                }
            }

            // Runs after the view model is built, so saved selections replace whatever list it
            // set; a missing tool item skips this.
            if(customTool.CustomToolItem?.SelectedRiskControls != null)
            {
                // A fresh list is used, so the saved selections are copied rather than shared.
                ViewModel.RiskCategoryItems = new List<RiskCategoryItem>();
                foreach (var selectedRisk in customTool.CustomToolItem.SelectedRiskControls)
                {
                    ViewModel.RiskCategoryItems.Add(selectedRisk);
                }
            }

            if (ViewModel.Proberbilities != null)
            {
                foreach (var probability in ViewModel.Proberbilities)
                {
                    Proberbilities.Items.Add(probability);
                }
            }
        }
    }
}
