/*
 * Holds one evaluation item of a RiskLibrary: question text and type, yes and no labels, mapping
 * field and text, back-end logic, element text, a Seq number and its own Guid. It carries more
 * than Question, which has no type, placeholder flag, logic, element text or Guid.
 */
using System;

namespace Telbera.MobileAction.DAL
{
    public partial class Evaluation
    {
        public long Id { get; set; }
        public long LibraryId { get; set; }
        public string MapField { get; set; }
        public string QuestionText { get; set; }
        public string EvaluationType { get; set; }
        public int Seq { get; set; }
        public bool PlaceHolderShow { get; set; }
        public string OptionYes { get; set; }
        public string OptionNo { get; set; }
        public string BackEndLogic { get; set; }
        public string ElementText { get; set; }
        public string MapText { get; set; }
        public System.Guid EvaluationGuidId { get; set; }

        public virtual RiskLibrary RiskLibrary { get; set; }
    }
}
