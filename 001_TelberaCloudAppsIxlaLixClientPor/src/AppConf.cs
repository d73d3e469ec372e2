/*
 * Holds one application's settings as settable properties and converts the whole object to and
 * from JSON. Every property carries a Field attribute with a key string. ToJson and Parse only
 * delegate to extension methods from Telbera.Common.Extensions, so the JSON shape, key handling
 * and the result for null or malformed text are decided there. ChildResourceFieldAttribute
 * subclasses FieldAttribute and adds no members.
 */
using Telbera.Common.Extensions;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
    public class AppConf
    {
        [Field("SELECTED_THEME")]
        public string SelectedTheme { get; set; }

        [Field("ADDFORMS_TITLE")]
        public string AddFormsTitle { get; set; }

        [Field("APPROVAL_TITLE")]
        public string ApprovalTitle { get; set; }

        [Field("DOCBOX_TITLE")]
        public string DocBoxTitle { get; set; }

        [Field("TIMETRACKERPLUS_TITLE")]
        public string TimeTrackerPlusTitle { get; set; }

        [Field("SERVICEMGT_TITLE")]
        public string ServiceMgtTitle { get; set; }

        /// <summary>
        /// Like every bool here, this is false on a new instance, so the option stays off unless
        /// the parsed data sets it.
        /// </summary>
        [Field("USE_ADFS")]
        public bool UseAdfs { get; set; }

        [Field("ADFS_URL")]
        public string AdfsUrl { get; set; }

        /// <summary>
        /// Unlike most keys in this class, this key and the next two are written in mixed case and
        /// with underscores.
        /// </summary>
        [Field("Resource_URL")]
        public string ResourceUrl { get; set; }

        [Field("Client_ID")]
        public string ClientID { get; set; }

        [Field("Return_URL")]
        public string ReturnUrl { get; set; }

        [Field("CURRENCY_FORMAT")]
        public string CurrencyFormat { get; set; }

        [Field("GROUP_BY_DOCUMENT_CLASS")]
        public bool GroupByDocumentClass { get; set; }

        [Field("USE_POSTING_PROPOSAL_AUTH")]
        public bool UsePostingProposalAuth { get; set; }

        [Field("USE_PURCHASE_ORDER_AUTH")]
        public bool UsePurchaseOrderAuth { get; set; }

		[Field("USE_APPROVAL_CURRENT_STEPS")]
		public bool UseApprovalCurrentSteps { get; set; }

		[Field("HIDE_REMEMBER_ME_AND_DO_NOT_SAVE_PASSWD")]
		public bool HideRememberMeAndDoNotSavePassword { get; set; }

		[Field("ENABLE_PROJECT")]
		public bool EnableProject { get; set; }

		[Field("ENABLE_WORKORDER")]
		public bool EnableWorkOrder { get; set; }

		[Field("ENABLE_WAGECODE")]
		public bool EnableWageCode { get; set; }

		[Field("ENABLE_CORRECTION")]
		public bool EnableCorrection { get; set; }

		/// <summary>
		/// As an int this is 0 on a new instance, and no unit is defined here.
		/// </summary>
		[Field("EMPLOYEE_NUMBER_TIMEOUT")]
		public int EmployeeNumberTimeout { get; set; }

		[Field("HIDE_ORGANIZATION_CODE")]
		public bool HideOrganizationCode { get; set; }

		[Field("HIDE_INTYPE_CORRECTION")]
		public bool HideInTypeCorrection { get; set; }

		[Field("SHOW_DOCUMENTS")]
		public bool ShowDocuments { get; set; }

		[Field("SHOW_WORKORDERS")]
		public bool ShowWorkOrders { get; set; }

		[Field("SHOW_SERVICECONTRACT")]
		public bool ShowServiceContract { get; set; }

        [Field("SHOW_FAVORITES")]
        public bool ShowFavorites { get; set; }

        [Field("SHOW_SEARCH")]
        public bool ShowSearch { get; set; }

		[Field("DB_CONNECTION_STRING")]
        public string DbConnectionString { get; set; }

        [Field("CAN_MODIFY_FAVORITES")]
        public bool CanModifyFavorites { get; set; }

        [Field("SHOW_REFRESH_BUTTON")]
        public bool ShowRefreshButton { get; set; }

		[Field("MOBILEACTION_TITLE")]
		public string MobileActionTitle { get; set; }

		[Field("MOBILEACTION_DB_CONNECTION_STRING")]
        public string MobileActionDbConnectionString { get; set; }

		[Field("APP_SECRET")]
        public string AppSecret { get; set; }

        [Field("THEME_XML_DEFINITIONS")]
        public string ThemeXMLDefinitions { get; set; }

		/// <summary>
		/// Serializes the current instance through the ToJsonString extension. The same object can
		/// be read back with Parse.
		/// </summary>
		public string ToJson()
        {
            return this.ToJsonString();
        }

        /// <summary>
        /// Builds a new AppConf from JSON text through the ToObject extension. No checks are added
        /// here.
        /// </summary>
        public static AppConf Parse(string json)
        {
            return json.ToObject<AppConf>();
        }
    }

    /// <summary>
    /// Adds no members and only calls the base parameterless constructor, so it differs from
    /// FieldAttribute only by its type.
    /// </summary>
    public class ChildResourceFieldAttribute : FieldAttribute
	{
		public ChildResourceFieldAttribute() : base()
		{
		}
	}
}
