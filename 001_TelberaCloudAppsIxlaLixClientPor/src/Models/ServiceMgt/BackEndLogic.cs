/*
 * Pairs a back-logic code with SQL text, both tagged with Field.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class BackEndLogic
	{
		[Field("BACKLOGICCODE")]
		public string BackLogicCode { get; set; }
		[Field("BACKENDSQL")]
		public string BackEndSql { get; set; }
	}
}
