/*
 * Pairs CLIENT_VALUES text with DB_VALUES text, both as plain strings.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class TimrepTransactionTypeEnumerate
	{
		[Field("CLIENT_VALUES")]
		public string ClientValues { get; set; }

		[Field("DB_VALUES")]
		public string DbValues { get; set; }
	}
}
