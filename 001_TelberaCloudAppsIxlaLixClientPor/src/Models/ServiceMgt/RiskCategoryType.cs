namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// Which risk value a category picker rates.
	/// </summary>
	public enum RiskCategoryType
	{
		Likelihood
	}
}
