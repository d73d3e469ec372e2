/*
 * Label preset for logo text: a named font family on iOS, a large font size, a single unwrapped
 * line centred both ways, and a shift 3 units down.
 */
using Xamarin.Forms;

namespace Telbera.Common.Controls
{
	public class LogoLabel: Label
	{
		public LogoLabel()
		{
			this.FontFamily = Telbera.Common.Extensions.Functions.OnPlatform<string>(ios: "Micra", android: null, catalyst: null);
			this.FontSize = Telbera.Common.Extensions.Functions.LargeOrXLargeFontSize;
			this.LineBreakMode = LineBreakMode.NoWrap;
			this.HorizontalTextAlignment = TextAlignment.Center;
			this.VerticalTextAlignment = TextAlignment.Center;
			this.TranslationY = 3;
		}
	}
}
