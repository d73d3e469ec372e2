/*
 * Contract record of eight string properties, each tagged with an upper-case Field name.
 * CustomerId is a string here but an int in CustomerConfig, so moving a value between the two
 * needs parsing.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models
{
	public class ServiceContract
	{
		[Field("CONTRACT_ID")]
		public string ContractId { get; set; }
		[Field("CONTRACT_NAME")]
		public string ContractName { get; set; }
		[Field("CONTRACT")]
		public string Contract { get; set; }
		[Field("COMPANY")]
		public string Company { get; set; }
		[Field("CUSTOMER_ID")]
		public string CustomerId { get; set; }
		[Field("AUTHORIZE_CODE")]
		public string AuthorizeCode { get; set; }
		[Field("CONTRACT_MANAGER")]
		public string ContractManager { get; set; }
		[Field("CONTRACT_TYPE")]
		public string ContractType { get; set; }
	}
}
