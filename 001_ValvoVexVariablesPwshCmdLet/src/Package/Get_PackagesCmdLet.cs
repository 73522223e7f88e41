/*
 * Lists the packages released to the client. It sends a blocking GET and throws on any non-success
 * status. It then deserializes an array of PackageReleaseResponse and writes each package to the
 * pipeline separately.
 */
using System.Collections;
using System.Management.Automation;
using ValvoVex.Variables.Dto.Package;
using Newtonsoft.Json;

namespace ValvoVex.Variables.Pwsh.CmdLet.Package
{
    [Cmdlet(VerbsCommon.Get, "MvClientPackages",
     SupportsShouldProcess = false)]
    [OutputType(typeof(IEnumerable))]
    public class Get_PackagesCmdLet : DefaultCmdlet
    {
        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            Processing(() =>
            {
                var _url = $"{_baseUrl}/api/packages/client";
                using var _response = _httpClient.GetAsync(_url).Result;
                _response.EnsureSuccessStatusCode();

                var _json = _response.Content.ReadAsStringAsync().Result;
                var _result = JsonConvert.DeserializeObject<PackageReleaseResponse[]>(_json);
                // Elements are streamed one by one; an empty array writes nothing.
                WriteObject(_result, true);
            });
        }
    }
}
