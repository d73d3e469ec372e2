#if IOS
using Telbera.Common.Extensions;
using QuickLook;
using Foundation;

namespace Telbera.MobileAction.Platforms.iOS;

// QlPreviewItemFileSystem class provide title and preview URL of a document
public class QlPreviewItemFileSystem : QLPreviewItem
{
    private readonly string _title;

    public string FilePath { get; protected set; }

    public QlPreviewItemFileSystem(string fileName, string filePath)
    {
        _title = fileName;
        FilePath = filePath;
    }

    public override string PreviewItemTitle => _title;

    public override NSUrl PreviewItemUrl
    {
        get => NSUrl.FromFilename(FilePath.RemoveFilePrefix());
    }
}
#endif
