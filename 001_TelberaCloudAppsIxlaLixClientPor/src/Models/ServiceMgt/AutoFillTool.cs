namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// The kind of an auto-filled risk evaluation element.
	/// </summary>
	public enum AutoFillTool
	{
		None,
		Activity,
		Element,
		Risk,
		RiskQuestion,
		RiskEvaluation,
		RiskElementControl,
		Question,
		QuestionOne,
		QuestionFive,
		YesNo,
		Evaluation,
		EvaluationResult,
		TextBox,
		Signature,
		SignatureImage,
		SignatureMultipleParty,
		GIFS
	}
}
