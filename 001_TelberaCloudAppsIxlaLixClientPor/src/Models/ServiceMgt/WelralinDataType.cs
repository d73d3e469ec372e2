namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// How a condition compares values: as text, yes/no, time, number, integer or date.
	/// </summary>
	public enum WelralinDataType
	{
		NotSet,
		Text,
		YesNo,
		Time,
		Numeric,
		Integer,
		DateTime,
		Date
	}
}
