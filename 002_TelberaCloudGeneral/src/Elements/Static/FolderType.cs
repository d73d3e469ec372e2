namespace Telbera.Cloud.General.Elements.Static
{

    /// <summary>
    /// Enum FolderType
    /// </summary>
    public enum FolderType
    {
        /// <summary>
        /// DocBox is listed before Folder and File, and FolderExplorerType follows the same order.
        /// </summary>
        DocBox, Folder, File
    }

    public enum IFSViewType
    {
        /// <summary>
        /// Mirrors IFSFileType in Collection.Forms with the same three names in the same order.
        /// </summary>
        Any, //For use with general selection but it sends both request
        View,
        Original
    }
}
