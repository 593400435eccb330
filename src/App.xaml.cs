/*
 * The application: opens the main window on start-up and builds its sections when the WebView2
 * runtime is installed; without the runtime it shows the error popup instead, whose every way out
 * ends the program. On exit the browser data folder next to the executable is removed.
 */
using System.Windows;
using JalsaLix.Models.Utilities;

namespace JalsaLix
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            WindowMain window = new WindowMain();
            window.Show();
            // The popup needs the view context the window sets up. The sections are built only
            // when the runtime exists, because their WebView2 controls fail without it.
            if (WebView2Helper.IsRuntimeAvailable())
            {
                window.OpenSections();
            }
            else
            {
                WebView2Helper.ShowErrorMessage();
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            WebView2Helper.RemoveTemporaryDirectory();
            base.OnExit(e);
        }
    }
}
