#if IOS
using Telbera.Common.Extensions;
using UIKit;
using Foundation;
using System;
#endif
#if ANDROID
using Android.Content.Res;
using Android.Graphics;
#endif
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;

namespace Telbera.MobileAction.CustomControls;

public class LogoLabelHandler : LabelHandler
{
	const float Threshold = 0.5f;
	const float DefaultMinTextSize = 10f;

	public static IPropertyMapper<Label, LogoLabelHandler> PropertyMapper =
			new PropertyMapper<Label, LogoLabelHandler>(Mapper)
			{
				[nameof(ILabel.Text)] = MapText
			};

	public LogoLabelHandler() : base(PropertyMapper)
	{
	}

	static void MapText(LogoLabelHandler handler, Label label)
	{
#if ANDROID
        TypedArray typedArray = handler.PlatformView.Context.ObtainStyledAttributes(new int[] { global::Android.Resource.Attribute.TextSize });
        float textSize = typedArray.GetDimension(0, DefaultMinTextSize);
        handler.PlatformView.SetMinTextSize((int)textSize);
        handler.PlatformView.SetTypeface(Typeface.CreateFromAsset(handler.PlatformView.Context.Assets, "Fonts/Micra.ttf"), TypefaceStyle.Normal);
        handler.PlatformView.SetAutoSizeTextTypeUniformWithConfiguration((int)DefaultMinTextSize, (int)textSize, 1, (int)global::Android.Util.ComplexUnitType.Sp);
        handler.PlatformView.SetMaxLines(1);
        handler.PlatformView.Text = label.Text;
#endif
#if IOS

        var uiLabel = handler.PlatformView;
		if (uiLabel != null)
		{
			uiLabel.Font = UIFont.FromName("Micra", uiLabel.Font.PointSize);
			uiLabel.Lines = 1;
			uiLabel.AdjustsFontSizeToFitWidth = true;
			uiLabel.Text = label.Text;
			RefitText(uiLabel, label.Text, uiLabel.Frame.Width);
		}
#endif
    }

#if IOS
	private static void RefitText(UILabel uiLabel, String text, nfloat textWidth)
	{
		if (textWidth <= 0 || string.IsNullOrWhiteSpace(text)) return;

		nfloat minTextSize = DefaultMinTextSize;
		nfloat maxTextSize = (nfloat)Functions.XxLargeOrXxxLargeFontSize;
		uiLabel.AdjustsFontSizeToFitWidth = true;
		uiLabel.MinimumFontSize = minTextSize;

		// binary search wins again
		while (maxTextSize > minTextSize)
		{
			var testSize = (maxTextSize + minTextSize) / 2;
			var attributes = new UIStringAttributes { Font = uiLabel.Font.WithSize(testSize) };
			var frame = ((NSString)text).GetSizeUsingAttributes(attributes);

			if (frame.Width <= textWidth)
				minTextSize = testSize + Threshold;
			else
				maxTextSize = testSize - Threshold;
		}

		uiLabel.Font = uiLabel.Font.WithSize(minTextSize);
	}
#endif
}
