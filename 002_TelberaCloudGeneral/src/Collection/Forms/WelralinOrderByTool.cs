/*
 * Holds the serializable settings of an order-by tool. Only the [DataMember] properties take part
 * in data-contract serialization. Each initializer sets the value a fresh instance gets from
 * SetAddoTool for ToolType.AddoOrderBy. The class holds no logic and no shared state.
 */
using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    [DataContract]
    public class WelralinOrderByTool : IWelralinTool
    {
        #region Instance Variables

        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string ListOfItems { get; set; } = string.Empty;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;
        
        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public bool Visibility { get; set; } = true;

        #endregion



    }
}
