/*
 * Client settings record tagged with Field attributes. It holds an id, name, IFSVersion, main
 * title, flags that hide settings and SSO, the app owner, page title font, font id, menu font size
 * and a landscape menu-visibility flag.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class ClientItem
    {
		[Field("CLIENTID")]
		public int ClientId { get; set; }
		[Field("CLIENTNAME")]
		public string ClientName { get; set; }
		[Field("IFSVERSION")]
		public string IFSVersion { get; set; }
		[Field("MAINTITLE")]
		public string MainTitle { get; set; }
		[Field("HIDESETTINGS")]
		public bool HideSettings { get; set; }
		[Field("HIDESSO")]
		public bool HideSSO { get; set; }
		[Field("APPOWNER")]
		public string AppOwner { get; set; }
		[Field("PAGETITLEFONT")]
		public string PageTitleFont { get; set; }
		[Field("FONTID")]
		public int FontId { get; set; }
		[Field("MENUFONTSIZE")]
		public int MenuFontSize { get; set; }
		[Field("LANDSCAPEMODEMENUVISIBLE")]
		public bool LandscapeModeMenuVisible { get; set; }
	}
}
