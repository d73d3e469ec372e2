namespace Telbera.Common.Controls;

/// <summary>
/// Image button for a folder in a folder list; the platform renderer runs Command on a click and
/// LongCommand on a long click.
/// </summary>
public class FolderButton : ImageButton
{
}
