/*
 * Keeps the command-line arguments in the static Args field at startup; Args stays null when none
 * are given.
 */
using System.Windows;

namespace Brimerel.QUASANIX.PRMBuilder.SurveyCreator
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static string[] Args;
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (e.Args.Length == 0)
                return;
            Args = e.Args;
        }
    }

}
