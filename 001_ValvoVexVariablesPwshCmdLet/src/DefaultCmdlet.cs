using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Net.Http;
using ValvoVex.Variables.Exceptions;

namespace ValvoVex.Variables.Pwsh.CmdLet
{
    /// <summary>
    /// Base of every cmdlet: the server address, one HttpClient and the error handling.
    /// </summary>
    public abstract class DefaultCmdlet : PSCmdlet
    {
        protected const string BYId = "ById";
        protected const string BYNAME = "ByName";

        /// <summary>
        /// The ValvoVex server's base address, from the environment variable VALVOVEX_URL.
        /// </summary>
        protected readonly string? _baseUrl = Environment.GetEnvironmentVariable("VALVOVEX_URL")?.TrimEnd('/');

        protected static readonly HttpClient _httpClient = new HttpClient();

        /// <summary>
        /// Runs the action; any exception becomes a non-terminating error with every inner message.
        /// </summary>
        protected void Processing(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                WriteError(new ErrorRecord(new Exception(ex.AllMessages(), ex), GetType().Name, ErrorCategory.NotSpecified, _baseUrl));
            }
        }

        /// <summary>
        /// Appends the pairs to the url as an escaped query string.
        /// </summary>
        protected static string BuildParamUrl(string url, Dictionary<string, string> parameters)
        {
            var _query = string.Join("&", parameters.Select(p => $"{Uri.EscapeDataString(p.Key)}={Uri.EscapeDataString(p.Value)}"));
            return _query.Length == 0 ? url : $"{url}?{_query}";
        }
    }
}
