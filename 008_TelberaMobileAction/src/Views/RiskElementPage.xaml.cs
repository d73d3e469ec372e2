/*
 * Shows one tool row: the constructor creates and binds the risk-element view model, and SetRows,
 * awaited later, fetches the tool, builds its row views through a temporary CustomPageViewModel
 * and adds them to ControlsList.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Telbera.MobileAction.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RiskElementPage : StackLayout
    {
        protected RiskElementViewModel ViewModel { get; set; }

        public RiskElementPage(MasterDetailMainPage page, CustomTool customTool, CustomPageViewModel mainViewModel)
        {
            InitializeComponent();
            // SetRows depends on this view model for GetTool, so it must exist before SetRows is
            // called.
            ViewModel = new RiskElementViewModel(page, customTool, mainViewModel);
            BindingContext = ViewModel;
        }

        public async Task<RowItem> SetRows(MasterDetailMainPage page)
        {
            var rowData = await ViewModel.GetTool();
            var rows = new List<WelralinRowTool> {rowData};
            // Wraps the single fetched tool in a minimal tool-type page so the shared page view
            // model can build its row controls at a fixed font size of 14.
            var viewModel = new CustomPageViewModel(page, new AppBaseViewModel
            {
                AppItem = new WelralinAppItem(),
                Page = page,
                PageItem = new WelralinPageItem
                {
                    AddoPageType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.PageType.Tool,
                    Rows = rows,
                    FontSizeOption = true,
                    FontSize = 14,
                },
                Results = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionReturnResult>(),
                Parameters = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>()
            });

            await viewModel.SetRows();

            if (viewModel.Rows != null && viewModel.Rows.Count > 0)
            {
                // Only the first built row is stored; if none were built, Row keeps its earlier
                // value and that value is returned.
                ViewModel.Row = viewModel.Rows[0];

                foreach (var viewRow in viewModel.Rows)
                {
                    ControlsList.Children.Add(viewRow);
                }
            }

            return ViewModel.Row;
        }
    }
}
