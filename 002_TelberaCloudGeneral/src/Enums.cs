/*
 * Shared enumerations for the general library. AppInfoType is the only one with explicit values, 0
 * to 4, so its numbers stay fixed if its members are reordered.
 */
namespace Telbera.Cloud.General
{
    public enum AppInfoType
    {
        AppOnly = 0,
        WithPages = 1,
        PageswithRows = 2,
        DesignPages = 3,
        ExportApp =4
    }

    public enum AuthenticationType
    {
        ORACLE,
        SSO
    }

    /// <summary>
    /// PageType has thirteen members; Main, with value zero, is the default for an unset field.
    /// </summary>
    public enum PageType
    {
        Main,
        Regular,
        Details,
        List,
        Menu,
        ListPanel,
        Info,
        DocBoxPanel,
        ContextPage,
        ExpandablePanel,
        FooterPanel,
        FileExplorer,
        DetailPanel
    }

    public enum ApplicationType
    {
        ServiceMgt,
        MobileAction
    }

    public enum IFSVersionType
    {
        IFSVersion7,
        IFSVersion75,
        IFSVersion8,
        IFSVersion9,
        IFSVersion10
    }

    public enum UserRoles
    {
        Admin,
        SuperAdmin,
        SuperUser,
        User
    }

    public enum FileType
    {
        Zip,
        Xml
    }
}
