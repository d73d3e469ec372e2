#if IOS
using QuickLook;

namespace Telbera.MobileAction.Platforms.iOS;

public class PreviewControllerDataSource : QLPreviewControllerDataSource
{
    private readonly QLPreviewItem _item;

    public PreviewControllerDataSource(QLPreviewItem item)
    {
        _item = item;
    }

    public override IQLPreviewItem GetPreviewItem(QLPreviewController controller, nint index)
    {
        return _item;
    }

    public override nint PreviewItemCount(QLPreviewController controller)
    {
        // only one item is displayed, return 1 always
        return 1;
    }
}
#endif
