/*
 * Updates an existing job. It reuses the base request of shared parameters, adds the target JobId
 * and can reset the job's action. Posting and output come from the inherited ProcessRecord.
 */
using System.Management.Automation;
using Newtonsoft.Json;
using ValvoVex.Variables.Dto.Jobs;
using ValvoVex.Variables.Enums;

namespace ValvoVex.Variables.Pwsh.CmdLet.Jobs
{
    [Cmdlet(VerbsCommon.Set, "MvClientJob",
     SupportsShouldProcess = false)]
    [OutputType(typeof(HierarchyJobResponse))]
    public class Set_JobCmdLet : JobCmdLet
    {
        /// <summary>
        /// Nullable in type, but mandatory and validated as 1 or greater, so a bound value is
        /// always present.
        /// </summary>
        [Parameter(Position = 1, Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateRange(ValidateRangeKind.Positive)]
        public int? JobId { get; set; }

        [Parameter(Position = 9, Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        public SwitchParameter ResetJobAction { get; set; }

        protected override HierarchyJobRequest CreateRequest()
        {
            var _request = base.CreateRequest();
            _request.JobId = JobId;

            // Only with the switch is JobAction set to None; otherwise it stays at whatever the
            // request holds by default.
            if (ResetJobAction)
            {
                _request.JobAction = JobAction.None;
            }

            return _request;
        }
    }
}
