/*
 * Opens the main window at startup and, when the program is launched with at least one
 * command-line argument, passes the first one to the window as a report path to load; any further
 * arguments are ignored.
 */
using System.Windows;

namespace Brimerel.QUASANIX.PRMBuilder.SurveyResultsImporter
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static string[] Args;
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            var main_window = new MainWindow();
            main_window.Show();
            if (e.Args.Length == 0)
            {
                return;
            }
            var report_path = e.Args[0];
            main_window.LoadReportExternally(report_path);
        }
    }
}
