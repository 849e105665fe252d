using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Brimerel.QUASANIX.PRMBuilder.Common;

namespace Brimerel.QUASANIX.PRMBuilder.SurveyResultsImporter
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml: the import inputs, the scheme choice, the runner's
    /// output lines and progress.
    /// </summary>
    public partial class MainWindow : Window
    {
        private SkylineRunnerArgs skyline_runner_args = new SkylineRunnerArgs();
        private DIASchemeManager dia_scheme_manager = new DIASchemeManager();
        private ObservableCollection<LogEntry> log_entries = new ObservableCollection<LogEntry>();
        private UIParameter<bool> tools_enabled = new UIParameter<bool>();
        private RawFileDialog raw_file_dialog = new RawFileDialog();
        private Importer importer;

        public MainWindow()
        {
            InitializeComponent();

            // Each control's DataContext is a single parameter object, so the XAML bindings to
            // Value resolve against it.
            fasta_file_text_box.DataContext = skyline_runner_args.FASTAFile;
            pd_result_file_text_box.DataContext = skyline_runner_args.PDResultFile;
            skyline_output_text_box.DataContext = skyline_runner_args.SkylineOutputPath;
            raw_files_list_box.ItemsSource = skyline_runner_args.RawFileNames;
            skyline_runner_text_box.DataContext = skyline_runner_args.SkylineRunnerPath;
            dia_scheme_combo.DataContext = dia_scheme_manager.DIAUISchemes;
            custom_scheme_text_block.DataContext = dia_scheme_manager.CustomScheme;
            log_list_box.DataContext = log_entries;
            // The Importer disables the inputs while the runner works.
            tool_grid.DataContext = tools_enabled;
            tools_enabled.Value = true;

            importer = new Importer(progress_display, log_entries, tools_enabled);
        }

        /// <summary>
        /// Takes the search results file that the program was started with.
        /// </summary>
        public void LoadReportExternally(string report_path)
        {
            skyline_runner_args.PDResultFile.SetPath(report_path);
        }

        private void fasta_file_text_box_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            skyline_runner_args.FASTAFile.OpenFileDialog();
        }

        private void pd_result_file_text_box_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            skyline_runner_args.PDResultFile.OpenFileDialog();
        }

        private void raw_files_list_box_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            skyline_runner_args.RawFileNames = raw_file_dialog.OpenFileDialog();
            raw_files_list_box.ItemsSource = skyline_runner_args.RawFileNames;
        }

        private void skyline_runner_text_box_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            skyline_runner_args.SkylineRunnerPath.OpenFileDialog();
        }

        private void import_button_Click(object sender, RoutedEventArgs e)
        {
            // The output box's rule: a full path to a .sky in an existing folder.
            if (!ControlCheck.IsValid(tool_grid)) return;
            // With "Add..." chosen this asks for the scheme file; a cancelled dialog stops the import.
            skyline_runner_args.DIASchemeFileName = dia_scheme_manager.GetPathForDIAScheme();
            if (!dia_scheme_manager.IsSchemeConfigured())
            {
                MessageBox.Show("Select a DIA isolation scheme file");
                return;
            }
            importer.Import(skyline_runner_args);
        }

        private void stop_button_Click(object sender, RoutedEventArgs e)
        {
            importer.KillOpenProcess();
        }
    }
}
