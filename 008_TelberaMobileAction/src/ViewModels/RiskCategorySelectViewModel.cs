/*
 * Builds one risk entry from a description and a chosen consequence and probability, whose lists
 * come from the tool properties. Each of the three setters recomputes CanAdd, which is true only
 * when all three values are non-empty. Done maps the chosen indices to a color with
 * QuickAccess.GetColorOf and appends a RiskCategoryItem to RiskCategoryItems. It then hands the
 * list back through cusPageVm.SetRiskCategoryItem and navigates back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.Models;
using Telbera.MobileAction.Views;
using Xamarin.Forms;

namespace Telbera.MobileAction.ViewModels
{
    public class RiskCategorySelectViewModel : BaseViewModel
    {

		public ICommand DoneCommand { get; protected set; }
		public ICommand BackCommand { get; protected set; }
		public List<string> Consequences { get; set; }
		public List<string> Proberbilities { get; set; }
		public List<RiskCategoryItem> RiskCategoryItems { get; set; }
		public CustomTool CustomToolItem { get; set; }

		public override string Help => Properties.Resources.HelpSettings;
		public bool IsLandscape => Functions.IsLandscape(Page);

		public bool IsPortrait => Functions.IsPortrait(Page);

		private bool _isLoading;
		public bool IsLoading
		{
			get => _isLoading;
			set
			{
				if (_isLoading != value)
				{
					_isLoading = value;
					OnPropertyChanged("IsLoading");
					OnPropertyChanged("ContentOpacity");

				}
			}
		}

		/// <summary>
		/// Content drops to 0.2 opacity while loading. The IsLoading setter raises this property as
		/// well, because it is computed.
		/// </summary>
		public double ContentOpacity
		{
			get
			{
				if (IsLoading)
					return 0.2;
				return 1;
			}
		}

		private string _riskDescription;
		public string RiskDescription
		{
			get => _riskDescription;
			set
			{
				if (_riskDescription != value)
				{
					_riskDescription = value;
					OnPropertyChanged("RiskDescription");
					SetCanAdd();
				}
			}
		}

		private string _riskPlaceholder;
		public string RiskPlaceholder
		{
			get => _riskPlaceholder;
			set
			{
				if (_riskPlaceholder != value)
				{
					_riskPlaceholder = value;
					OnPropertyChanged("RiskPlaceholder");
				}
			}
		}

		private string _consequence;
		public string Consequence
		{
			get => _consequence;
			set
			{
				if (_consequence != value)
				{
					_consequence = value;
					OnPropertyChanged("Consequences");
					SetCanAdd();
				}
			}
		}

		private string _proberbility;
		public string Proberbility
		{
			get => _proberbility;
			set
			{
				if (_proberbility != value)
				{
					_proberbility = value;
					OnPropertyChanged("Proberbility");
					SetCanAdd();
				}
			}
		}

		/// <summary>
		/// The getter returns -1 while Consequence is empty and 0 when there is no list. The setter
		/// maps -1 to the first entry: with ["Low","High"], 1 gives "High" and -1 gives "Low". An
		/// index at or past Count makes ElementAt throw. An empty list gives an empty string, which
		/// keeps CanAdd false.
		/// </summary>
		public int ConsequenceSelectedIndex
		{
			get
			{
				if (Consequences != null)
					return Consequences.IndexOf(Consequence);
				return 0;
			}
			set
			{
				if (Consequences != null && Consequences.Count > 0)
					Consequence = value > - 1 ? Consequences.ElementAt(value) : Consequences.ElementAt(0);
				else
					Consequence = string.Empty;
			}
		}

		public int ProberbilitySelectedIndex
		{
			get
			{
				if (Proberbilities != null)
					return Proberbilities.IndexOf(Proberbility);
				return 0;
			}
			set
			{
				if (Proberbilities != null && Proberbilities.Count > 0)
					Proberbility = value > -1 ? Proberbilities.ElementAt(value) : Proberbilities.ElementAt(0);
				else
					Proberbility = string.Empty;
			}
		}

		private bool _canAdd;
		public bool CanAdd
		{
			get => _canAdd;
			set
			{
				if (_canAdd != value)
				{
					_canAdd = value;
					OnPropertyChanged("CanAdd");
				}
			}
		}

		public RiskCategorySelectViewModel(MasterDetailMainPage page, CustomPageViewModel cusPageVm, AddoRiskElementControlTool properties, CustomTool customToolItem)
		: base(page)
		{
			Page = page;
			// The orientation properties are computed, so a size change re-raises both for the
			// bindings.
			page.SizeChanged += (s, e) =>
			{
				OnPropertyChanged("IsLandscape");
				OnPropertyChanged("IsPortrait");
			};

			CustomToolItem = customToolItem;
			Consequences = properties?.Consequences ?? new List<string>();
			Proberbilities = properties?.Probabilities ?? new List<string>();
			Consequence = string.Empty;
			Proberbility = string.Empty;

			RiskPlaceholder = !string.IsNullOrWhiteSpace(properties?.DefaultText) ? properties.DefaultText : Properties.Resources.RiskDescription;

			CanAdd = false;

			DoneCommand = new Command(() =>
			{
				// The color depends on both positions and both list sizes. For example, the third
				// of three consequences passes index 2 with count 3. The item's code joins the two
				// texts, so "High" and "Likely" give "HighLikely".
				var color = QuickAccess.GetColorOf(
								Consequences.IndexOf(Consequence),
								Proberbilities.IndexOf(Proberbility),
								Consequences.Count,
								Proberbilities.Count
							);

				RiskCategoryItem item = new RiskCategoryItem(
					RiskDescription,
					Consequence + Proberbility,
					color,
					Consequence,
					Proberbility);

				// RiskCategoryItems is not created in this constructor, so it must be assigned
				// before Done runs.
				RiskCategoryItems.Add(item);

				cusPageVm.SetRiskCategoryItem(RiskCategoryItems, CustomToolItem);
				Page.SendBackButtonPressed();
			});

			BackCommand = new Command(() =>
			{
				Page.SendBackButtonPressed();
			});
		}

		/// <summary>
		/// All three strings must be non-empty. Whitespace alone still counts as a value.
		/// </summary>
		private void SetCanAdd()
		{
			CanAdd = !string.IsNullOrEmpty(Consequence) && !string.IsNullOrEmpty(Proberbility) && !string.IsNullOrEmpty(RiskDescription);
		}
	}
}
