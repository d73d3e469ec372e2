/*
 * Keeps a generic item list loaded and the app theme up to date for pages under a
 * MasterDetailMainPage. Construction stores the parameters and starts an unawaited load, in which
 * Functions.DoLoading runs the virtual GetItems and drives IsLoading. IsLoading reads and writes
 * the loading flag on Page.MainViewModel, which other view models share. RefreshItems reloads the
 * items and re-downloads the theme, and each of these runs on its own. Subclasses supply data by
 * overriding GetItems.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Xml.Linq;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Controls;
using Telbera.Common.Extensions;
using Telbera.Common.Code;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.Views;
using Xamarin.Forms;

namespace Telbera.MobileAction.ViewModels
{
	public abstract class RefreshableViewModel<T> : BaseViewModel, IRefreshableViewModel
	{
		#region Public Fields

		private List<T> _items;
		public object[] Parameters { get; set; }
		public List<T> Items
		{
			get => _items;
			set
			{
				if (_items != value)
				{
					_items = value;
					OnPropertyChanged("Items");
				}
			}
		}

		/// <summary>
		/// Both reads and writes go to the shared Page.MainViewModel flag. While IsPageLoading is
		/// set, a false value is dropped, so this model can turn the indicator on but cannot clear
		/// it. Otherwise true and false are both passed through.
		/// </summary>
		public virtual bool IsLoading
		{
			get => Page.MainViewModel.IsLoading;
			set
			{
				if (Page.MainViewModel.IsPageLoading)
				{
					if (value)
					{
						Page.MainViewModel.IsLoading = value;
					}
				}
				else
				{
					Page.MainViewModel.IsLoading = value;
				}
			}
		}

		public ICommand RefreshListCommand { get; set; }
		#endregion Public Fields
		/// <summary>
		/// DataBind runs from the base constructor and calls the virtual GetItems. An override
		/// therefore starts before the derived constructor body has run, and can rely only on
		/// Parameters and base state.
		/// </summary>
		protected RefreshableViewModel(MasterDetailMainPage page, params object[] parameters) : base(page)
		{
			Parameters = parameters;
			RefreshListCommand = new Command(RefreshItems);

			DataBind();
		}

		private async void DataBind()
		{
			// Items is assigned only after GetItems finishes. The IsLoading callback lets
			// DoLoading switch the indicator around the call.
			Items = await Functions.DoLoading(GetItems, (i) => IsLoading = i);
		}

		/// <summary>
		/// DataBind and RefreshTheme are both async void and are not awaited. RebindItems therefore
		/// raises Items before the new list arrives, and the list raises its own change again when
		/// it is assigned.
		/// </summary>
		public virtual void RefreshItems()
		{
			DataBind();
			RefreshTheme();
			RebindItems();
		}

		/// <summary>
		/// Downloads the environment theme via the cloud client and applies it to the
		/// application resources to allow dynamic theme switching.
		/// </summary>
		/// <returns></returns>
		public async void RefreshTheme()
		{
			var systemId = SettingsService.Instance
														.LoadSettings("SystemId")["SystemId"];

			var themes = LocalLogic.GetTheme(systemId);
			// With no stored theme, version 0 and an empty name are sent, so the server compares
			// against nothing.
			var themeVersionNumber = themes?.ThemeVersionNumber ?? 0;
			var themeName = themes?.ThemeName ?? string.Empty;

			var clientResult = await CloudClient.Instance
														.GetEnvironmentTheme(new AppInfo { SystemId = systemId, ThemeVersionNumber = themeVersionNumber, ThemeName = themeName });

			// When NeedUpdate is set, the downloaded XML is stored locally. Otherwise the local
			// XML is kept and copied into clientResult, so the settings saved later hold the local
			// theme rather than the server reply.
			if (clientResult?.IsSuccess == true)
			{
				Code.Application.Instance.CustomXMLDefinition = clientResult.ThemeXMLDefinition;
				if (clientResult.NeedUpdate)
				{
					Code.Application.Instance.CustomXMLDefinition = clientResult.ThemeXMLDefinition;
					LocalLogic.UpdateTheme(clientResult.SystemId, clientResult.ThemeXMLDefinition, clientResult.ThemeName, clientResult.ThemeVersionNumber);
				}
				else
				{
					Code.Application.Instance.CustomXMLDefinition = themes?.ThemeXMLDefinition ?? string.Empty;
					clientResult.ThemeXMLDefinition = themes?.ThemeXMLDefinition ?? string.Empty;
					clientResult.ThemeName = themes?.ThemeName ?? string.Empty;
				}

				if (Xamarin.Forms.Application.Current != null)
				{
					//Theme set up
					string root = string.Empty;
					if (!string.IsNullOrEmpty(Code.Application.Instance.CustomXMLDefinition))
					{
						// The root element's local name picks the theme. For example, a root of
						// <DarkBlue> sets SelectedTheme to "DarkBlue". An empty definition falls
						// back to "DefaultTheme" instead.
						root = XDocument.Parse(Code.Application.Instance.CustomXMLDefinition).Root.Name.LocalName.ToString();
						if (root.Equals("DefaultTheme"))
						{
							Code.Application.Instance.Configuration.SelectedTheme = "DefaultTheme";
						}
						else
						{
							Code.Application.Instance.Configuration.SelectedTheme = root;
						}
					}
					else
					{
						Code.Application.Instance.Configuration.SelectedTheme = "DefaultTheme";
						Code.Application.Instance.CustomXMLDefinition = string.Empty;
					}

					// The control styles below are added without keys, so each one applies
					// implicitly to every control of its exact target type, using colors from
					// CurrentReources.
					var mergedXML = AdjustThemes.AdjustTheme(Code.Application.Instance.CustomXMLDefinition, Code.Application.Instance.Configuration.SelectedTheme);

					mergedXML.Add(new Style(typeof(Label))
					{
						Setters = {
						  new Setter {
							  Property = Label.TextColorProperty,
							  Value =  Code.Application.Instance.CurrentReources.LabelTextColor
						  }
					  }

					});
					mergedXML.Add(new Style(typeof(Picker))
					{
						Setters = {
						  new Setter {
							  Property = Picker.BackgroundColorProperty,
							  Value =  Code.Application.Instance.CurrentReources.TextBoxBackgroundColor
						  },
						   new Setter {
							  Property = Picker.TextColorProperty,
							  Value =  Code.Application.Instance.CurrentReources.TextBoxTextColor
						  }
					  }
					});
					mergedXML.Add(new Style(typeof(DatePicker))
					{
						Setters = {
						  new Setter {
							  Property = DatePicker.BackgroundColorProperty,
							  Value =  Code.Application.Instance.CurrentReources.TextBoxBackgroundColor
						  },
						   new Setter {
							  Property = DatePicker.TextColorProperty,
							  Value =  Code.Application.Instance.CurrentReources.TextBoxTextColor
						  }
					  }
					});
					mergedXML.Add(new Style(typeof(TimePicker))
					{
						Setters = {
						  new Setter {
							  Property = TimePicker.BackgroundColorProperty,
							  Value =  Code.Application.Instance.CurrentReources.TextBoxBackgroundColor
						  },
						   new Setter {
							  Property = TimePicker.TextColorProperty,
							  Value =  Code.Application.Instance.CurrentReources.TextBoxTextColor
						  }
					  }
					});
					mergedXML.Add(new Style(typeof(Entry))
					{
						Setters = {
						  new Setter {
							  Property = Entry.BackgroundColorProperty,
							  Value =  Code.Application.Instance.CurrentReources.TextBoxBackgroundColor
						  },
						   new Setter {
							  Property = Entry.TextColorProperty,
							  Value =  Code.Application.Instance.CurrentReources.TextBoxTextColor
						  },
						   new Setter {
							  Property = Entry.PlaceholderColorProperty,
							  Value =  Code.Application.Instance.CurrentReources.PlaceholderTextColor
						  }
					  }
					});
					mergedXML.Add(new Style(typeof(ExtendedSearchBar))
					{
						Setters = {
						  new Setter {
							  Property = SearchBar.BackgroundColorProperty,
							  Value =  Code.Application.Instance.CurrentReources.TextBoxBackgroundColor
						  },
						   new Setter {
							  Property = SearchBar.TextColorProperty,
							  Value =  Code.Application.Instance.CurrentReources.TextBoxTextColor
						  },
						   new Setter {
							  Property = SearchBar.PlaceholderColorProperty,
							  Value =  Code.Application.Instance.CurrentReources.PlaceholderTextColor
						  }
					  }
					});
					mergedXML.Add(new Style(typeof(ExtendedEditor))
					{
						Setters = {
						  new Setter {
							  Property = Editor.BackgroundColorProperty,
							  Value =  Code.Application.Instance.CurrentReources.TextBoxBackgroundColor
						  },
						   new Setter {
							  Property = Editor.TextColorProperty,
							  Value =  Code.Application.Instance.CurrentReources.TextBoxTextColor
						  }
					  }
					});
					mergedXML.Add(new Style(typeof(ThemeActivityIndicator))
					{
						Setters = {
						  new Setter {
							  Property = ActivityIndicator.ColorProperty,
							  Value =  Code.Application.Instance.CurrentReources.TextBoxBackgroundColor
						  }
					  }
					});

					// This replaces the whole application resource dictionary. Any resource not in
					// mergedXML is no longer available afterwards.
					Xamarin.Forms.Application.Current.Resources = mergedXML;
					Code.Application.Instance.LoadLoginImage();
				}

				// The settings are saved whenever the call succeeds, even when Application.Current
				// is null and no styles were applied.
				var settingsToSave = new Dictionary<string, string>
				{
					{ "ThemeXmlDefinition", clientResult.ThemeXMLDefinition },
					{ "ThemeName", clientResult.ThemeName }
				};
				SettingsService.Instance.SaveSettings(settingsToSave);
			}
			else if (clientResult?.IsServiceModeOn == true)
			{
				// A failed download shows a dialog only when service mode is on. Any other failure
				// leaves the current theme as it is, with no message.
				await CommonOperations.ShowDialog(Page, Properties.Resources.ThemeDownloadFail, Properties.Resources.Error, clientResult?.Message, MessageType.Error);
			}
		}

		/// <summary>
		/// By default this returns an empty list built on the thread pool. Overrides return the
		/// real data.
		/// </summary>
		public virtual async Task<List<T>> GetItems()
		{
			return await Task.Run(() =>
			{
				return new List<T>();
			});
		}

		public virtual void RebindItems()
		{
			OnPropertyChanged("Items");
		}
	}
}
