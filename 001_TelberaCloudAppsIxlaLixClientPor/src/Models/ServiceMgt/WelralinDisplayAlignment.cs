namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// Where a label's text sits in its cell.
	/// </summary>
	public enum WelralinDisplayAlignment
	{
		LeftTop,
		LeftBottom,
		LeftMiddle,
		RightTop,
		RightBottom,
		RightMiddle,
		CenterTop,
		CenterBottom,
		CenterMiddle
	}
}
