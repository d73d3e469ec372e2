/*
 * Represents a supplier invoice proposal as an IApprovalItem and holds all of its tagged fields as
 * strings. AccountInformationFields uses the two separator constants to turn the packed
 * ACCOUNT_INFORMATION text into one dictionary per row. HasDefaultPhone and HasDefaultEmail test
 * the contact fields through the common extension methods. The three Is flags mark the item as a
 * proposal invoice, so code that handles mixed approval items can tell it apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbera.Common.Extensions;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
    public class ProposalInvoice : IApprovalItem
    {
        /// <summary>
        /// Rows are split on a comma followed by a space, so "A=1,B=2" without the space stays one
        /// row. Having no caret, it becomes one column with key "A" and value "1,B=2".
        /// </summary>
        public const string CfRowsSeparator = ", ";
        public const string CfColumnsSeparator = "^";
        /// <summary>
        /// These state strings are mixed case, while PurchaseOrder's status constants are upper
        /// case, so the two sets never match each other in a case-sensitive comparison.
        /// </summary>
        public const string StateApproved = "Authorize";
        public const string StateRejected = "Cancel";
        public const string StateWaiting = "Waiting";

        [Field("OBJID")]
        public string Objid { get; set; }

        [Field("OBJVERSION")]
        public string ObjVersion { get; set; }

        [Field("COMPANY")]
        public string Company { get; set; }

        [Field("INVOICE_ID")]
        public string InvoiceId { get; set; }

        [Field("PROPOSAL_ID")]
        public string ProposalId { get; set; }

        [Field("ROW_ID")]
        public string RowId { get; set; }

        [Field("SEQUENCE")]
        public string Sequence { get; set; }

        [Field("VOUCHER_COMPANY")]
        public string VoucherCompany { get; set; }

        [Field("AUTHORIZER_ID")]
        public string AuthorizerId { get; set; }

        [Field("AUTHORIZER_NAME")]
        public string AuthorizerName { get; set; }

        [Field("AUTHORIZATION_ROLE")]
        public string AuthorizationRole { get; set; }

        [Field("STATE")]
        public string State { get; set; }

        [Field("OBJECT_STATE")]
        public string Objstate { get; set; }

        /// <summary>
        /// Amounts and dates are kept as raw strings; nothing in this class parses them.
        /// </summary>
        [Field("DOM_AMOUNT")]
        public string DomAmount { get; set; }

        [Field("DATE_CREATED")]
        public string DateCreated { get; set; }

        [Field("CHANGE_DATE")]
        public string ChangeDate { get; set; }

        [Field("USER_ID")]
        public string UserId { get; set; }

        [Field("USER_ID_DESCRIPTION")]
        public string UserIdDescription { get; set; }

        [Field("APPROVAL_RULE_SOURCE")]
        public string ApprovalRuleSource { get; set; }

        [Field("APPROVAL_RULE")]
        public string ApprovalRule { get; set; }

        [Field("AUTOMATICALLY_AUTH")]
        public string AutomaticallyAuth { get; set; }

        [Field("EXCEPTION_MESSAGE")]
        public string EXCEPTION_MESSAGE { get; set; }

        [Field("SUPPLIER_NAME")]
        public string Supplier_Name { get; set; }

        [Field("DUE_DATE")]
        public string Due_Date { get; set; }

        [Field("CURRENCY")]
        public string Currency { get; set; }

        [Field("GROSS_CURR_AMOUNT")]
        public string Gross_Curr_Amount { get; set; }

        [Field("next_authorizer")]
        public string next_authorizer { get; set; }

        [Field("INVOICE_NO")]
        public string INVOICE_NO { get; set; }

        [Field("PO_REF_NUMBER")]
        public string PO_REF_NUMBER { get; set; }

        [Field("SupplierNo")]
        public string SupplierNo { get; set; }

        [Field("INVOICE_DATE")]
        public string INVOICE_DATE { get; set; }

        [Field("Note")]
        public string Note { get; set; }

        [Field("DEFAULT_PHONE")]
        public string DefaultPhone { get; set; }

        [Field("DEFAULT_EMAIL")]
        public string DefaultEmail { get; set; }

        [Field("ACCOUNT_INFORMATION")]
        public string AccountInformation { get; set; }

        [Field("REASON_NOTE")]
        public string ReasonNote { get; set; }

        [Field("PREVIOUS_APPROVERS")]
        public string PreviousApprovers { get; set; }

        /// <summary>
        /// Builds a new list on every read. Example: "A=1^B=2, A=3^C" splits into rows "A=1^B=2"
        /// and "A=3^C", which give {A:1, B:2} and {A:3}, because "C" has no "=". A null or empty
        /// AccountInformation gives an empty list, never null.
        /// </summary>
        public List<Dictionary<string, string>> AccountInformationFields
        {
            get
            {
                var result = new List<Dictionary<string, string>>();

                if (!string.IsNullOrEmpty(AccountInformation))
                {
                    // RemoveEmptyEntries drops the empty pieces left by doubled separators, so ",
                    // , " produces no rows at all.
                    var ai = AccountInformation.Split(new string[] { CfRowsSeparator }, StringSplitOptions.RemoveEmptyEntries);

                    var aiFields = ai.Select(row => row.Split(new string[] { CfColumnsSeparator }, StringSplitOptions.RemoveEmptyEntries));

                    var aiList = aiFields.Select(pairs => pairs.Select(i =>
                    {
                        // A column without "=" gives a null key and is skipped; for a key
                        // repeated in one row the first value is kept.
                        var t = i.IndexOf("=", StringComparison.OrdinalIgnoreCase);

                        // The key is the text before the first "=" and the value is the text after
                        // it. "A=" gives key "A" with a null value, and "=x" gives an empty key,
                        // which is kept because only null keys are filtered out.
                        var keyValueTuple = t > -1 && t < i.Length ? i.Remove(t) : null;
                        var valueTuple = t > -1 && t + 1 < i.Length ? i.Substring(t + 1) : null;

                        return new KeyValuePair<string, string>(keyValueTuple, valueTuple);
                    }).Where(i => i.Key != null).GroupBy(i => i.Key).ToDictionary(g => g.Key, g => g.First().Value));

                    result.AddRange(aiList);
                }

                return result;
            }
        }

        public bool HasDefaultPhone
        {
            get
            {
                // True only when the normalized number is non-empty, so a value that normalizes to
                // nothing counts as having no phone.
                return !string.IsNullOrEmpty(DefaultPhone.NormalizePhoneNumber());
            }
        }

        public bool HasDefaultEmail
        {
            get
            {
                // True only when the result of SafeTrim is non-empty.
                return !string.IsNullOrEmpty(DefaultEmail.SafeTrim());
            }
        }

        /// <summary>
        /// Of the three flags, only IsProposalInvoice returns true for this class.
        /// </summary>
        public bool IsApproval
        {
            get
            {
                return false;
            }
        }

        public bool IsProposalInvoice
        {
            get
            {
                return true;
            }
        }

        public bool IsPurchaseOrder
        {
            get
            {
                return false;
            }
        }
    }
}
