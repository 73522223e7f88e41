/*
 * Gathers detail entries from all pipeline input and sends them to the service in one POST.
 * BeginProcessing sets the clear flag once, before any input. ProcessRecord appends one DetailDto
 * per input record to the shared body. EndProcessing posts that body and writes the details the
 * service returns. The body must be complete before EndProcessing runs, so nothing is sent while
 * records are still arriving.
 */
using System;
using ValvoVex.Variables.Dto.Hierarchy;
using Newtonsoft.Json;
using System.Management.Automation;
using System.Net.Http.Json;

namespace ValvoVex.Variables.Pwsh.CmdLet.Client
{
    [Cmdlet(VerbsCommon.Set, "MvClientDetails",
     SupportsShouldProcess = false)]
    public class Set_ClientDetailCmdLet : DefaultCmdlet
    {
        [Parameter(Position = 1, Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNull]
        public required string Name { get; set; }

        [Parameter(Position = 2, Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNull]
        public required string Value { get; set; }

        [Parameter(Position = 3, Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNull]
        public required string Category { get; set; }

        /// <summary>
        /// When no value is bound, SortOrder stays 0 in every entry.
        /// </summary>
        [Parameter(Position = 4, Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        public int SortOrder { get; set; }

        /// <summary>
        /// Clear is not bound from piped properties, so its value is fixed before BeginProcessing
        /// reads it.
        /// </summary>
        [Parameter(Position = 5, Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        public SwitchParameter Clear { get; set; }

        /// <summary>
        /// The body is shared across every record of one invocation and collects the entries until
        /// EndProcessing.
        /// </summary>
        private readonly HierarchyDetailRequest body = new HierarchyDetailRequest();

        protected override void BeginProcessing()
        {
            base.BeginProcessing();
            if (Clear)
            {
                body.clear = true;
            }
        }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            var _detail = new DetailDto
            {
                Name = Name,
                Category = Category,
                Value = Value,
                SortOrder = SortOrder
            };

            // For example, piping three objects that have Name, Value and Category properties adds
            // three entries, all sent in the single POST.
            body.details.Add(_detail);
        }

        protected override void EndProcessing()
        {
            base.EndProcessing();
            // Runs once, after all records, so the whole batch goes out in one call.
            Processing(SendDetails);
        }

        private void SendDetails()
        {
            var _url = $"{_baseUrl}/api/hierarchydetails/client";
            using var _response = _httpClient.PostAsJsonAsync(_url, body).Result;
            // The body is read before the status check so the server's text is still available if
            // the check throws.
            var _json = _response.Content.ReadAsStringAsync().Result;

            try
            {
                _response.EnsureSuccessStatusCode();
                var _result = JsonConvert.DeserializeObject<AddHierarchyResponse>(_json);

                WriteObject(_result?.Details, true);
            }
            catch (Exception ex)
            {
                // Puts the server's response text in the message and keeps the original exception
                // as the inner one.
                throw new Exception(_json, ex);
            }
        }
    }
}
