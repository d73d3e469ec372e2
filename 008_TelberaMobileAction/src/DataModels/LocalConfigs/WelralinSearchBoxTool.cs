/*
 * Describes a search box tool as a data contract of settable properties with defaults and no
 * logic. Each property is a DataMember named after the property, so stored data fills a member
 * only under that exact name. Beyond the fields it shares with the search bar, it adds list
 * settings for its items, a parent tool name and a button status pair.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using System.Runtime.Serialization;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    [DataContract]
    public class WelralinSearchBoxTool : IWelralinTool
    {
        #region Instance Variables

        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        /// <summary>
        /// Starts as the text "Text Box" rather than empty.
        /// </summary>
        [DataMember]
        public string DisplayText { get; set; } = "Text Box";

        [DataMember]
        public string PlaceHolderText { get; set; } = string.Empty;

        [DataMember]
        public string ActionAppName { get; set; } = string.Empty;

        [DataMember]
        public string ActionPage { get; set; } = string.Empty;

        [DataMember]
        public string BindingName { get; set; } = string.Empty;

        [DataMember]
        public string InOut { get; set; } = ToolDefault.DefaultInOut;

        /// <summary>
        /// Keep this spelling: the serialized member name is taken from it.
        /// </summary>
        [DataMember]
        public string SearhCriteria { get; set; } = string.Empty;

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public int ItemsCount { get; set; } = 5;

        [DataMember]
        public string ParentTool { get; set; } = string.Empty;

        /// <summary>
        /// A status name held as a string and paired with a bool that starts true; ButtonStatus and
        /// ButtonStatusValue below form the same kind of pair.
        /// </summary>
        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public string CountLabel { get; set; } = string.Empty;

        [DataMember]
        public bool Visibility { get; set; } = true;

        [DataMember]
        public double TextSize { get; set; } = 12;

        [DataMember]
        public bool IsRequired { get; set; }

        /// <summary>
        /// No initializer, so it starts at the enum's zero value; the send mail tool sets Center
        /// explicitly instead.
        /// </summary>
        [DataMember]
        public WelralinTextAlignment ToolAlignment { get; set; }

        /// <summary>
        /// Defaults to WelralinKeyboard.Default, the first enum member.
        /// </summary>
        [DataMember]
        public WelralinKeyboard Keyboard { get; set; }

        [DataMember]
        public bool SearchOnLoad { get; set; }

        [DataMember]
        public bool IsFreshCopy { get; set; }

        [DataMember]
        public int PageSize { get; set; } = 20;

        [DataMember]
        public int MaxPage { get; set; } = 5;

        [DataMember]
        public string ButtonStatus { get; set; } = string.Empty;

        [DataMember]
        public bool ButtonStatusValue { get; set; } = true;

        [DataMember]
        public bool DbOption { get; set; }

        [DataMember]
        public WelralinTextAlignment ItemAlignment { get; set; }

        /// <summary>
        /// No initializer, so it starts at 0, unlike ToolHeight's 40.
        /// </summary>
        [DataMember]
        public int ItemHeight { get; set; }

        [DataMember]
        public bool DisablePaging { get; set; }

        [DataMember]
        public bool IsFocus { get; set; }

        #endregion
    }
}
