/*
 * Declares three plain settings types: an order-by tool configuration implementing IAddoTool, with
 * empty strings, a 100 by 100 size and visibility as defaults; an SSO environment entry; and the
 * auth properties that LocalLogic.GetSSOEnvironments parses from JSON into that entry.
 */
namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class OrderByCustomTool : IAddoTool
	{
        public string ToolName { get; set; } = string.Empty;
        public string ToolTitle { get; set; } = string.Empty;
        public bool EnableOrderBy { get; set; }
        public string BindingValue { get; set; } = string.Empty;
        public bool Decending { get; set; }
        public int ToolHeight { get; set; } = 100;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
    }

    public class SSOEnvironment
    {
        public string SystemId { get; set; }
        public AuthProperty AuthProperty { get;set; }
        /// <summary>
        /// GetSSOEnvironments does not fill UserName or Password, so both stay null there.
        /// </summary>
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class AuthProperty
    {
        public string ClientId { get; set; }
        public string Scopes { get; set; }
        public string AuthorizeUrl { get; set; }
    }
}
