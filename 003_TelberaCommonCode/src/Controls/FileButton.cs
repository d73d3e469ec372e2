namespace Telbera.Common.Controls;

/// <summary>
/// Image button for a file in a file list; the platform renderer runs Command on a click and
/// LongCommand on a long click.
/// </summary>
public class FileButton : ImageButton
{
}
