/*
 * Binds the window's text boxes, scan-rate combo box, export button and tool panel to the fields
 * of one static SurveyParams and to two static flags, then hands these to a MethodCreation that
 * does the export. The key-up handler recomputes the derived cycle time and experiment count and
 * re-checks whether export may be enabled. A scan-rate change only recomputes. Choosing a template
 * re-checks enabling. Export is enabled only when the instrument software check passes, a template
 * path is set and the five numeric boxes show no validation errors.
 */
using System.Windows;
using System.Windows.Input;
using System.Linq;
using System.Windows.Controls;
using Brimerel.QUASANIX.PRMBuilder.AssayRefinement;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.SurveyCreator
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Static, so every MainWindow instance shares the same parameters, flags and
        /// MethodCreation.
        /// </summary>
        private static SurveyParams survey_params = new SurveyParams();
        private static UIParameter<bool> tools_enabled = new UIParameter<bool>();
        private static UIParameter<bool> config_error_text = new UIParameter<bool>();
        
        private static MethodCreation method_creation;

        public MainWindow()
        {
            InitializeComponent();

            first_mass_text_box.DataContext = survey_params.FirstMass;
            last_mass_text_box.DataContext = survey_params.LastMass;
            isolation_width_text_box.DataContext = survey_params.IsolationWidth;
            lc_peak_width_sec_text_box.DataContext = survey_params.LCPeakWidthSec;
            points_per_peak_text_box.DataContext = survey_params.PointsPerPeak;
            actual_cycle_sec_text_box.DataContext = survey_params.CycleTimeSec;
            num_experiments_text_box.DataContext = survey_params.NumExperiments;
            scan_rate_kdasec_combo.DataContext = survey_params.ScanRate;
            method_template_file_name_text_box.DataContext = survey_params.MethodTemplateName;
            create_methods_button.DataContext = survey_params.IsEnabled;
            tool_dock_panel.DataContext = tools_enabled;
            // The tool panel starts enabled. MethodCreation clears this flag while an export runs
            // and sets it again when the export finishes.
            tools_enabled.Value = true;
            missing_software_textbox.DataContext = config_error_text;


            method_creation = new MethodCreation(progress_display, survey_params, tools_enabled);
            // Derived values are computed before the first enable check, so the cycle time and
            // experiment count boxes are filled in at startup.
            survey_params.UpdateVariableParams();
            IsEnabledExport();
        }

        private bool IsInstSoftwareInstalled()
        {
            return method_creation.IsEnabled();
        }

        private bool IsValid(DependencyObject obj)
        {
            // The dependency object is valid if it has no errors and all
            // of its children (that are dependency objects) are error-free.
            return !Validation.GetHasError(obj) &&
                LogicalTreeHelper.GetChildren(obj).OfType<DependencyObject>().All(IsValid);
        }

        /// <summary>
        /// Only these five boxes are checked for errors. The derived boxes, the combo box and the
        /// template name are not.
        /// </summary>
        private bool UIIsValid()
        {
            return IsValid(first_mass_text_box) &&
                 IsValid(last_mass_text_box) &&
                 IsValid(isolation_width_text_box) && 
                 IsValid(lc_peak_width_sec_text_box) &&
                 IsValid(points_per_peak_text_box);
        }

        private void IsEnabledExport()
        {
            bool is_inst_soft = IsInstSoftwareInstalled();
            method_template_file_name_text_box.IsEnabled = is_inst_soft; 
            // True when the software check fails. It drives the missing-software text box.
            config_error_text.Value = !is_inst_soft;

            // An empty template path keeps export disabled even when the software check passes.
            bool is_valid = survey_params.MethodTemplateName.FullPath != string.Empty && is_inst_soft;
            survey_params.IsEnabled.Value = is_valid && UIIsValid();
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            survey_params.UpdateVariableParams();
        }

        private void submitSurveyButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Returns at once because the work runs on a background worker. A click while an
            // export is already running is ignored.
            method_creation.Export();
        }

        private void method_template_file_name_text_box_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The path may have changed in the dialog, so enabling is evaluated again afterwards.
            survey_params.MethodTemplateName.OpenFileDialog();
            IsEnabledExport();
        }

        private void TextBoxKeyUpEvent(object sender, KeyEventArgs e)
        {
            survey_params.UpdateVariableParams();
            IsEnabledExport();
        }
    }
}
