/*
 * A plain question of a RiskLibrary: text, a Seq number, yes and no option labels, and a mapping
 * field and text.
 */
namespace Telbera.MobileAction.DAL
{
    public partial class Question
    {
        public long Id { get; set; }
        public long LibraryId { get; set; }
        public string MapField { get; set; }
        public string QuestionText { get; set; }
        public int Seq { get; set; }
        public string OptionYes { get; set; }
        public string OptionNo { get; set; }
        public string MapText { get; set; }

        public virtual RiskLibrary RiskLibrary { get; set; }
    }
}
