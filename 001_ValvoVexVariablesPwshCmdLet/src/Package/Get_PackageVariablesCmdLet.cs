/*
 * Fetches a package's variables by numeric id or by name. The parameter set decides which single
 * query key is passed to BuildParamUrl. It sends a blocking GET and throws on a non-success
 * status. The JSON object is then read into a SortedDictionary, so variables come out ordered by
 * key, and it is written as one object.
 */
using System.Collections;
using System.Management.Automation;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ValvoVex.Variables.Pwsh.CmdLet.Package
{
    [Cmdlet(VerbsCommon.Get, "MvPackageVariables",
     SupportsShouldProcess = false)]
    [OutputType(typeof(Hashtable))]
    public class Get_PackageVariablesCmdLet : DefaultCmdlet
    {
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ParameterSetName = BYId)]
        [ValidateNotNull]
        public int Id { get; set; }

        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ParameterSetName = BYNAME)]
        [ValidateNotNull]
        public virtual required string Name { get; set; }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            Processing(() =>
            {
                var _url = $"{_baseUrl}/api/variables/package";

                var kvp = new Dictionary<string, string>();
                // Exactly one branch runs, so the URL carries either "Name" or "Id", never both.
                if (ParameterSetName is BYNAME)
                {
                    kvp[nameof(Name)] = Name;
                }
                if (ParameterSetName is BYId)
                {
                    kvp[nameof(Id)] = Id.ToString();
                }

                _url = BuildParamUrl(_url, kvp);
                using var _response = _httpClient.GetAsync(_url).Result;
                _response.EnsureSuccessStatusCode();

                var _json = _response.Content.ReadAsStringAsync().Result;
                // Values stay as object, so nested JSON keeps the types Newtonsoft gives it.
                var _result = JsonConvert.DeserializeObject<SortedDictionary<string, object>>(_json);
                // Written without enumeration, so the caller receives the whole dictionary as one
                // object.
                WriteObject(_result);
            });
        }
    }
}
