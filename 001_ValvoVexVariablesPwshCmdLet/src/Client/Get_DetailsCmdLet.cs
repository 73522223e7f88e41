/*
 * Reads the client's hierarchy details and writes them as one table. It sends a blocking GET and
 * throws on a non-success status. It then deserializes an array of DetailDto and turns it into a
 * hashtable with DetailsToHashTable.
 */
using System.Collections;
using System.Management.Automation;
using Newtonsoft.Json;
using ValvoVex.Variables.Dto.Hierarchy;
using ValvoVex.Variables.Pwsh.Logic;

namespace ValvoVex.Variables.Pwsh.CmdLet.Client
{
    [Cmdlet(VerbsCommon.Get, "MvClientDetails",
     SupportsShouldProcess = false)]
    [OutputType(typeof(Hashtable))]
    public class Get_DetailsCmdLet : DefaultCmdlet
    {
        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            Processing(() =>
            {
                var _url = $"{_baseUrl}/api/hierarchydetails/client";
                using var _response = _httpClient.GetAsync(_url).Result;
                _response.EnsureSuccessStatusCode();

                var _json = _response.Content.ReadAsStringAsync().Result;
                var _result = JsonConvert.DeserializeObject<DetailDto[]>(_json);

                // A JSON null response skips the conversion and passes null to WriteObject.
                WriteObject(_result?.DetailsToHashTable(), true);
            });
        }
    }
}
