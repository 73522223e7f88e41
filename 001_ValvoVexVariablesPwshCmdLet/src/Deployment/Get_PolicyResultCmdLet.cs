/*
 * Reads the policy result set for the client. It sends a blocking GET and throws on any
 * non-success status. It then deserializes an array of PolicyResultsetResponse and writes the
 * elements to the pipeline one at a time.
 */
using System.Collections;
using System.Management.Automation;
using System.Collections.Generic;
using System.Net.Http.Json;
using ValvoVex.Variables.Dto.Deployment.http;
using Newtonsoft.Json;

namespace ValvoVex.Variables.Pwsh.CmdLet.Deployment
{
    [Cmdlet(VerbsCommon.Get, "MvClientPolicyResult",
     SupportsShouldProcess = false)]
    [OutputType(typeof(IEnumerable))]
    public class Get_PolicyResultCmdLet : DefaultCmdlet
    {
        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            Processing(() =>
            {
                var _url = $"{_baseUrl}/api/policies/resultset/client";
                using var _response = _httpClient.GetAsync(_url).Result;
                _response.EnsureSuccessStatusCode();

                var _json = _response.Content.ReadAsStringAsync().Result;
                var _result = JsonConvert.DeserializeObject<PolicyResultsetResponse[]>(_json);
                // With true, an empty array writes nothing, and each element becomes its own
                // pipeline object.
                WriteObject(_result, true);
            });
        }
    }
}
