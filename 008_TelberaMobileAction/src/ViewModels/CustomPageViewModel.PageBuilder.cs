/*
 * Builds the layout of a custom page from its rows and handles what follows an action, depending
 * on the panel that ran it. CreatePage awaits SetNextPage before walking Rows. It then splits the
 * rows into groups at list separators, and each group becomes a two-column grid with an optional
 * image row on the left and the group's other rows side by side on the right. AddRowItem switches
 * on the execution panel type to open the next page control, refresh, reload or close the popup,
 * and reports false only when a custom page could not be opened.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud.Common;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.Ams;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.CommentManagement;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ContractManagement;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.RegisterManagement;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Extensions;
using Telbera.Common.Helpers;
using Telbera.Common.Services;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.Helpers;
using Telbera.MobileAction.Services;
using Telbera.MobileAction.Services.Logging;
using Telbera.MobileAction.Services.Navigation;
using Telbera.MobileAction.Services.Notifications;
using Telbera.MobileAction.Services.Serializer;
using Telbera.MobileAction.Services.Web;
using Telbera.MobileAction.Common;
using Telbera.MobileAction.Views;
using Telbera.MobileAction.Views.WelralinControls;
using Telbera.Services.Location;
using Telbera.Services.Location.Abstractions;
using Acr.UserDialogs;
using Markdig;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SignaturePad.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Telbera.MobileAction.ViewModels
{
    public partial class CustomPageViewModel : RefreshableViewModel<object>
	{
		/// <summary>
		/// Returns a vertical layout of grids and separator rows. For rows M, A, S, B, where M is
		/// multi-option and S a separator, the result is grid(M | A), then S, then grid(blank
		/// RowItem | B).
		/// </summary>
		private async Task<StackLayout> CreatePage(Code.PageGrid pageGrid)
		{
			var pageLayout = new StackLayout
			{
				Orientation = StackOrientation.Vertical
			};

			// Awaited before the loop, so Rows is read only after SetNextPage has finished with
			// this grid.
			await SetNextPage(pageGrid, isListest: true);

			var stackLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal
			};

			// Left cell of the current group; a blank RowItem stays in place when a group has no
			// multi-option row.
			var imageControl = new RowItem();
			foreach (var item in Rows)
			{
				// Null rows and rows without columns are skipped entirely, whatever their flags.
				if (item == null || item.Columns == null || item.Columns.Count <= 0)
					continue;

				// A multi-option row is not added to the stack but becomes the group's left cell;
				// a later one in the same group replaces an earlier one.
				if (item.IsMultiOption)
				{
					imageControl = item;
					continue;
				}

				// A separator closes the current group even if it is empty, emits the separator
				// row after the grid, and starts a fresh stack and image cell. Hidden-tool rows
				// that are not separators are dropped.
				if (item.IsListSeperator)
				{
					var grid = new Grid();
					// One star row and columns of 0.1 and 0.9 stars give the image cell a tenth of
					// the width and the stack nine tenths.
					grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(.1, GridUnitType.Star) });
					grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.1, GridUnitType.Star) });
					grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.9, GridUnitType.Star) });
					Grid.SetRow(imageControl, 0);
					Grid.SetColumn(imageControl, 0);
					grid.Children.Add(imageControl);
					Grid.SetRow(stackLayout, 0);
					Grid.SetColumn(stackLayout, 1);
					grid.Children.Add(stackLayout);
					pageLayout.Children.Add(grid);
					pageLayout.Children.Add(item);
					stackLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
					imageControl = new RowItem();
				}
				else if(!item.IsHiddenTool)
					stackLayout.Children.Add(item);
			}

			// Rows after the last separator form a trailing group laid out the same way.
			if (stackLayout.Children.Count > 0)
			{
				// Unlike at a separator, a trailing group is emitted only if the stack has rows,
				// so a lone trailing multi-option row is dropped.
				var grid = new Grid();
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(.1, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.1, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.9, GridUnitType.Star) });
				Grid.SetRow(imageControl, 0);
				Grid.SetColumn(imageControl, 0);
				grid.Children.Add(imageControl);
				Grid.SetRow(stackLayout, 0);
				Grid.SetColumn(stackLayout, 1);
				grid.Children.Add(stackLayout);
				pageLayout.Children.Add(grid);
			}
			return pageLayout;
		}

		/// <summary>
		/// Returns false only when a page control could not be opened and its target is a custom
		/// page, and true in every other case, including unmatched panel types.
		/// </summary>
		private async Task<bool> AddRowItem(string executionPanel, NextPage nextPage, bool refreshAccessPage, ActionRequest actionResult, List<ActionReturnResult> actionResults, bool listItem, int resultNumber = 0, params object[] pageParameters)
		{
			switch (executionPanel)
			{
				case ExecutionPanelType.PageControl:
					if (actionResult != null && actionResult.Success && !actionResult.NextPageControl.IsNullOrEmpty())
					{
						// Only the first NextPageControl entry is parsed; if parsing fails,
						// nothing is opened and the method returns true.
						if (TransferPageControlly.TryParse(actionResult.NextPageControl.FirstOrDefault(), out var transferPageControl))
						{
							//Security, Page opened when tab loaded so here call openpage backed true.
							if (!await OpenPage(transferPageControl.GetPageType(), true, false))
							{
								var dialogService = DependencyService.Resolve<IDialogService>();
								//Not authorized to access page: {0}
								await dialogService.DisplayAlert(Resource.NotAuthorized, string.Format(Resource.GetPageAuthorizationToAccessPage, transferPageControl.PageTitle), Resource.OK);
								// For a custom page the Navigation busy flag is cleared before
								// returning false; other page types fall through and return true.
								if (transferPageControl.IsCustomPage)
								{
									Navigation.IsBusy = false;
									return false;
								}
							}
						}
					}
					break;
				// Same authorization check as PageControl, but a refused page only shows the alert
				// and never makes the method return false.
				case ExecutionPanelType.PageControlPopup:
					if (actionResult != null && actionResult.Success && !actionResult.NextPageControl.IsNullOrEmpty())
					{
						if (TransferPageControlly.TryParse(actionResult.NextPageControl.FirstOrDefault(), out var transferPageControl))
						{
							//Security, Page opened when tab loaded so here call openpage backed true.
							if (!await OpenPage(transferPageControl.GetPageType(), true, false))
							{
								var dialogService = DependencyService.Resolve<IDialogService>();
								//Not authorized to access page: {0}
								await dialogService.DisplayAlert(Resource.NotAuthorized, string.Format(Resource.GetPageAuthorizationToAccessPage, transferPageControl.PageTitle), Resource.OK);
							}
						}
					}
					break;
				case ExecutionPanelType.PageFavorite:
					if (actionResult != null && actionResult.Success)
					{
						// Refreshes only when the favorite action succeeded; a failed or null
						// result changes nothing.
						Refresh();
					}
					break;
				case ExecutionPanelType.Popup:
					// LoadTitle runs before Reload is awaited.
					LoadTitle();
					await Reload();
					break;
				case ExecutionPanelType.ClosePopup:
					//Action popup so popup will close if action doesn't execute close popup.
					if (!this.IsTelberaPopup())
						ClosePopup();
					break;
			}
			return true;
		}
	}
}
