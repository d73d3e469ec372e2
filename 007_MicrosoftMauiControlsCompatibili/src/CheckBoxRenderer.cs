/*
 * Supplies the iOS check box renderer with a FormsCheckBox as its native control, built fresh on
 * each CreateNativeControl call.
 */
using Foundation;
using UIKit;

namespace Microsoft.Maui.Controls.Compatibility.Platform.iOS;

public sealed class CheckBoxRenderer : CheckBoxRendererBase<FormsCheckBox>
{
	public CheckBoxRenderer()
	{
	}

	protected override sealed FormsCheckBox CreateNativeControl()
	{
		return new FormsCheckBox();
	}
}
