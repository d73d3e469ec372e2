using Telbera.MobileAction.Code;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.Views;
using Telbera.Common.Extensions;
using Xamarin.Forms;

namespace Telbera.MobileAction.ViewModels
{
	public class LabelDisplayViewModel : BaseViewModel
	{
		/// <summary>
		/// Title of this page.
		/// </summary>
		public override string Title { get; set; } = Resources.DisplayText;
		/// <summary>
		/// Help of this page.
		/// </summary>
		public override string Help => Resources.HelpMain;

		private double _customFontSize;
		/// <summary>
		/// Font size of the labels.
		/// </summary>
		public double CustomFontSize
		{
			get => _customFontSize;
			set
			{
				if (_customFontSize != value)
				{
					_customFontSize = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="page"></param>
		public LabelDisplayViewModel(MasterDetailMainPage page) : base(page)
		{
			// The starting label font size; the setter raises a change only when the value
			// differs.
			CustomFontSize = 14;
		}
	}
}
