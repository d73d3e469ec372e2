/*
 * Fixes the groupable items renderer to GroupableItemsView with a matching
 * GroupableItemsViewController. It adds only an empty constructor, so its behaviour comes from the
 * generic base type.
 */
#nullable disable
using CoreGraphics;
using Foundation;
using Microsoft.Maui.Controls.Compatibility.Extensions;
using Microsoft.Maui.Controls.Handlers.Items;
using Microsoft.Maui.Controls.Platform;
using UIKit;

namespace Microsoft.Maui.Controls.Compatibility.Platform.iOS;

public sealed class CollectionViewRenderer : GroupableItemsViewRenderer<GroupableItemsView, GroupableItemsViewController<GroupableItemsView>>
{
	public CollectionViewRenderer()
	{
	}
}
