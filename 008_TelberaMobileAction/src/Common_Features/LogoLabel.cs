namespace Telbera.MobileAction.Common_Features
{
	/// <summary>
	/// Centred single-line heading; the custom font applies on iOS only, other platforms keep the
	/// default.
	/// </summary>
	public class LogoLabel: Microsoft.Maui.Controls.Label
	{
		public LogoLabel()
		{
			this.FontFamily = Telbera.Common.Extensions.Functions.OnPlatform<string>(ios: "Micra", android: null, catalyst: null);
			this.FontSize = Telbera.Common.Extensions.Functions.LargeOrXLargeFontSize;
			this.LineBreakMode = Microsoft.Maui.LineBreakMode.NoWrap;
			this.HorizontalTextAlignment = Microsoft.Maui.TextAlignment.Center;
			this.VerticalTextAlignment = Microsoft.Maui.TextAlignment.Center;
			// Shifts the text down 3 units after layout, without changing the space the label
			// takes.
			this.TranslationY = 3;
		}
	}
}
