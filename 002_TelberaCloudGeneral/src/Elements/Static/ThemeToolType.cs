/*
 * Names each themed piece of the app UI, from splash screen through headers, menus, settings,
 * icons and footer and tab panels, with values implied from 0 in listed order, so inserting a
 * member shifts every later value.
 */
namespace Telbera.Cloud.General.Elements.Static
{
    public enum ThemeToolType
    {   
        SplashScreenImage,
        SplashScreenBackground,

        LoadingText,
        CancelButton,
        
        PageBackground,

        Logo,

        MainAppName,
        MainHeader,
        MainHeaderText,

        MainHeaderRefreshIcon,
        MainHeaderHelpIcon,        

        MenuIcon,

        /// <summary>
        /// Blank lines only group members; numbering runs on, so Header is 12.
        /// </summary>
        Header,
        HeaderBackIcon,
        HeaderAddIcon,
        HeaderApproveIcon,
        HeaderText,
        HeaderDocumentType,

        Label,
        Email,
        TextBoxCloudStatus,
        RequiredAsterisk,

        TextBox,
        Button,
        DisabledButton,

        PrivacyLink,
        
        MenuIconBackgroundCircle,
        MenuItemIcon,
        MenuListDetailsIcon,
        MenuItemBackground,
        MenuItemText,
        ActionButton,

        //Settings
        Counter,
        Settings,
        About,
        Logout,

        RadioButtonChecked,
        RadioButtonUnchecked,
        CheckBox,
        CheckBoxUnchecked,

        ExpanderCollapsed,
        ExpanderExpanded,

        AboutBar,
        SettingsBar,

        DarkAbout,
        DarkLogout,
        DarkSettings,

        CancelIcon,
        DisableIcon,
        ElementMarkIcon,
        EnableIcon,
        FolderIcon,
        GpsIcon,

        DocumentSettings,
        DocumentCollapsed,
        CallIcon,
        CloseIcon,
        SearchIcon,
        AlternateLogo,
        RemoveIcon,

        ButtonSeperator,

        FooterPanel,
        FooterPanelButton,
        FooterTopLine,
        CustomLine,

        TabbedPanel,
        TabbedButton,
        /// <summary>
        /// The trailing comma is allowed and adds no member.
        /// </summary>
        TabbedTopLine,
    }
}
