namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	/// <summary>
	/// The options of a time diary correction.
	/// </summary>
	public enum TimePersDiaryCorrOptions
	{
	}
}
