/*
 * Holds one support issue with its assignee, subject, history, customer, contact, classification
 * codes, linked business object and row identity fields.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class SupportIssue
	{
		[Field("ASSIGN_ID")]
		public string AssignId { get; set; }

		[Field("ASSIGN_NAME")]
		public string AssignName { get; set; }

		[Field("HISTORY")]
		public string History { get; set; }

		/// <summary>
		/// IssueId and ObjectId are ints, so a new instance holds 0 in each until they are set.
		/// </summary>
		[Field("ISSUE_ID")]
		public int IssueId { get; set; }

		[Field("SUBJECT")]
		public string Subject { get; set; }

		/// <summary>
		/// The three dates are non-nullable, so an unset date reads as DateTime.MinValue.
		/// </summary>
		[Field("CREATE_DATE")]
		public System.DateTime CreateDate { get; set; }

		[Field("CHANGE_DATE")]
		public System.DateTime ChangeDate { get; set; }

		[Field("CREATED_BY")]
		public string CreatedBy { get; set; }

		[Field("CHANGED_BY")]
		public string ChangedBy { get; set; }

		[Field("CONTACT_NAME")]
		public string ContactName { get; set; }

		[Field("CONTACT_REFERENCE")]
		public string ContactReference { get; set; }

		[Field("CONTACT_DATE")]
		public System.DateTime ContactDate { get; set; }

		[Field("CUSTOMER_NO")]
		public string CustomerNo { get; set; }

		[Field("CUSTOMER_NAME")]
		public string CustomerName { get; set; }

		[Field("CONTRACT")]
		public string Contract { get; set; }

		[Field("ISSUE_TYPE_CODE_ID")]
		public string IssueTypeCodeId { get; set; }

		[Field("STATUS_CODE_ID")]
		public string StatusCodeId { get; set; }

		[Field("CLASSIFICATION_CODE_ID")]
		public string ClassificationCodeId { get; set; }

		[Field("PRIORITY_CODE_ID")]
		public string PriorityCodeId { get; set; }

		/// <summary>
		/// OBJECT_ID, the linked object's number, is a separate field from OBJID below, and the two
		/// are held in differently typed properties, ObjectId and ObjId.
		/// </summary>
		[Field("OBJECT_ID")]
		public int ObjectId { get; set; }

		[Field("OBJECT_DESCRIPTION")]
		public string ObjectDescription { get; set; }

		[Field("BUSINESS_OBJECT_TYPE")]
		public string BusinessObjectType { get; set; }

		[Field("ISSUE_ID_KEY_VALUE")]
		public string IssueIdKeyValue { get; set; }

		/// <summary>
		/// OBJID, OBJVERSION and OBJKEY are kept as strings alongside the business fields.
		/// </summary>
		[Field("OBJID")]
		public string ObjId { get; set; }

		[Field("OBJVERSION")]
		public string ObjVersion { get; set; }

		[Field("OBJKEY")]
		public string ObjKey { get; set; }
	}
}
