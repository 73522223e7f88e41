using System.Diagnostics;
using System.Text.Json;

namespace ValvoVex;
static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        var root = AppContext.BaseDirectory;
        // Self-test is checked before the mutex, so it also runs while another instance holds it.
        if (args.Contains("--selftest")) return SelfTest(root);
        using var mutex = new Mutex(true, @"ValvoVex.SingleInstance", out var mine);
        // Another instance already owns the mutex; exit quietly with success.
        if (!mine) return 0;
        ApplicationConfiguration.Initialize();
        // Disposing the service when the message loop ends kills the helper process.
        using var service = new Service(root);
        if (!service.Start(out var error)) { MessageBox.Show("ValvoVex could not start: " + error, "ValvoVex"); return 1; }
        Application.Run(new MainForm(service, args.Contains("--background")));
        return 0;
    }
    static int SelfTest(string root)
    {
        var log = Path.Combine(root, "selftest.txt");
        try
        {
            using var service = new Service(root);
            if (!service.Start(out var error)) { File.WriteAllText(log, "start failed: " + error); return 2; }
            using var http = new HttpClient();
            http.DefaultRequestHeaders.Add("X-ValvoVex-Token", service.Token);
            var health = http.GetStringAsync($"http://127.0.0.1:{service.Port}/api/state").GetAwaiter().GetResult();
            var page = http.GetStringAsync($"http://127.0.0.1:{service.Port}/").GetAwaiter().GetResult();
            // Exit codes: 0 pass, 2 start failed, 3 unexpected content, 4 exception.
            bool ok = health.Contains("\"credits\"") && page.Contains("ValvoVex");
            File.WriteAllText(log, ok ? "OK service and UI respond" : "unexpected response");
            return ok ? 0 : 3;
        }
        catch (Exception e) { File.WriteAllText(log, e.ToString()); return 4; }
    }
}

sealed class Service : IDisposable
{
    readonly string _root; Process? _proc;
    public int Port { get; private set; }
    public string Token { get; private set; } = "";
    public Service(string root) => _root = root;
    public bool Start(out string error)
    {
        error = "";
        var python = Path.Combine(_root, "runtime", "python.exe");
        if (!File.Exists(python)) { error = "runtime missing"; return false; }
        var psi = new ProcessStartInfo(python, "-m valvovex") {
            WorkingDirectory = Path.Combine(_root, "app"), UseShellExecute = false, CreateNoWindow = true,
            RedirectStandardOutput = true, RedirectStandardError = true };
        _proc = Process.Start(psi);
        if (_proc == null) { error = "process did not start"; return false; }
        // Standard error is read and discarded so a full pipe cannot stall the helper.
        _proc.ErrorDataReceived += static (_, _) => { };
        _proc.BeginErrorReadLine();
        // Reading on a task bounds the wait to 30 seconds even if the helper never writes a line.
        // On timeout, Dispose still kills it.
        var line = Task.Run(() => _proc.StandardOutput.ReadLine()); if (!line.Wait(TimeSpan.FromSeconds(30))) { error = "service did not answer in time"; return false; }
        // Expects exactly "VALVOVEX_READY <port> <token>". A closed stream gives null, which fails
        // this check.
        var parts = (line.Result ?? "").Split(' '); if (parts.Length != 3 || parts[0] != "VALVOVEX_READY" || !int.TryParse(parts[1], out var p)) { error = "unexpected service output"; return false; }
        Port = p; Token = parts[2];
        // keep draining so verbose logs cannot block forever
        Task.Run(() => { while (_proc.StandardOutput.ReadLine() != null) { } });
        return true;
    }
    public void Dispose()
    {
        // Kill(true) ends the whole process tree; net48 has only Kill(), which ends the helper
        // alone. The helper may exit between the check and the kill, so errors are ignored.
#if NET
        try { var p = _proc; if (p != null && !p.HasExited) p.Kill(true); } catch { }
#else
        try { var p = _proc; if (p != null && !p.HasExited) p.Kill(); } catch { }
#endif
        _proc?.Dispose();
    }
}

sealed class MainForm : Form
{
    readonly Microsoft.Web.WebView2.WinForms.WebView2 _view = new() { Dock = DockStyle.Fill };
    readonly NotifyIcon _tray = new();
    bool _quit;
    public MainForm(Service service, bool background)
    {
        Text = "ValvoVex"; Width = 860; Height = 760; MinimumSize = new(560, 560);
        StartPosition = FormStartPosition.CenterScreen; BackColor = Color.White;
        Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath)!;
        Controls.Add(_view);
        _tray.Icon = Icon; _tray.Text = "ValvoVex"; _tray.Visible = true;
        var menu = new ContextMenuStrip();
        menu.Items.Add("Open ValvoVex", null, (_, _) => ShowMain());
        menu.Items.Add("Quit", null, (_, _) => { _quit = true; Close(); });
        _tray.ContextMenuStrip = menu;
        _tray.DoubleClick += (_, _) => ShowMain();
        // Zero opacity while minimized still lets Load run and start WebView2 without a visible
        // window.
        if (background) { ShowInTaskbar = false; WindowState = FormWindowState.Minimized; Opacity = 0; }

        Load += async (_, _) => {
            // WebView2 data goes under %LOCALAPPDATA%
            var userData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ValvoVex", "webview");
            var env = await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateAsync(null, userData);
            await _view.EnsureCoreWebView2Async(env);
            _view.CoreWebView2.Settings.AreDevToolsEnabled = false;
            _view.CoreWebView2.Settings.IsStatusBarEnabled = false;
            _view.CoreWebView2.NewWindowRequested += (_, e) => { e.Handled = true; // no popups; open links outside
                // Only absolute https links go to the default browser. Every other popup is
                // dropped.
                if (Uri.TryCreate(e.Uri, UriKind.Absolute, out var u) && u.Scheme == "https") Process.Start(new ProcessStartInfo(u.ToString()) { UseShellExecute = true }); };
            _view.Source = new Uri($"http://127.0.0.1:{service.Port}/");
            // Restores opacity and taskbar state so that a later ShowMain shows a normal window.
            if (background) { Hide(); Opacity = 1; ShowInTaskbar = true; } // first open is visible
        };
    }
    void ShowMain() { Show(); ShowInTaskbar = true; WindowState = FormWindowState.Normal; Activate(); }
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        // A user close only hides to the tray. Quit and non-user reasons such as shutdown really
        // close.
        if (!_quit && e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Hide(); return; }
        _tray.Visible = false; _tray.Dispose(); base.OnFormClosing(e);
    }
}
