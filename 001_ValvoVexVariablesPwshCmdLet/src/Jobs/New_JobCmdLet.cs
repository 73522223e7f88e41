/*
 * Creates a job for a package revision, optionally tied to a policy. It overrides CreateRequest
 * and builds the whole request itself without calling the base. Any field added to the base
 * request must therefore be copied here as well. Posting and output are handled by the inherited
 * ProcessRecord.
 */
using System.Management.Automation;
using ValvoVex.Variables.Dto.Jobs;

namespace ValvoVex.Variables.Pwsh.CmdLet.Jobs
{
    [Cmdlet(VerbsCommon.New, "MvClientJob",
     SupportsShouldProcess = false)]
    [OutputType(typeof(HierarchyJobResponse))]
    public class New_JobCmdLet : JobCmdLet
    {
        [Parameter(Position = 1, Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        public int? PolicyId { get; set; } = null;

        /// <summary>
        /// Must be 1 or greater.
        /// </summary>
        [Parameter(Position = 2, Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateRange(ValidateRangeKind.Positive)]
        public int PackageId { get; set; }

        /// <summary>
        /// Revision 0 is allowed. The alias lets a piped object's PackageRevision property bind
        /// here.
        /// </summary>
        [Parameter(Position = 3, Mandatory = true,  ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [Alias(nameof(HierarchyJobRequest.PackageRevision))]
        [ValidateRange(ValidateRangeKind.NonNegative)]
        public int Revision { get; set; }

        /// <summary>
        /// Sets the package fields and copies the shared parameters one by one.
        /// </summary>
        protected override HierarchyJobRequest CreateRequest()
        {
            return new HierarchyJobRequest
            {
                PolicyId = PolicyId,
                PackageId = PackageId,
                PackageRevision = Revision,
                PackageSortOrder = SortOrder, 
                Progress = Progress, 
                JobState = JobState, 
                Text = Text, 
                PackageState = PackageState,
            };
        }
    }
}
