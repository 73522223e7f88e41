/*
 * Deletes client jobs, chosen either by job id or by package id and revision. The parameter set
 * picks how the URL is built: the job id becomes a path segment, while package and revision go
 * through BuildParamUrl. It sends a blocking DELETE, throws on a non-success status and writes no
 * output.
 */
using ValvoVex.Variables.Dto.Jobs;
using System.Collections.Generic;
using System.Management.Automation;

namespace ValvoVex.Variables.Pwsh.CmdLet.Jobs
{
    [Cmdlet(VerbsCommon.Remove, "MvClientJob",
     SupportsShouldProcess = false, DefaultParameterSetName = JOB)]
    public class Remove_JobCmdLet : DefaultCmdlet
    {
        const string PACKAGE = "ByPackage";
        const string JOB = "ByJob";

        /// <summary>
        /// Binds from a piped value or from a piped object's Id property, for example a job written
        /// by Get-MvClientJobs.
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ParameterSetName = JOB)]
        [ValidateRange(ValidateRangeKind.Positive)]
        [Alias(nameof(HierarchyJobResponse.Id))]
        public int JobId { get; set; }

        [Parameter(Position = 1, Mandatory = true, ParameterSetName = PACKAGE, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateRange(ValidateRangeKind.Positive)]
        public int PackageId { get; set; }

        /// <summary>
        /// Revision 0 is accepted, as New-MvClientJob accepts it.
        /// </summary>
        [Parameter(Position = 2, Mandatory = true, ParameterSetName = PACKAGE, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateRange(ValidateRangeKind.NonNegative)]
        public int Revision { get; set; }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            Processing(() =>
            {
                var _url = $"{_baseUrl}/api/jobs/client";
                // With the default "ByJob" set, JobId 42 gives ".../api/jobs/client/42".
                if (ParameterSetName is JOB)
                {
                    _url += $"/{JobId}";
                }
                else
                {
                    // For example, PackageId 7 with Revision 0 passes the keys "PackageId" and
                    // "Revision" with the strings "7" and "0".
                    var dic = new Dictionary<string, string>
                    {
                        [nameof(PackageId)] = $"{PackageId}",
                        [nameof(Revision)] = $"{Revision}"
                    };
                    _url = BuildParamUrl(_url, dic);
                }

                using var _response = _httpClient.DeleteAsync(_url).Result;
                // A failed delete throws; a successful one produces nothing on the pipeline.
                _response.EnsureSuccessStatusCode();
            });
        }
    }
}
