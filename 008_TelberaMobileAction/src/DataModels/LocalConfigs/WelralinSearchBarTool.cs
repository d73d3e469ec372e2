/*
 * Describes a search bar tool as a data contract of settable properties with defaults and no
 * logic. Only members marked DataMember take part in data-contract serialization, each under its
 * property name, so renaming a property changes the name that stored data must carry.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using System.Runtime.Serialization;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    [DataContract]
    public class WelralinSearchBarTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string PlaceHolderText { get; set; } = string.Empty;

        [DataMember]
        public string ClearText { get; set; } = string.Empty;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public string BindingName { get; set; } = string.Empty;

        [DataMember]
        public string InOut { get; set; } = ToolDefault.DefaultInOut;

        [DataMember]
        public string ActionAppName { get; set; } = string.Empty;

        [DataMember]
        public string ActionPage { get; set; } = string.Empty;

        [DataMember]
        public string CountLabel { get; set; } = string.Empty;

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public bool Visibility { get; set; } = true;

        /// <summary>
        /// A double starting at 12 here, where the risk question and text box tools keep TextSize
        /// as a string.
        /// </summary>
        [DataMember]
        public double TextSize { get; set; } = 12;

        /// <summary>
        /// PageSize starts at 20 and MaxPage at 5; DisablePaging below is a separate flag that
        /// starts false.
        /// </summary>
        [DataMember]
        public int PageSize { get; set; } = 20;

        [DataMember]
        public int MaxPage { get; set; } = 5;

        [DataMember]
        public bool IsRequired { get; set; }

        [DataMember]
        public bool IsFreshCopy { get; set; }

        /// <summary>
        /// A bool here, unlike the short DbOption of the risk question and yes/no option tools.
        /// </summary>
        [DataMember]
        public bool DbOption { get; set; }

        [DataMember]
        public bool DisablePaging { get; set; }

        [DataMember]
        public bool IsFocus { get; set; }
    }

}
