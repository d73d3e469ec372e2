/*
 * Holds back-end code, logic text and an action style for one PageColumn, which in turn keeps a
 * collection of its ColumnLogic entries.
 */
namespace Telbera.MobileAction.DAL
{
    public partial class ColumnLogic
    {
        public long Id { get; set; }
        public string BackEndCode { get; set; }
        public long ColumnId { get; set; }
        public string BackEndLogic { get; set; }
        public string ActionStyle { get; set; }
    
        public virtual PageColumn PageColumn { get; set; }
    }
}
