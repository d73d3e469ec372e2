/*
 * Plain data records whose properties are tagged with Field and an upper-case column name; the
 * list-valued Diary members carry ChildResourceField instead. Most types are pure property bags. A
 * few members have no tag, such as DeviceId or the lookup source on DocBoxLovValues, and are not
 * tied to any column name. ApprovalCurrentStep carries the most logic: on first read it parses its
 * EdmInformation string into key/value pairs, caches them, and serves document identifiers from
 * that cache through GetEdmFieldValue. Attachment, DocBoxLovValues and Document add small derived
 * members or nested types on top of their tagged fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
        /// <summary>
        /// Both values are strings, including ABC_PERCENT, so no numeric conversion happens here.
        /// </summary>
        public class AbcClass
        {
            /// <summary>
            /// The property is named AbcClassProp because C# forbids a member with the same name as
            /// its enclosing type.
            /// </summary>
            [Field("ABC_CLASS")]
            public string AbcClassProp { get; set; }

            [Field("ABC_PERCENT")]
            public string AbcPercent { get; set; }
        }

        /// <summary>
        /// Four string values with no derived members; the COMPANY_ID tag also appears on
        /// CompanyOrg and EmpNoCardAwareResource.
        /// </summary>
        public class AbsenceTimeWageCode
        {
            [Field("WAGE_CODE")]
            public string WageCode { get; set; }

            [Field("WAGE_NAME")]
            public string WageName { get; set; }

            [Field("COMPANY_ID")]
            public string CompanyId { get; set; }

            [Field("WAGE_CLASS")]
            public string WageClass { get; set; }
        }

        /// <summary>
        /// WO_NO, PM_NO and PM_ORDER_NO are int, so an unset value reads as 0 rather than null; the
        /// other fields are strings.
        /// </summary>
        public class ActiveRoundAction
        {
            [Field("WO_NO")]
            public int WoNo { get; set; }

            [Field("PM_NO")]
            public int PmNo { get; set; }

            [Field("PM_ORDER_NO")]
            public int PmOrderNo { get; set; }

            [Field("ROUND_REPORT_IN_STATUS")]
            public string RoundReportInStatus { get; set; }

            [Field("MCH_CODE_CONTRACT")]
            public string MchCodeContract { get; set; }

            [Field("MCH_CODE")]
            public string MchCode { get; set; }

            [Field("MCH_CODE_DESCR")]
            public string MchCodeDescr { get; set; }

            [Field("OBJVERSION")]
            public string Objversion { get; set; }
        }

        /// <summary>
        /// Unlike ActiveSeparate, this record holds its plan dates as non-nullable DateTime, so an
        /// unset date holds DateTime.MinValue.
        /// </summary>
        public class ActiveRounds
        {
            [Field("WO_NO")]
            public int WoNo { get; set; }

            [Field("ERR_DESCR")]
            public string ErrDescr { get; set; }

            [Field("STATE")]
            public string State { get; set; }

            /// <summary>
            /// Has the same OBJVERSION tag as ActiveRoundAction's Objversion, but the property here
            /// is cased ObjVersion; code must use each class's own casing.
            /// </summary>
            [Field("OBJVERSION")]
            public string ObjVersion { get; set; }

            [Field("ORG_CODE_DESCR")]
            public string OrgCodeDescr { get; set; }

            [Field("ROUNDDEF_ID")]
            public string RounddefId { get; set; }

            [Field("PLAN_S_DATE")]
            public DateTime PlanSDate { get; set; }

            [Field("PLAN_F_DATE")]
            public DateTime PlanFDate { get; set; }
        }

        /// <summary>
        /// The widest of the work-order records. Only WO_NO (int) and REG_DATE (DateTime) are
        /// typed; every other field is held as text.
        /// </summary>
        public class ActiveSeparate
        {
            [Field("WO_NO")]
            public int WoNo { get; set; }

            [Field("REG_DATE")]
            public DateTime RegDate { get; set; }

            [Field("STATE")]
            public string State { get; set; }

            /// <summary>
            /// PLAN_F_DATE and PLAN_S_DATE are strings here, unlike ActiveRounds, so any date
            /// parsing is left to the reader.
            /// </summary>
            [Field("PLAN_F_DATE")]
            public string PlanFDate { get; set; }

            [Field("PLAN_S_DATE")]
            public string PlanSDate { get; set; }

            [Field("REPORTED_BY")]
            public string ReportedBy { get; set; }

            [Field("PREPARED_BY")]
            public string PreparedBy { get; set; }

            [Field("ERR_DESCR")]
            public string ErrDescr { get; set; }

            [Field("WORK_DESCR_LO")]
            public string WorkDescrLo { get; set; }

            [Field("ERR_DESCR_LO")]
            public string ErrDescrLo { get; set; }

            [Field("MCH_CODE")]
            public string MchCode { get; set; }

            [Field("MCH_CODE_DESCRIPTION")]
            public string MchCodeDescription { get; set; }

            [Field("OBJVERSION")]
            public string ObjVersion { get; set; }

            /// <summary>
            /// Hours are kept as text, not as a number.
            /// </summary>
            [Field("PLAN_HRS")]
            public string PlanHrs { get; set; }

            [Field("ORG_CODE")]
            public string OrgCode { get; set; }

            [Field("WORK_TYPE_ID")]
            public string WorkTypeId { get; set; }

            [Field("CONTRACT")]
            public string Contract { get; set; }

            [Field("CUSTOMER_NO")]
            public string CustomerNo { get; set; }

            [Field("CUSTOMER_NAME")]
            public string CustomerName { get; set; }

            [Field("WORK_TYPE_DESCR")]
            public string WorkTypeDescr { get; set; }

            [Field("ORG_CODE_DESCR")]
            public string OrgCodeDescr { get; set; }

            [Field("REPORTED_BY_NAME")]
            public string ReportedByName { get; set; }

            [Field("REPORTED_BY_PHONE")]
            public string ReportedByPhone { get; set; }

            [Field("REPORTED_BY_EMAIL")]
            public string ReportedByEmail { get; set; }

            [Field("PREPARED_BY_NAME")]
            public string PreparedByName { get; set; }

            [Field("PREPARED_BY_PHONE")]
            public string PreparedByPhone { get; set; }

            [Field("PREPARED_BY_EMAIL")]
            public string PreparedByEmail { get; set; }

            [Field("VENDOR_NO")]
            public string VendorNo { get; set; }

            [Field("SUPPLIER_NAME")]
            public string SupplierName { get; set; }
        }

        /// <summary>
        /// Besides its tagged fields, this record derives document details from EdmInformation on
        /// demand and gives fixed answers for its interface flags.
        /// </summary>
        public class ApprovalCurrentStep : IApprovalItem, IDeviceInfo
        {
            /// <summary>
            /// Splits EdmInformation into entries; each entry is then split at its first "=".
            /// </summary>
            public const string CfColumnsSeparator = "^";
            public const string InstanceDescrpitionSeparator = ", ";

            public const string StatusApproved = "APP";
            public const string StatusRejected = "REJ";

            [Field("ACK_RIGHTS")]
            public string AckRights { get; set; }

            [Field("APPROVAL_STATUS")]
            public string ApprovalStatus { get; set; }

            [Field("APPROVED_STATUS")]
            public string ApprovedStatus { get; set; }

            [Field("CONNECTION_DESCRIPTION")]
            public string ConnectionDescription { get; set; }

            [Field("DOC_CLASS_DESC")]
            public string DocClassDesc { get; set; }

            [Field("DESCRIPTION")]
            public string Description { get; set; }

            [Field("EDM_INFORMATION")]
            public string EdmInformation { get; set; }

            /// <summary>
            /// Cache for EdmFields: null until the first read, then fixed. Later changes to
            /// EdmInformation are not reflected.
            /// </summary>
            private List<KeyValuePair<string, string>> _edmFields;

            [Field("GROUP_DESCRIPTION")]
            public string GroupDescription { get; set; }

            [Field("GROUP_ID")]
            public string GroupId { get; set; }

            [Field("INSTANCE_DESCRIPTION")]
            public string InstanceDescrpition { get; set; }

            [Field("KEY_REF")]
            public string KeyRef { get; set; }

            [Field("LINE_NO")]
            public string LineNo { get; set; }

            [Field("LU_DESCRIPTION")]
            public string LuDescription { get; set; }

            [Field("LU_NAME")]
            public string LuName { get; set; }

            [Field("NOTE")]
            public string Note { get; set; }

            [Field("OBJID")]
            public string Objid { get; set; }

            [Field("OBJSTATE")]
            public string Objstate { get; set; }

            [Field("OBJVERSION")]
            public string Objversion { get; set; }

            [Field("PERSON_ID")]
            public string PersonId { get; set; }

            [Field("PERSON_NAME")]
            public string PersonName { get; set; }

            [Field("PREV_APPROVAL_DATE")]
            public string PrevApprovalDate { get; set; }

            [Field("STATE")]
            public string State { get; set; }

            [Field("STEP_NO")]
            public string StepNo { get; set; }

            [Field("STATUS")]
            public string Status { get; set; }

            /// <summary>
            /// The only bool among the tagged fields here; the rest, including LINE_NO and STEP_NO,
            /// are strings.
            /// </summary>
            [Field("NOTE_CHANGED")]
            public bool NoteChanged { get; set; }

            /// <summary>
            /// Within this class CfColumnsSeparator is applied only to EdmInformation; these four
            /// CF_ values are exposed unparsed.
            /// </summary>
            [Field("CF_COLUMNS")]
            public string CfColumns { get; set; }

            [Field("CF_TRANSLATED_COLUMNS")]
            public string CfTranslatedColumns { get; set; }

            [Field("CF_PROMPTS")]
            public string CfPrompts { get; set; }

            [Field("CF_VALUES")]
            public string CfValues { get; set; }

            /// <summary>
            /// An exact, case-sensitive match on LuName; null or any other value gives false.
            /// </summary>
            public bool IsDocumentRevision => LuName == "DocIssue";

            public List<KeyValuePair<string, string>> EdmFields
            {
                get
                {
                    // Parsing happens once. A null or empty EdmInformation caches an empty list,
                    // so the check is not repeated and the getter never returns null.
                    if (_edmFields == null)
                    {
                        if (!string.IsNullOrEmpty(EdmInformation))
                        {
                            // RemoveEmptyEntries drops blanks left by doubled or trailing
                            // separators, so "A=1^^B=2^" yields two entries.
                            var splited = EdmInformation.Split(new[] { CfColumnsSeparator }, StringSplitOptions.RemoveEmptyEntries);
                            _edmFields = splited.Select(i =>
                            {
                                // Only the first "=" splits, so "K=a=b" gives key K and value
                                // "a=b".
                                var index = i.IndexOf("=", StringComparison.OrdinalIgnoreCase);
                                // An entry without "=" gets a null key and a null value; an entry
                                // with "=" in position 0 gets an empty-string key.
                                var key = index>-1 && index < i.Length ? i.Remove(index) : null;
                                // The value is null when "=" ends the entry, so "DOC_REV=" gives
                                // key DOC_REV and a null value.
                                var value = index > -1 && index + 1 < i.Length ? i.Substring(index + 1) : null;
                                return new KeyValuePair<string, string>(key, value); ;
                            }).ToList();
                        }
                        else
                        {
                            _edmFields = new List<KeyValuePair<string, string>>();
                        }
                    }

                    return _edmFields;
                }
            }

            /// <summary>
            /// Each document property is a lookup by exact key. For example, EdmInformation
            /// "DOC_CLASS=A^DOC_NO=7" makes DocClass "A", DocNumber "7" and DocSheet null.
            /// </summary>
            public string DocClass => GetEdmFieldValue("DOC_CLASS");

            public string DocNumber => GetEdmFieldValue("DOC_NO");

            public string DocSheet => GetEdmFieldValue("DOC_SHEET");

            public string DocRevision => GetEdmFieldValue("DOC_REV");

            public string DocTitle => GetEdmFieldValue("DOC_TITLE");

            /// <summary>
            /// Removes every double quote, so "\"plan.pdf\"" becomes "plan.pdf"; a missing key
            /// stays null.
            /// </summary>
            public string UserFileName => GetEdmFieldValue("USER_FILE_NAME")?.Replace("\"", string.Empty);
            
            /// <summary>
            /// Fixed answers: this type always reports itself as an approval, never as a proposal
            /// invoice or a purchase order.
            /// </summary>
            public bool IsApproval => true;

            public bool IsProposalInvoice => false;

            public bool IsPurchaseOrder => false;
            
            /// <summary>
            /// Has no tag, so it is not tied to any column name and holds whatever the caller sets.
            /// </summary>
            public string DeviceId { get; set; }

            public string GetEdmFieldValue(string name)
            {
                // FirstOrDefault over KeyValuePair returns a default pair when nothing matches, so
                // a missing key yields null; with duplicate keys the first entry wins.
                return EdmFields?.FirstOrDefault(i => i.Key == name).Value;
            }
        }

        /// <summary>
        /// Property names repeat the upper-case tag names, apart from FileData; Extention and
        /// FileName are derived from COPY_FILE_NAME.
        /// </summary>
        public class Attachment
        {
            [Field("LU_NAME")]
            public string LU_NAME { get; set; }

            [Field("KEY_REF")]
            public string KEY_REF { get; set; }

            [Field("DOC_CLASS")]
            public string DOC_CLASS { get; set; }

            [Field("DOC_TYPE")]
            public string DOC_TYPE { get; set; }

            [Field("DOC_NO")]
            public string DOC_NO { get; set; }

            [Field("DOC_SHEET")]
            public string DOC_SHEET { get; set; }

            [Field("DOC_REV")]
            public string DOC_REV { get; set; }

            [Field("DOC_TITLE")]
            public string DOC_TITLE { get; set; }

            [Field("COPY_FILE_NAME")]
            public string COPY_FILE_NAME { get; set; }

            /// <summary>
            /// Base64 representation of file data.
            /// </summary>
            [Field("FILE_DATA")]
            public string FileData { get; set; }

            /// <summary>
            /// Path.GetExtension keeps the dot: "scan.PDF" gives ".PDF", a name with no extension
            /// gives an empty string, and a null name gives null.
            /// </summary>
            public string Extention => System.IO.Path.GetExtension(COPY_FILE_NAME);

            /// <summary>
            /// Turns an empty COPY_FILE_NAME into null, so callers only need to test for null.
            /// </summary>
            public string FileName => string.IsNullOrEmpty(COPY_FILE_NAME) ? null : COPY_FILE_NAME;
        }

        public class CompanyOrg
        {
            [Field("ORG_CODE")]
            public string OrgCode { get; set; }

            [Field("ORG_NAME")]
            public string OrgName { get; set; }

            /// <summary>
            /// Non-nullable, so an unset validity bound holds DateTime.MinValue rather than null.
            /// </summary>
            [Field("VALID_FROM")]
            public DateTime ValidFrom { get; set; }

            [Field("VALID_TO")]
            public DateTime ValidTo { get; set; }

            [Field("COMPANY_ID")]
            public string CompanyId { get; set; }
        }

        /// <summary>
        /// Header fields plus four child lists. The lists carry ChildResourceField instead of a
        /// Field name and have no initializer, so they are null until assigned.
        /// </summary>
        public class Diary
        {
            [Field("START_DAY_DATE")]
            public DateTime StartDayDate { get; set; }

            [Field("END_DAY_DATE")]
            public DateTime EndDayDate { get; set; }

            [ChildResourceField]
            public List<DiaryProjectRow> ProjectRows { get; set; }

            [ChildResourceField]
            public List<DiaryWageCodeRow> WageCodeRows { get; set; }

            [ChildResourceField]
            public List<DiaryWorkOrderRow> WorkOrderRows { get; set; }

            [ChildResourceField]
            public List<DiaryDay> Days { get; set; }
            
            /// <summary>
            /// Nullable, unlike the start and end dates, so an absent value can be told apart from
            /// DateTime.MinValue.
            /// </summary>
            [Field("PUT_ERROR_DAY_DATE")]
            public DateTime? PutErrorDayDate { get; set; }

            [Field("PUT_ERROR")]
            public CloudStatusResource PutError { get; set; }

            [Field("SHOW_REMAINING_HOURS")]
            public bool ShowRemainingHours { get; set; }
        }

        public class DiaryDay
        {
            [Field("DAY_DATE")]
            public DateTime DayDate { get; set; }

            [Field("SCHEDULED_HOURS")]
            public double ScheduledHours { get; set; }

            /// <summary>
            /// An int, not a bool, so callers compare it as a number.
            /// </summary>
            [Field("IS_CONFIRMED")]
            public int IsConfirmed { get; set; }
        }

        /// <summary>
        /// The project, wage-code and work-order rows all share DAY_DATE, OBJ_ID, OBJ_VERSION and a
        /// double HOURS, and differ in their descriptive fields.
        /// </summary>
        public class DiaryProjectRow
        {
            [Field("DAY_DATE")]
            public DateTime DayDate { get; set; }

            [Field("OBJ_ID")]
            public string ObjId { get; set; }

            [Field("OBJ_VERSION")]
            public string ObjVersion { get; set; }

            [Field("INVOICE_COMMENTS")]
            public string InvoiceComments { get; set; }

            [Field("INTERNAL_COMMENTS")]
            public string InternalComments { get; set; }

            [Field("ACTIVITY_SHORT_NAME")]
            public string ActivityShortName { get; set; }

            [Field("ACTIVITY_DESC")]
            public string ActivityDesc { get; set; }

            [Field("PROJECT_ID")]
            public string ProjectId { get; set; }

            [Field("PROJECT_DESC")]
            public string ProjectDesc { get; set; }

            [Field("SUB_PROJECT_ID")]
            public string SubProjectId { get; set; }

            [Field("SUB_PROJECT_DESC")]
            public string SubProjectDesc { get; set; }

            [Field("REPORT_CODE")]
            public string ReportCode { get; set; }

            [Field("REPORT_CODE_DESC")]
            public string ReportCodeDesc { get; set; }

            [Field("HOURS")]
            public double Hours { get; set; }
        }

        public class DiaryWageCodeRow
        {
            [Field("DAY_DATE")]
            public DateTime DayDate { get; set; }

            [Field("OBJ_ID")]
            public string ObjId { get; set; }

            [Field("OBJ_VERSION")]
            public string ObjVersion { get; set; }

            [Field("WAGE_CODE")]
            public string WCode { get; set; }

            [Field("NAME")]
            public string WCodeName { get; set; }

            /// <summary>
            /// Property names here do not follow the tags: WCodeName holds NAME, and WCodeGroup
            /// holds GROUP_ with a trailing underscore, which is separate from GROUPID on
            /// WCodeGroupId.
            /// </summary>
            [Field("GROUP_")]
            public string WCodeGroup { get; set; }

            [Field("GROUPID")]
            public string WCodeGroupId { get; set; }

            [Field("CLASS")]
            public string WCodeClass { get; set; }

            [Field("TYPE")]
            public string WCodeType { get; set; }

            [Field("HOURS")]
            public double Hours { get; set; }
        }

        public class DiaryWorkOrderRow
        {
            [Field("DAY_DATE")]
            public DateTime DayDate { get; set; }

            [Field("OBJ_ID")]
            public string ObjId { get; set; }

            [Field("OBJ_VERSION")]
            public string ObjVersion { get; set; }

            /// <summary>
            /// WO_NO is a string in this row, whereas ActiveRounds and ActiveSeparate hold it as
            /// int.
            /// </summary>
            [Field("WO_NO")]
            public string WoNo { get; set; }

            [Field("WO_DESC")]
            public string WoDesc { get; set; }

            [Field("PM_TYPE")]
            public string PmType { get; set; }

            [Field("MAINT_ORG")]
            public string MaintOrg { get; set; }

            [Field("CRAFT_ID")]
            public string CraftId { get; set; }

            [Field("CRAFT_DESC")]
            public string CraftDesc { get; set; }

            [Field("SALES_PART_NO")]
            public string SalesPartNo { get; set; }

            [Field("SALES_PART_DESC")]
            public string SalesPartDesc { get; set; }

            [Field("HOURS")]
            public double Hours { get; set; }
        }

        /// <summary>
        /// Only Description and KEY_REFERENCE are tagged; LovSource and LovQuery have no column
        /// name.
        /// </summary>
        public class DocBoxLovValues
        {
            [Field("DESCRIPTION")]
            public string Description { get; set; }

            [Field("KEY_REFERENCE")]
            public string Key_Reference { get; set; }

            public LovSourceType LovSource { get; set; }

            public string LovQuery { get; set; }

            /// <summary>
            /// A row with a non-empty Key_Reference shows its Description. A row whose
            /// Key_Reference is null or empty shows LovSource's own text instead.
            /// </summary>
            public override string ToString()
            {
                if (!string.IsNullOrEmpty(Key_Reference))
                {
                    return Description;
                }
                else
                {
                    return LovSource.ToString();
                }
            }
        }

        /// <summary>
        /// MODIFIED_DATE is nullable, so a missing date stays null; DeviceId, as on
        /// ApprovalCurrentStep, has no tag.
        /// </summary>
        public class DocBoxMetadata : IDeviceInfo
        {
            [Field("PROFILE_ID")]
            public string PROFILE_ID { get; set; }

            [Field("DOCBOX_FOLDER_ID")]
            public string DOCBOX_FOLDER_ID { get; set; }

            [Field("DOCBOX_FOLDER_META")]
            public string DOCBOX_FOLDER_META { get; set; }

            [Field("MODIFIED_DATE")]
            public DateTime? MODIFIED_DATE { get; set; }

            public string DeviceId { get; set; }
        }

        public class Document
        {
            [Field("LU_NAME")]
            public string LU_NAME { get; set; }

            [Field("KEY_REF")]
            public string KEY_REF { get; set; }

            [Field("DOC_CLASS")]
            public string DOC_CLASS { get; set; }

            [Field("DOC_CLASS_DESC")]
            public string DOC_CLASS_DESC { get; set; }

            [Field("DOC_FORMAT")]
            public string DOC_FORMAT { get; set; }

            [Field("DOC_FORMAT_DESC")]
            public string DOC_FORMAT_DESC { get; set; }

            [Field("DOC_NO")]
            public string DOC_NO { get; set; }

            [Field("DOC_SHEET")]
            public string DOC_SHEET { get; set; }

            [Field("DOC_REV")]
            public string DOC_REV { get; set; }

            /// <summary>
            /// The DOCUMENT_STATE column is carried by the property DOCUENT_STATE, and callers must
            /// use that spelling.
            /// </summary>
            [Field("DOCUMENT_STATE")]
            public string DOCUENT_STATE { get; set; }

            [Field("TITLE")]
            public string TITLE { get; set; }

            [Field("APPLICATION")]
            public string APPLICATION { get; set; }

            [Field("FILE_STATE")]
            public string FILE_STATE { get; set; }

            [Field("FILE_EXTENTION")]
            public string FILE_EXTENTION { get; set; }

            [Field("DOC_TYPE")]
            public string DOC_TYPE { get; set; }

            [Field("LANGUAGE_CODE")]
            public string LANGUAGE_CODE { get; set; }

            [Field("FILE_NAME")]
            public string FILE_NAME { get; set; }

            [Field("VIEW_FILE")]
            public string VIEW_FILE { get; set; }

            [Field("ORIG_FILE_TIMESTAMP")]
            public string ORIG_FILE_TIMESTAMP { get; set; }

            [Field("VIEW_FILE_TIMESTAMP")]
            public string VIEW_FILE_TIMESTAMP { get; set; }

            /// <summary>
            /// The sizes are double and FAVORITE_COUNT is int, so unset values read as 0.
            /// </summary>
            [Field("ORIG_FILE_SIZE")]
            public double ORIG_FILE_SIZE { get; set; }

            [Field("VIEW_FILE_SIZE")]
            public double VIEW_FILE_SIZE { get; set; }

            [Field("FAVORITE_COUNT")]
            public int FAVORITE_COUNT { get; set; }

            /// <summary>
            /// SyncFilter and Search are tagged like plain fields but hold the nested object types
            /// declared below.
            /// </summary>
            [Field("SYNCFILTER")]
            public SynchronizationFilter SyncFilter { get; set; }

            [Field("SEARCH_PARAMETERS")]
            public SearchParameters Search { get; set; }

            [Field("KEY_REF_EO")]
            public string KeyRefEo { get; set; }

            [Field("KEY_REF_CN")]
            public string KeyRefCn { get; set; }

            public class SynchronizationFilter
            {
                /// <summary>
                /// DaysBack and DocState have no tags; DocState may hold several DocObjState flags
                /// at once.
                /// </summary>
                public int DaysBack { get; set; }

                public DocObjState DocState { get; set; }

                public bool CreatedByUser { get; set; }
            }

            /// <summary>
            /// Each value is a distinct bit, so states combine: Released | Preliminary is 5.
            /// Unknown is 0, the empty set, and HasFlag(Unknown) is true for any value.
            /// </summary>
            [Flags]
            public enum DocObjState
            {
                Unknown = 0,
                Released = 1,
                Approved = 2,
                Preliminary = 4
            }

            public class SearchParameters
            {
                public string SearchText { get; set; }

                public string Condition { get; set; }

                public bool SearchByAttributes { get; set; }

                public bool SearchByObjects { get; set; }

                public bool SearchByContents { get; set; }

                public bool SearchByDefault { get; set; }

                public bool SearchByKeyAttributes { get; set; }

                public int DaysBackward { get; set; }

                public string ApplicationType { get; set; }

                public string ReleaseLevel { get; set; }

                public string ConnectedObject { get; set; }

                /// <summary>
                /// Has no initializer, so it is null until assigned.
                /// </summary>
                public Dictionary<string, string> KeyRefDictionary { get; set; }
            }
        }

        /// <summary>
        /// Most property names repeat their tags; File_Name has no tag, and ErrorMessage maps
        /// ERRORMESSAGE.
        /// </summary>
        public class DocumentFileData
        {
            [Field("STATUS")]
            public string STATUS { get; set; }

            [Field("DOC_CLASS")]
            public string DOC_CLASS { get; set; }

            [Field("DOC_NO")]
            public string DOC_NO { get; set; }

            [Field("DOC_SHEET")]
            public string DOC_SHEET { get; set; }

            [Field("DOC_REV")]
            public string DOC_REV { get; set; }

            [Field("FILE_DATA")]
            public string FILE_DATA { get; set; }

            [Field("DOC_TYPE")]
            public string DOC_TYPE { get; set; }

            [Field("TITLE")]
            public string TITLE { get; set; }

            [Field("FILE_EXT_ORIGINAL")]
            public string FILE_EXT_ORIGINAL { get; set; }

            [Field("ORIGINAL_FILE_NAME")]
            public string ORIGINAL_FILE_NAME { get; set; }

            [Field("LOCAL_PATH")]
            public string LOCAL_PATH { get; set; }

            [Field("DOC_FORMAT")]
            public string DOC_FORMAT { get; set; }

            [Field("DOC_LANGUAGE")]
            public string DOC_LANGUAGE { get; set; }

            [Field("SET_STATE")]
            public string SET_STATE { get; set; }

            [Field("LU_NAME")]
            public string LU_NAME { get; set; }

            [Field("KEY_REF")]
            public string KEY_REF { get; set; }

            public string File_Name { get; set; }

            /// <summary>
            /// Only this property carries the GROUP_ID key.
            /// </summary>
            [Field("GROUP_ID")]
            public string GROUP_ID { get; set; }

            [Field("ERRORMESSAGE")]
            public string ErrorMessage { get; set; }

            /// <summary>
            /// A string, not a bool, defaulting to the text FALSE, so a new instance carries a
            /// value even if it is never set.
            /// </summary>
            [Field("SET_GROUP")]
            public string SET_GROUP { get; set; } = "FALSE";
        }

        /// <summary>
        /// Three string fields; EMP_NO is text here, so no numeric conversion applies.
        /// </summary>
        public class EmpNoCardAwareResource
        {
            [Field("EMP_NO")]
            public string EmpNo { get; set; }

            [Field("COMPANY_ID")]
            public string CompanyId { get; set; }

            [Field("CARD_NO")]
            public string CardNo { get; set; }
        }
}
