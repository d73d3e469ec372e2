using System;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud
{
	/// <summary>
	/// One translated text of an environment, or the language asked for.
	/// </summary>
	public class LanguageConfig
	{
		public Guid ResourceStringId { get; set; }
		public int CustomerId { get; set; }
		public string DefaultLanguage { get; set; }
		public string SetLanguage { get; set; }
		public string LanguageCode { get; set; }
	}
}
