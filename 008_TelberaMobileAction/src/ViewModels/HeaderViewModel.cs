using Telbera.Common.Code;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Views;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace Telbera.MobileAction.ViewModels
{
	public class HeaderViewModel : NotificationObject
	{
		private bool _isBackPossible;
		private string _pageTitle;
		private string _pageTitleFont;
		private string _appTitle;
		private bool _isRefreshVisible;
		private bool _isHelpVisible;
		private double _headerHeight;
		private double _headerTitleHeight;
		private bool _isButtonPanelVisible;
		private bool _isDocBoxIconVisible;
		private bool _isApproveIconVisible;
		private LayoutOptions _pageTitleAlignment;
		private LayoutOptions _parentPageTitleAlignment;
		private bool _isSelectAll;
		private string _selectAllText;
		private bool _isSelectAllVisible;
		private bool _isCountable;
		private double _endIconsWidth;

		public MainViewModel MainViewModel { get; protected set; }
		public MasterDetailMainPage Page { get; protected set; }

		/// <summary>
		/// Determines whether the back button is visible.
		/// </summary>
		public bool IsBackPossible
		{
			get => _isBackPossible;
			set
			{
				if (_isBackPossible != value)
				{
					_isBackPossible = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Title of the page.
		/// </summary>
		public string PageTitle
		{
			get => _pageTitle;
			set
			{
				if (_pageTitle != value)
				{
					_pageTitle = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Font of the title of the page.
		/// </summary>
		public string PageTitleFont
		{
			get => _pageTitleFont;
			set
			{
				if (_pageTitleFont != value)
				{
					// On iOS the font is referenced by its family name, not the "file#family" form
					// used elsewhere, so known files are mapped to their family names. A value not
					// in this list leaves the previous font in place on iOS, yet the change is
					// still raised.
					if (Device.RuntimePlatform == Device.iOS)
					{
						switch (value)
						{
							case "micra-bold-scan3.ttf#micra-bold-scan3": _pageTitleFont = "micra"; break;
							case "Pacifico.ttf#Pacifico": _pageTitleFont = "Pacifico"; break;
							case "glyphicons-halflings-regular.ttf#glyphicons-halflings-regular": _pageTitleFont = "glyphicons"; break;
							case "Merriweather-Regular.ttf#Merriweather-Regular": _pageTitleFont = "Merriweather-Regular"; break;
							case "OpenSans-Bold.ttf#OpenSans-Bold": _pageTitleFont = "OpenSans-Bold"; break;
							case "OpenSans-Regular.ttf#OpenSans-Regular": _pageTitleFont = "OpenSans-Regular"; break;
						}
					}
					else
					{
						_pageTitleFont = value;
					}
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Title of the application.
		/// </summary>
		public string AppTitle
		{
			get => _appTitle;
			set
			{
				if (_appTitle != value)
				{
					_appTitle = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Source of the background image.
		/// </summary>
		public ImageSource BackgroundImageSource => MainViewModel.IsLandscape ? "HeaderBackgroundLandscape".GetImageSource() : "HeaderBackgroundPortrait".GetImageSource();

		/// <summary>
		/// Source of the refresh icon.
		/// </summary>
		public ImageSource RefreshImageSource => "Refresh".GetImageSource();

		/// <summary>
		/// Source of the approve icon.
		/// </summary>
		public ImageSource ApproveImageSource => "Approve".GetImageSource();

		/// <summary>
		/// Source of the add icon.
		/// </summary>
		public ImageSource AddImageSource => "Add".GetImageSource();

		/// <summary>
		/// Source of the back icon.
		/// </summary>
		public ImageSource BackImageSource => "HeaderBack".GetImageSource();

		/// <summary>
		/// Source of the help icon.
		/// </summary>
		public ImageSource HelpImageResource => "Help".GetImageSource();

		/// <summary>
		/// Background color of the checkbox.
		/// </summary>
		public Color CheckBoxBackgroundColor => (Color)Xamarin.Forms.Application.Current.Resources["CheckBoxBackgroundColor"];

		/// <summary>
		/// Source of the menuicon.
		/// </summary>
		public ImageSource MenuImageResource => "Menu".GetImageSource();

		/// <summary>
		/// Determines whether the refresh icon is visible or not.
		/// </summary>
		public bool IsRefreshVisible
		{
			get => _isRefreshVisible;
			set
			{
				if (_isRefreshVisible != value)
				{
					_isRefreshVisible = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Determines whether the help icon is visible or not.
		/// </summary>
		public bool IsHelpVisible
		{
			get => _isHelpVisible;
			set
			{
				if (_isHelpVisible != value)
				{
					_isHelpVisible = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Height of the header.
		/// </summary>
		public double HeaderHeight
		{
			get => _headerHeight;
			set
			{
				// The header never shrinks below the computed title height: a value more than 1
				// below that minimum is replaced by the minimum. For example, with a minimum of
				// 60, setting 58 gives 60 while 59.5 is kept. The change is raised even if nothing
				// changed.
				_headerHeight = GetTitleHeight();
				_headerHeight = (value < _headerHeight - 1) ? _headerHeight : value;

				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Height of the title of the header.
		/// </summary>
		public double HeaderTitleHeight
		{
			get => _headerTitleHeight;
			set
			{
				// Stored 5 below the given value, so setting 60 stores 55.
				_headerTitleHeight = value - 5;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Determines whether the button panel is visible or not.
		/// </summary>
		public bool IsButtonPanelVisible
		{
			get => _isButtonPanelVisible;
			set
			{
				if (_isButtonPanelVisible != value)
				{
					_isButtonPanelVisible = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Determines whether the document box icon is visible or not.
		/// </summary>
		public bool IsDocBoxIconVisible
		{
			get => _isDocBoxIconVisible;
			set
			{
				if (_isDocBoxIconVisible != value)
				{
					// Any write to EndIconsWidth only triggers a recompute; the number passed is
					// ignored. It runs before the flag is updated, so the width reflects the old
					// visibility state until a later write.
					EndIconsWidth = 25;
					_isDocBoxIconVisible = value;
					OnPropertyChanged();
					// The button panel stays visible while either the document box or approve icon
					// is visible.
					IsButtonPanelVisible = value || IsApproveIconVisible;
				}
			}
		}

		/// <summary>
		/// Determines whether the approve icon is visible or not.
		/// </summary>
		public bool IsApproveIconVisible
		{
			get => _isApproveIconVisible;
			set
			{
				if (_isApproveIconVisible != value)
				{
					EndIconsWidth = 25;
					_isApproveIconVisible = value;
					OnPropertyChanged();
					IsButtonPanelVisible = value || IsDocBoxIconVisible;
				}
			}
		}

		/// <summary>
		/// Title's position of the header.
		/// </summary>
		public LayoutOptions PageTitleAlignment
		{
			get => _pageTitleAlignment;
			set
			{
				_pageTitleAlignment = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Title'section position of the header.
		/// </summary>
		public LayoutOptions ParentPageTitleAlignment
		{
			get => _parentPageTitleAlignment;
			set
			{
				_parentPageTitleAlignment = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Determines whether all items are selected or not.
		/// </summary>
		public bool IsSelectAll
		{
			get => _isSelectAll;
			set
			{
				_isSelectAll = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Select all caption.
		/// </summary>
		public string SelectAllText
		{
			get => _selectAllText;
			set
			{
				if (_selectAllText != value)
				{
					_selectAllText = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Determines whether the select all panel is visible or not.
		/// </summary>
		public bool IsSelectAllVisible
		{
			get => _isSelectAllVisible;
			set
			{
				if (_isSelectAllVisible != value)
				{
					// The value 120 is ignored by EndIconsWidth, which derives its own width.
					// Because this runs before the flag changes, the width here still sees the old
					// select-all state.
					EndIconsWidth = 120;
					_isSelectAllVisible = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Determines whether the count is covered or not.
		/// </summary>
		public bool IsCountable
		{
			get => _isCountable;
			set
			{
				if (_isCountable != value)
				{
					_isCountable = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// End icons width.
		/// </summary>
		public double EndIconsWidth 
		{
			get => _endIconsWidth;
			set
			{
				// The incoming value only serves as a trigger: the width comes from the icon
				// flags, 25 when approve or document box is visible, else 110 for select all, else
				// 0. The change is raised only when the derived width differs from the stored one.
				double width;
				if (IsApproveIconVisible || IsDocBoxIconVisible)
					width = 25;
				else if (IsSelectAllVisible)
					width = 110;
				else
					width = 0;
				if (_endIconsWidth != width)
				{
					_endIconsWidth = width;
					
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Back command.
		/// </summary>
		public ICommand BackCommand { get; set; }
		/// <summary>
		/// Refresh command.
		/// </summary>
		public ICommand RefreshCommand { get; set; }
		/// <summary>
		/// Help command.
		/// </summary>
		public ICommand HelpCommand { get; set; }
		/// <summary>
		/// Menu (toogle) command.
		/// </summary>
		public ICommand MenuCommand { get; set; }
		/// <summary>
		/// DocBox command.
		/// </summary>
		public ICommand DocBoxCommand { get; set; }
		/// <summary>
		/// Approval command.
		/// </summary>
		public ICommand ApprovalCommand { get; set; }
		/// <summary>
		/// Check list command.
		/// </summary>
		public ICommand CheckListCommand { get; set; }
		/// <summary>
		/// Check/uncheck all command.
		/// </summary>
		public ICommand SelectAllCommand { get; set; }


		/// <summary>
		/// When false, a change of IsSelectAll is not pushed to the page view model; SetSelectAll
		/// uses it to update the header without a round trip.
		/// </summary>
		private bool _setSelectAll = true;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="mainViewModel"></param>
		public HeaderViewModel(MainViewModel mainViewModel)
		{
			// Page must be assigned before GetTitleHeight runs at the end, since that method reads
			// Page.Width and Page.Height.
			PageTitleAlignment = LayoutOptions.Start;
			this.MainViewModel = mainViewModel;
			Page = MainViewModel.Page;
			BackCommand = new Command(() => Page.SendBackButtonPressed());
			RefreshCommand = new Command(() => MainViewModel.Page.RefreshableViewModel.RefreshItems());
			HelpCommand = new Command(() => MainViewModel.Page.BaseViewModel.ShowHelp());
			MenuCommand = new Command(() => MainViewModel.Page.IsPresented = !MainViewModel.Page.IsPresented);
			DocBoxCommand = new Command(DocBoxIconActionCommand);
			ApprovalCommand = new Command(ApprovalIconActionCommand);
			CheckListCommand = new Command(CheckListIconActionCommand);
			// Every change of IsSelectAll, from the binding or from code, is forwarded to the
			// current page unless _setSelectAll is cleared.
			PropertyChanged += (sender, args) => 
			{
				if (args.PropertyName == nameof(IsSelectAll) && _setSelectAll)
					MainViewModel.Page.CustomPageViewModel?.SetSelectAll(IsSelectAll, true);
			};
			// Writes the field directly so the minimum-height rule in HeaderHeight is bypassed and
			// no change is raised during construction.
			_headerHeight = GetTitleHeight();
		}

		/// <summary>
		/// Command for Document Box's icon.
		/// </summary>
		private async void DocBoxIconActionCommand()
		{
			var docBox = MainViewModel.Page.CustomPageViewModel?.DocBoxTool;
			// Does nothing when there is no page view model or it has no document box tool.
			if (docBox != null)
				await docBox.ViewModel.ButtonCommand(docBox.ToolId, docBox.NextPage.NextPageName, docBox.IsListItem,
					docBox.ListIndex, MainViewModel.Page.CustomPageViewModel?.DocBoxColumnParameters, true);
		}

		/// <summary>
		/// Command for Approval's icon.
		/// </summary>
		private async void ApprovalIconActionCommand()
		{
			var approvalTool = MainViewModel.Page.CustomPageViewModel?.ApprovalTool;
			if (approvalTool != null)
				await approvalTool.ViewModel.ButtonCommand(approvalTool.ToolId, approvalTool.NextPage.NextPageName, approvalTool.IsListItem,
					approvalTool.ListIndex, MainViewModel.Page.CustomPageViewModel?.ApprovalColumnParameters, true);
		}

		/// <summary>
		/// Command for Track Check List icon.
		/// </summary>
		private async void CheckListIconActionCommand()
		{
			var checkListTool = MainViewModel.Page.CustomPageViewModel?.CheckListTool;
			if (checkListTool != null)
				await checkListTool.ViewModel.ButtonCommand(checkListTool.ToolId, checkListTool.NextPage.NextPageName, checkListTool.IsListItem,
					checkListTool.ListIndex, MainViewModel.Page.CustomPageViewModel?.CheckListColumnParameters, true);
		}

		/// <summary>
		/// Computes Header Height used for header motion.
		/// </summary>
		private double GetTitleHeight()
		{
			var titleStandardHeight = 60d;
			// Only large layouts, wider than 700 and taller than 1000, grow the header: one unit
			// per 10 of extra width, floored at the XxxLarge font size. For example, a width of
			// 900 gives 60 + 20 = 80. HeaderTitleHeight is set only on the standard path.
			if (Page.Width > 700 && Page.Height > 1000)
			{
				titleStandardHeight += (Page.Width - 700) / 10;
				return titleStandardHeight < Functions.XxxLargeOrXxxxLargeFontSize ? Functions.XxxLargeOrXxxxLargeFontSize : titleStandardHeight;
			}
			HeaderTitleHeight = titleStandardHeight;
			return titleStandardHeight;
		}

		/// <summary>
		/// Sets background images et al.
		/// </summary>
		public void RefreshBackground()
		{
			// Clearing IsSelectAll here also clears the page selection through the PropertyChanged
			// handler, because _setSelectAll is normally true.
			IsSelectAll = false;
			OnPropertyChanged("BackgroundImageSource");
			OnPropertyChanged("HelpImageResource");
			OnPropertyChanged("BackImageSource");
			OnPropertyChanged("RefreshImageSource");
			OnPropertyChanged("AddImageSource");
			OnPropertyChanged("ApproveImageSource");
			OnPropertyChanged("MenuImageResource");
			OnPropertyChanged("IsSelectAll");
			OnPropertyChanged("SelectAllText");
			OnPropertyChanged("IsSelectAllVisible");
			OnPropertyChanged("EndIconsWidth");
			OnPropertyChanged("IsApproveIconVisible");
			OnPropertyChanged("CheckBoxBackgroundColor");
		}

		/// <summary>
		/// Sets the action of the approval button.
		/// </summary>
		public void ActionCommand(CustomPageViewModel customPageViewModel, string toolName)
		{
			// Replaces the approval command without raising a change notification, so a button
			// already bound to ApprovalCommand may keep the previous command.
			ApprovalCommand = new Command(async () => await customPageViewModel.ButtonCommand(toolName, string.Empty, false, 0, null, false));
		}

		/// <summary>
		/// Update Header Toolbar buttons display.
		/// </summary>
		public void RefreshToolbar(CustomPageViewModel customPageViewModel = null)
		{
			IsRefreshVisible = NavigationManager.Instance.IsRootLevel;
			// Back is also offered at the root level when the page has a parent id.
			IsBackPossible = !NavigationManager.Instance.IsRootLevel || (MainViewModel.Page.ParentId != null);
			IsHelpVisible = MainViewModel.Page.BaseViewModel?.IsHelpVisible == true;
			// Falls back to the page's current custom view model. With none, every icon is hidden,
			// the select-all text is empty and counting is off.
			customPageViewModel = customPageViewModel ?? MainViewModel.Page.CustomPageViewModel;
			IsDocBoxIconVisible = customPageViewModel?.IsDocBoxIconVisible == true;
			IsApproveIconVisible = customPageViewModel?.IsApproveIconVisible == true;
			IsSelectAllVisible = customPageViewModel?.IsSelectAllVisible == true;
			SelectAllText = customPageViewModel != null ? customPageViewModel.SelectAllText : string.Empty;
			IsCountable = customPageViewModel != null ? customPageViewModel.IsCountable : false;
			// Written last so the width is recomputed after all visibility flags have their new
			// values; the value 25 itself is not used.
			EndIconsWidth = 25;
		}

		/// <summary>
		/// Sets the select all state, optionally propagating it to the page.
		/// </summary>
		public void SetSelectAll(bool isSelected, bool setValue = false)
		{
			// The flag is restored to true right after the assignment, so only this single change
			// is kept from the page when setValue is false.
			_setSelectAll = setValue;
			IsSelectAll = isSelected;
			_setSelectAll = true;
		}
	}
}
