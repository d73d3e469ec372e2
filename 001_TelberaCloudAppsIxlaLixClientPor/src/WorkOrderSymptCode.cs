/*
 * Pairs an ERR_SYMPTOM code with its description, matching the ErrSymptom field in FaultReport.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
    public class WorkOrderSymptCode
    {
        [Field("ERR_SYMPTOM")]
        public string ErrSymptom { get; set; }

        [Field("DESCRIPTION")]
        public string Description { get; set; }
    }
}
