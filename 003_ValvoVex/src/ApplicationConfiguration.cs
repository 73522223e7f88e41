internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        System.Windows.Forms.Application.EnableVisualStyles();
        // Must run before any form or control is created.
        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
#if NET
        System.Windows.Forms.Application.SetHighDpiMode(System.Windows.Forms.HighDpiMode.SystemAware);
#endif
    }
}
