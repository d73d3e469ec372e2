/*
 * Adds list paging, parameter binding of display text, input validation and clear-text parsing to
 * the CustomTool layout. Paging builds a footer row of page buttons over a window of pages. Each
 * button re-enters SetListPanel with the chosen page index and also updates the view model's top
 * text with the visible record range. GetParameterText fills a tool's text from action parameters,
 * then previous parameters, then system values. SetBindableValue applies it through the tool tree.
 * ValidateTool returns a localized message for the first failed rule of the tool's type, or null
 * when the value passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.ViewModels;
using Xamarin.Forms;
using AutoCompleteView2 = Telbera.MobileAction.Controls.AutoCompleteView;
using Xamarin.Forms.Xaml;
using Application = Telbera.MobileAction.Code.Application;

namespace Telbera.MobileAction.Controls {
	public partial class CustomTool : StackLayout {

		/// <summary>
		/// Shows the first page of the list panel's pages.
		/// </summary>
		public async void SetFirstListPage() {
			if (CustomListPanel?.ListPages?.Count > 0) {
				await SetListPanel(CustomListPanel.ListPages, 0, (AddoListPanelTool)ToolProperties);
			}
		}

		/// <summary>
		/// Builds the footer of page buttons and sets the top text to the range of the records
		/// shown. It returns null when there are no pages or only one, and the one-page case still
		/// sets the top text.
		/// </summary>
		public Grid SetPageIndexPanel(List<PageGrid> pageGrids, AddoListPanelTool properties, int currentIndex = 0,
			int pageSize = 10) {
			if (pageGrids?.Count > 1 && pageGrids.Count >= currentIndex) {
				var start = 0;
				// Window size is the tool's MaxIndex, or 5 when that is not positive.
				int overStartBy = properties.MaxIndex > 0 ? properties.MaxIndex : 5;
				// The two steps give the number of windows, rounded up. For example, 12 pages with
				// a window of 5 give 12 / 5 = 2, and since 2 * 5 < 12 this becomes 3.
				int stepRatio = overStartBy > 0 ? pageGrids.Count / overStartBy : 0;
				stepRatio = (stepRatio * overStartBy) >= pageGrids.Count ? stepRatio : stepRatio + 1;
				if (stepRatio > 0) {
					for (var i = 0; i < stepRatio; i++) {
						// Finds the window that holds currentIndex. With a window of 5 and
						// currentIndex 7, window 1 matches (5 <= 7 < 10), so start = 5.
						if ((i * overStartBy) <= currentIndex && (i + 1) * overStartBy > currentIndex) {
							start = i * overStartBy;
							break;
						}
					}
				}

				PageGrid pG = pageGrids[currentIndex];
				var gridPages = new Grid();
				gridPages.SetDynamicResource(VisualElement.BackgroundColorProperty, "FooterBackgroundColor");
				gridPages.RowDefinitions.Add(new RowDefinition { Height = new GridLength(38) });
				// The last page shown, exclusive, is capped at the page count. With 12 pages and
				// start 5, rec = 10.
				int rec = start + overStartBy;
				rec = pageGrids.Count > rec ? rec : pageGrids.Count;
				var preStart = start - overStartBy;
				var preStartIndex = 0;
				if (preStart < 0) { preStart = 0; }
				// The back button goes to the last page of the previous window. With start 5 it
				// goes to index 4.
				preStartIndex = start > 0 ? start - 1 : 0;
				// These are 1-based record numbers for the top text. With currentIndex 7 and
				// pageSize 10 they show 71-80, with the end capped at the page's RecordCount.
				int startIndex = (currentIndex * pageSize) + 1;
				int endDisplayIndex = (startIndex + pageSize) - 1;
				endDisplayIndex = endDisplayIndex < pG.RecordCount ? endDisplayIndex : pG.RecordCount;
				ViewModel.AppBase.TopText =
					$"{ViewModel.AppBase.PageItem.AddoPageTitle}\r\n ({startIndex}-{endDisplayIndex} {Properties.Resources.Of} {pG.RecordCount})";
				ViewModel.Page.SetTopText(ViewModel.AppBase.TopText);
				var x = 0;
				// Column 0 holds the back button when earlier windows exist. It holds an empty
				// placeholder when later windows exist, so the page buttons keep the same columns.
				// Otherwise x starts at -1, so the first page button lands in column 0.
				if (start > 0) {
					var btn = new Button {
						Text = "⇦"
					};
					btn.SetDynamicResource(Button.TextColorProperty, "FooterButtonTextColor");
					btn.SetDynamicResource(VisualElement.BackgroundColorProperty, "FooterButtonBackgroundColor");
					btn.Command = new Command(async () => { await SetListPanel(pageGrids, preStartIndex, properties); });

					gridPages.Children.Add(btn, x, 0);
				} else if (overStartBy < pageGrids.Count) {
					gridPages.Children.Add(new StackLayout(), x, 0);
				} else {
					x = -1;
				}

				var y = 0;
				var cmdBtn = new Button();
				for (int index = start; index < rec; index++) {
					// Copies the loop variable so that each button's command keeps its own page
					// index. The for-loop variable is shared across iterations.
					int pagingIndex = index;
					x++;
					gridPages.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
					var btn = new Button();
					btn.SetDynamicResource(Button.TextColorProperty, "FooterButtonTextColor");
					btn.SetDynamicResource(VisualElement.BackgroundColorProperty, "FooterButtonBackgroundColor");
					btn.Text = pageGrids[index].PageName;
					// The current page's button gets no command. On iOS it stays enabled but takes
					// the disabled text color; on other platforms it is disabled.
					if (pageGrids[index].CurrentPageIndex == currentIndex) {
						if (Device.RuntimePlatform == Device.iOS) {
							btn.IsEnabled = true;
							btn.SetDynamicResource(Button.TextColorProperty, "DisabledButtonTextColor");
						} else {
							btn.IsEnabled = false;
						}
					} else {
						btn.Command = new Command(async () => {
							await SetListPanel(pageGrids, pagingIndex, properties);
						});
					}

					gridPages.Children.Add(btn, x, 0);
					y++;
				}

				x++;
				// The next button appears only when pages remain after this window. It jumps to
				// rec, the first page of the next window.
				if (pageGrids.Count > rec) {
					gridPages.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
					var btnNext = new Button {
						Text = "⇨"
					};
					btnNext.SetDynamicResource(Button.TextColorProperty, "FooterButtonTextColor");
					btnNext.SetDynamicResource(VisualElement.BackgroundColorProperty, "FooterButtonBackgroundColor");
					btnNext.Command = new Command(async () => { await SetListPanel(pageGrids, rec, properties); });
					gridPages.Children.Add(btnNext, x, 0);
				}

				return gridPages;
			}

			if (pageGrids.Count == 1) {
				ViewModel.AppBase.TopText = $"{ViewModel.AppBase.PageItem.AddoPageTitle}\r\n (1-{pageGrids[0].Results.Count} {Properties.Resources.Of} {pageGrids[0].Results.Count})";
				ViewModel.Page.SetTopText(ViewModel.AppBase.TopText);
			}

			return null;
		}


		/// <summary>
		/// Turns a percentage width into a fraction, clamped to 1. For example, 40 gives 0.4, 150
		/// gives 1.0, and 0 or a negative value gives 1.0.
		/// </summary>
		private static double GetToolWidth(int width) {
			var colWidth = 100.0;
			if (width > 0) {
				colWidth = width.ToString().ToDouble();
				if (colWidth > 100) { colWidth = 100; }

				if (colWidth <= 0) { colWidth = 100; }
			}

			colWidth /= 100;
			return colWidth;
		}

		/// <summary>
		/// Returns null when there are no columns. Rows get equal star heights and columns get
		/// equal star widths of 1/noOfColumns, so 4 columns get 0.25 each.
		/// </summary>
		public static Grid GetDocBoxGrid(int noOfRows, int noOfColumns) {
			var gridInside = new Grid();
			if (noOfColumns > 0) {
				//Grid
				for (int i = 0; i < noOfRows; i++) gridInside.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.5, GridUnitType.Star) });
				double colWidth = 1.0 / Convert.ToDouble(noOfColumns);
				for (int i = 0; i < noOfColumns; i++) gridInside.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(colWidth, GridUnitType.Star) });
				return gridInside;
			}

			return null;
		}

		/// <summary>
		/// Returns the text after a leading colon. ":Total" gives "Total", while ":" alone, an
		/// empty string or text without the colon gives an empty string.
		/// </summary>
		private static string GetAssignVariable(string displayText) {
			if (!string.IsNullOrEmpty(displayText) && (displayText.Length > 1 && displayText[0] == ':')) {
				return displayText.Substring(1);
			}

			return string.Empty;
		}

		/// <summary>
		/// With null parameters the text is returned unchanged unless it still holds bind
		/// variables. In every path, text that still contains an unresolved bind variable at the
		/// end yields an empty string.
		/// </summary>
		public static string GetParameterText(string bindingText, string displayText, List<ActionParameter> parameters, CustomPageViewModel viewModel, string systemDataBinding = null, bool isDisplayMultipleRecords = false) {
			if (parameters != null) {
				if (QuickAccess.IsBindableString(displayText)) {
					var variables = QuickAccess.GetTextBindVariables(displayText);
					if (variables != null && variables.Count > 0) {
						foreach (var variable in variables) {
							// Field names are trimmed and compared without regard to case. A name
							// with a trailing underscore is tried next, and then the view model's
							// previous parameters.
							var param = parameters.FirstOrDefault(e => string.Equals(e.FieldName.Trim(), variable, StringComparison.OrdinalIgnoreCase));
							if (param != null) {
								displayText = QuickAccess.ReplaceTextBindVariable(displayText, variable, param.FieldValue);
							} else {
								param = parameters.FirstOrDefault(e => string.Equals(e.FieldName.Trim(), variable + "_", StringComparison.OrdinalIgnoreCase));
								if (param != null) {
									displayText = QuickAccess.ReplaceTextBindVariable(displayText, variable, param.FieldValue);
								} else {
									var previousParam = viewModel?.AppBase?.PreviousParameters?.FirstOrDefault(e => string.Equals(e.FieldName.Trim(), variable, StringComparison.OrdinalIgnoreCase));
									if (previousParam != null) {
										displayText = QuickAccess.ReplaceTextBindVariable(displayText, variable, previousParam.FieldValue);
									}

									// When no current parameter matches, a "User Name" or "System
									// Date" system binding replaces the whole text. The date is
									// written as day/month/year without zero padding.
									if (!string.IsNullOrEmpty(systemDataBinding)) {
										switch (systemDataBinding) {
											case "User Name":
												displayText = Application.Instance.UserEnvironment.UserName;
												break;
											case "System Date":
												displayText = $"{DateTime.Today.Day}/{DateTime.Today.Month}/{DateTime.Today.Year}";
												break;
										}
									}
								}
							}
						}
					}
				}

				// A binding name takes priority over variables resolved in the display text,
				// because its value overwrites displayText.
				if (!string.IsNullOrEmpty(bindingText)) {
					ActionParameter actionParam = new ActionParameter();
					List<ActionParameter> actionParams = new List<ActionParameter>();

					if (!isDisplayMultipleRecords) {
						actionParam = parameters.FirstOrDefault(e => string.Equals(e.FieldName.Trim(), bindingText, StringComparison.OrdinalIgnoreCase));
					} else {
						// In multiple-record mode, matching parameters are copied into new
						// ActionParameter objects. Their values are then joined by line breaks.
						actionParams = parameters.Distinct().Where(e => e.FieldName.Trim().Equals(bindingText, StringComparison.OrdinalIgnoreCase))
							.Select(x => new ActionParameter {
								FieldName = x.FieldName,
								FieldValue = x.FieldValue,
								TextBind = x.TextBind,
								InOut = x.InOut,
								PlaceHolderShow = x.PlaceHolderShow,
							}).ToList();
					}

					// ToList never returns null, so multiple-record mode always takes this branch.
					// When nothing matches, the result is an empty string.
					if (isDisplayMultipleRecords && actionParams != null) {
						displayText = String.Join(Environment.NewLine, actionParams.Select(i=> i.FieldValue));
					} else if (actionParam != null) {
						displayText = actionParam.FieldValue;
					} else {
						var tmpParam = viewModel?.AppBase?.PreviousParameters?.FirstOrDefault(e => string.Equals(e.FieldName.Trim(), bindingText, StringComparison.OrdinalIgnoreCase));
						if (tmpParam != null) {
							displayText = tmpParam.FieldValue;
						}

						if (!string.IsNullOrEmpty(systemDataBinding)) {
							switch (systemDataBinding) {
								case "User Name":
									displayText = Application.Instance.UserEnvironment.UserName;
									break;
								case "System Date":
									displayText = $"{DateTime.Today.Day}/{DateTime.Today.Month}/{DateTime.Today.Year}";
									break;
							}
						}
					}
				}
			}

			if (!QuickAccess.IsBindableString(displayText)) {
				return displayText;
			}

			return string.Empty;
		}

		/// <summary>
		/// Rebinds from OriginalText each time, so earlier substitutions do not accumulate. It then
		/// recurses into every tool in each child element's columns.
		/// </summary>
		public void SetBindableValue(List<ActionParameter> parameters) {
			if (CustomToolItem != null) {
				CustomToolItem.ToolValue = GetParameterText(CustomToolItem.BindingName, CustomToolItem.OriginalText, parameters, ViewModel, null, false);
				if (CustomToolItem.HasChildElements) {
					foreach (var item in CustomToolItem.ChildElements)
						foreach (CustomTool ct in item.Columns) {
							ct.SetBindableValue(parameters);
						}
				}
			}
		}

		/// <summary>
		/// The division and multiplication cancel in floating point. The result is the requested
		/// height up to rounding, and a defaultHeight of 1 returns it directly.
		/// </summary>
		private static double GetHeight(double defaultHeight, int requestedHeight) {
			var result = (requestedHeight / defaultHeight) * defaultHeight;
			if (defaultHeight == 1) {
				return requestedHeight;
			}

			return result;
		}

		/// <summary>
		/// Tool types not listed below always pass with a null result.
		/// </summary>
		public async Task<string> ValidateTool() {
			string result = null;

			switch (Type) {
				case ToolType.TextBox:
					var tPar = (AddoTextBoxTool)ToolProperties;
					// A null value counts as length 0. The check uses the item's MinLength, while
					// the message shows the tool properties' MinLength.
					if ((CustomToolItem.ToolValue?.Length ?? 0) < CustomToolItem.MinLength) {
						result = string.Format(Properties.Resources.MinLength, tPar.MinLength,
							!string.IsNullOrEmpty(tPar.PlaceHolderText) ? tPar.PlaceHolderText : Properties.Resources.SomeFields);
					}

					break;
				case ToolType.Signature:
					if (CustomToolItem.IsRequired) {
						var sData = await QuickAccess.GetSignatureData(this);
						if (sData == null) {
							result = string.Format(Properties.Resources.Required, "Signature");
						}
					}

					break;
				case ToolType.SearchBox:
					var tPar2 = (AddoSearchBoxTool)ToolProperties;
					if (CustomToolItem.IsRequired && string.IsNullOrWhiteSpace(CustomToolItem.ToolValue)) {
						result = string.Format(Properties.Resources.Required, !string.IsNullOrEmpty(tPar2.PlaceHolderText) ? tPar2.PlaceHolderText : Properties.Resources.SomeFields);
					}

					break;
				case ToolType.SearchBox2:
					var tPar26 = (AddoSearchBox2Tool)ToolProperties;
					if (CustomToolItem.IsRequired && string.IsNullOrWhiteSpace(CustomToolItem.ToolValue)) {
						result = string.Format(Properties.Resources.Required, !string.IsNullOrEmpty(tPar26.ToolTitle) ? tPar26.ToolTitle : Properties.Resources.SomeFields);
					}

					break;
				case ToolType.ComboBox:
					var tParA = (AddoComboBoxTool)ToolProperties;
					// A SelectedIndex below zero means nothing is selected.
					if (CustomToolItem.IsRequired && CustomToolItem.SelectedIndex < 0) {
						result = string.Format(Properties.Resources.Required, !string.IsNullOrEmpty(tParA.ToolTitle) ? tParA.ToolTitle : Properties.Resources.SomeFields);
					}

					break;
				case ToolType.NumberBox:
					var isMaxMinValid = true;
					var tParN = (AddoNumberBoxTool)ToolProperties;
					if (!string.IsNullOrWhiteSpace(CustomToolItem.ToolValue)) {
						// For NumberBox, the tool's MinLength and MaxLength are used as the value
						// range, and they are checked against DisplayNumber. A range failure
						// suppresses the required check below.
						if (tParN.DisplayNumber < tParN.MinLength || tParN.DisplayNumber > tParN.MaxLength) {
							result = string.Format(Properties.Resources.MinMaxRange, !string.IsNullOrEmpty(tParN.ToolTitle) ? tParN.ToolTitle : Properties.Resources.SomeFields,
								tParN.MinLength, tParN.MaxLength);
							isMaxMinValid = false;
						}
					}

					if (isMaxMinValid && CustomToolItem.IsRequired) {
						if (string.IsNullOrWhiteSpace(CustomToolItem.ToolValue)) {
							result = string.Format(Properties.Resources.Required, !string.IsNullOrEmpty(tParN.ToolTitle) ? tParN.ToolTitle : Properties.Resources.SomeFields);
						} else {
							var numberValue = 0.0;
							// A required value that is present but does not parse as a double gets
							// the same Required message as an empty value.
							var isDouble = double.TryParse(CustomToolItem.ToolValue, out numberValue);
							if (!isDouble) {
								result = string.Format(Properties.Resources.Required, !string.IsNullOrEmpty(tParN.ToolTitle) ? tParN.ToolTitle : Properties.Resources.SomeFields);
							}
						}
					}

					break;
			}

			return result;
		}

		/// <summary>
		/// Looks up the current value as a search query and shows the first result's values joined
		/// by " - ". When there is no result, the raw value is shown. This runs only when a value
		/// exists and cannot be awaited.
		/// </summary>
		public async void SetSearchBoxToolValue(AutoCompleteView2 searchBox, AddoSearchBoxTool properties) {
			var previousValue = CustomToolItem.ToolValue;
			if (!string.IsNullOrWhiteSpace(previousValue)) {
				var exactItem = (await ViewModel.GetSearchResults(previousValue, properties)).FirstOrDefault();
				CustomToolItem.ToolSecondValue = exactItem != null ? string.Join(" - ", exactItem.Values) : previousValue;
			}
		}

		/// <summary>
		/// Parses entries separated by '=', each as tool name '^' action type. For example, "a^X=b"
		/// yields one entry for a, because "b" has no '^'. A non-empty string replaces any existing
		/// list, and an empty string leaves the list unchanged.
		/// </summary>
		public void SetClearText(string clearText) {
			if (!string.IsNullOrEmpty(clearText)) {
				var cleartextTools = clearText.Split('=');
				if (cleartextTools.Length > 0) {
					ClearTextTools = new List<ClearTextTool>();
					foreach (var ct in cleartextTools) {
						var pair = ct.Split('^');
						if (pair.Length > 1) {
							ClearTextTools.Add(new ClearTextTool {
								ToolName = pair[0],
								ActionType = pair[1].ToEnum<ClearTextType>()
							});
						}
					}
				}
			}
		}
	}
}
