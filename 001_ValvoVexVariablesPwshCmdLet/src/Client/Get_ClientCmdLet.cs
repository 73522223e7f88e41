/*
 * Fetches the client's own hierarchy node from the service and writes it to the pipeline as one
 * PowerShell object. Inside the delegate given to Processing, it sends a blocking GET and throws
 * on any non-success status. It then reads a JSON array and keeps only its first element, copying
 * selected fields into note properties.
 */
using Newtonsoft.Json;
using System.Linq;
using System.Management.Automation;
using ValvoVex.Variables.Dto.Hierarchy;
using ValvoVex.Variables.Pwsh.Logic;

namespace ValvoVex.Variables.Pwsh.CmdLet.Client
{
	[Cmdlet(VerbsCommon.Get, "MvClient",
	 SupportsShouldProcess = false)]
	[OutputType(typeof(PSObject))]
	public class Get_ClientCmdLet : DefaultCmdlet
	{
		
		protected override void ProcessRecord()
		{
			base.ProcessRecord();

			Processing(() =>
			{
				var _url = $"{_baseUrl}/api/hierarchies/client";
				// Reading .Result blocks the cmdlet until the response arrives, so the record is
				// handled synchronously.
				using var _response = _httpClient.GetAsync(_url).Result;
				_response.EnsureSuccessStatusCode();

				var _json = _response.Content.ReadAsStringAsync().Result;
				// An empty array or a JSON null makes the result null, and nothing is written.
				var _result = JsonConvert.DeserializeObject<AddHierarchyResponse[]>(_json)?.FirstOrDefault();

				if (_result is not null)
				{
					var _psObject = new PSObject();

                    _psObject.Properties.Add(new PSNoteProperty("Name", _result.Name));
					// The node's HierarchyId is exposed under the shorter name "Id".
					_psObject.Properties.Add(new PSNoteProperty("Id", _result.HierarchyId));
					_psObject.Properties.Add(new PSNoteProperty("ParentId", _result.ParentId));
					_psObject.Properties.Add(new PSNoteProperty("BranchId", _result.BranchId));
					_psObject.Properties.Add(new PSNoteProperty("Path", _result.Path));
					// Details go out as a hashtable built by DetailsToHashTable rather than as the
					// raw detail objects.
					_psObject.Properties.Add(new PSNoteProperty("Details", _result.DetailsToHashTable()));

					WriteObject(_psObject);
				}
			});
		}
	}
}
