/*
 * Holds a back-end code, its logic text and an action style code, none of which starts as null.
 */
using Telbera.Cloud.General.Collection.Forms;

namespace Telbera.Cloud.General.Collection
{
    public class AddoBackEndItem
    {
        public string BackEndCode { get; set; } = string.Empty;
        public string BackEndLogic { get; set; } = string.Empty;
        /// <summary>
        /// Kept as text, starting from the string form of ActionTypes.None.
        /// </summary>
        public string ActionStyleCode { get; set; } = ActionTypes.None.ToString();
    }    
}
