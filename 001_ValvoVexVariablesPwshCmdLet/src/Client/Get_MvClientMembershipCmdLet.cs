/*
 * Lists the hierarchy nodes the client belongs to. It sends a blocking GET and throws on any
 * non-success status. It then deserializes an array of AddHierarchyResponse and writes the
 * elements to the pipeline.
 */
using System.Collections;
using System.Management.Automation;
using System.Collections.Generic;
using System.Net.Http.Json;
using ValvoVex.Variables.Dto.Hierarchy;
using Newtonsoft.Json;

namespace ValvoVex.Variables.Pwsh.CmdLet.Client
{
    [Cmdlet(VerbsCommon.Get, "MvClientMembership",
     SupportsShouldProcess = false)]
    [OutputType(typeof(IEnumerable))]
    public class Get_MvClientMembershipCmdLet : DefaultCmdlet
    {
        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            Processing(() =>
            {
                var _url = $"{_baseUrl}/api/hierarchymembers/client";
                using var _response = _httpClient.GetAsync(_url).Result;
                _response.EnsureSuccessStatusCode();

                var _json = _response.Content.ReadAsStringAsync().Result;
                var _result = JsonConvert.DeserializeObject<AddHierarchyResponse[]>(_json);
                // Passing true sends each array element down the pipeline separately instead of as
                // one array object.
                WriteObject(_result, true);
            });
        }
    }
}
