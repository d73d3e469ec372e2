namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// The kind of a configured page; the cloud sends it by name.
	/// </summary>
	public enum PageType
	{
		Normal,
		MainPage,
		Regular,
		DetailPage,
		List,
		ListPage,
		ListItemRefresh,
		Form,
		Search,
		DataQuery,
		TypeQuestions,
		Check,
		Context,
		CustomPage,
		ActionResult,
		Newly,
		Popup,
		QuickAccess,
		Tool,
		Wizard
	}
}
