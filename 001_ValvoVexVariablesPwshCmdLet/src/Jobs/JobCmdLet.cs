/*
 * Base class for the cmdlets that post a job request. For each record, ProcessRecord asks the
 * virtual CreateRequest for a request, posts it as JSON and throws on a non-success status. It
 * then writes the single HierarchyJobResponse that comes back. Derived cmdlets add their own
 * parameters by overriding CreateRequest.
 */
using ValvoVex.Variables.Dto.Jobs;
using ValvoVex.Variables.Enums;
using Newtonsoft.Json;
using System.Management.Automation;
using System.Net.Http.Json;

namespace ValvoVex.Variables.Pwsh.CmdLet.Jobs
{
    public abstract class JobCmdLet : DefaultCmdlet
    {
        /// <summary>
        /// Defaults to 0 rather than null, so the request carries 0 when nothing is bound. The
        /// alias lets a piped object's PackageSortOrder property bind here.
        /// </summary>
        [Parameter(Position = 4, Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateRange(ValidateRangeKind.NonNegative)]
        [Alias(nameof(HierarchyJobRequest.PackageSortOrder))]
        public int? SortOrder { get; set; } = 0;

        /// <summary>
        /// Accepts 0 through 100 inclusive; null leaves progress unset in the request.
        /// </summary>
        [Parameter(Position = 5, Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateRange(0, 100)]
        public int? Progress { get; set; } = null;

        [Parameter(Position = 6, Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        public JobStatus? JobState { get; set; } = null;

        [Parameter(Position = 7, Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        public string? Text { get; set; } = null;

        [Parameter(Position = 8, Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        public ValvoVex.Variables.Enums.PackageState? PackageState { get; set; } = null;

        /// <summary>
        /// Maps only the parameters shared by all job cmdlets; overrides extend or replace this.
        /// </summary>
        protected virtual HierarchyJobRequest CreateRequest()
        {
            return new HierarchyJobRequest
            {
                Progress = Progress,
                JobState = JobState,
                Text = Text,
                PackageState = PackageState,
                PackageSortOrder = SortOrder
            };
        }

        

        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            Processing(() =>
            {
                var _url = $"{_baseUrl}/api/jobs/client";

                var _request = CreateRequest();
                using var _response = _httpClient.PostAsJsonAsync(_url, _request).Result;
                var _json = _response.Content.ReadAsStringAsync().Result;
                // A non-success status throws here, before any deserialization.
                _response.EnsureSuccessStatusCode();

                var _result = JsonConvert.DeserializeObject<HierarchyJobResponse>(_json);
                WriteObject(_result);
            });
        }
    }
}
