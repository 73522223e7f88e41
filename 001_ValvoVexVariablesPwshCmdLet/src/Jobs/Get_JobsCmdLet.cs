/*
 * Lists the client's jobs. It sends a blocking GET to the jobs endpoint and throws on any
 * non-success status. It then deserializes the body as a sequence of HierarchyJobResponse and
 * streams each job to the pipeline.
 */
using System.Collections;
using System.Management.Automation;
using System.Collections.Generic;
using ValvoVex.Variables.Dto.Jobs;
using Newtonsoft.Json;

namespace ValvoVex.Variables.Pwsh.CmdLet.Jobs
{
    [Cmdlet(VerbsCommon.Get, "MvClientJobs",
     SupportsShouldProcess = false)]
    [OutputType(typeof(IEnumerable<HierarchyJobResponse>))]
    public class Get_JobsCmdLet : DefaultCmdlet
    {
        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            Processing(() =>
            {
                var _url = $"{_baseUrl}/api/jobs/client";
                using var _response = _httpClient.GetAsync(_url).Result;
                _response.EnsureSuccessStatusCode();

                var _json = _response.Content.ReadAsStringAsync().Result;
                var _result = JsonConvert.DeserializeObject<IEnumerable<HierarchyJobResponse>>(_json);
                
                // Each job is written separately, so downstream cmdlets receive them one by one.
                WriteObject(_result, true);
            });
        }
    }
}
