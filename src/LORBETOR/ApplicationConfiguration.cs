namespace LORBETOR._4
{
    /// <summary>
    /// The application's WinForms start-up settings, as the WinForms project template makes them
    /// (visual styles and GDI+ text rendering); high-DPI mode is left to the .NET Framework 4.8 defaults.
    /// </summary>
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
