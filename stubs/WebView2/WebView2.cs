// Stand-in for the WebView2 browser control, whose runtime does not exist off Windows. It holds
// only the members that the desktop program calls: when Source is set, it fetches that page and
// shows its text. It renders nothing and raises no popups.
using System;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core
{
    public sealed class CoreWebView2Environment
    {
        // Completes later, as the real one does once its browser process has started.
        public static async Task<CoreWebView2Environment> CreateAsync(string? browserExecutableFolder, string? userDataFolder)
        {
            await Task.Yield();
            return new CoreWebView2Environment();
        }
    }

    public sealed class CoreWebView2Settings
    {
        public bool AreDevToolsEnabled { get; set; } = true;
        public bool IsStatusBarEnabled { get; set; } = true;
    }

    public sealed class CoreWebView2NewWindowRequestedEventArgs : EventArgs
    {
        public string Uri { get; } = "";
        public bool Handled { get; set; }
    }

    public sealed class CoreWebView2
    {
        public CoreWebView2Settings Settings { get; } = new();
#pragma warning disable CS0067 // a page of this stand-in never opens a popup
        public event EventHandler<CoreWebView2NewWindowRequestedEventArgs>? NewWindowRequested;
#pragma warning restore CS0067
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : TextBox
    {
        Uri? _source;

        public WebView2()
        {
            Multiline = true; ReadOnly = true; BorderStyle = BorderStyle.None; BackColor = System.Drawing.Color.White;
        }

        public CoreWebView2 CoreWebView2 { get; private set; } = null!;

        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment)
        {
            CoreWebView2 ??= new CoreWebView2();
            return Task.CompletedTask;
        }

        public Uri? Source
        {
            get => _source;
            set { _source = value; if (value != null) _ = ShowAsync(value); }
        }

        async Task ShowAsync(Uri uri)
        {
            try
            {
                using var http = new HttpClient();
                var html = await http.GetStringAsync(uri);
                var text = Regex.Replace(Regex.Replace(html, "<(script|style)[^>]*>.*?</\\1>|<[^>]+>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase), "[ \\t]*\\n\\s*", "\r\n");
                Text = WebUtility.HtmlDecode(text).Trim();
            }
            catch (Exception e) { Text = e.Message; }
        }
    }
}
