/*
 * Provides a WPF window for refining an assay from a report. The constructor points each control's
 * DataContext at one parameter object held in static fields, builds the seven-metric histogram
 * charts and the instrument-time chart, and hands them with the parameters to ReportManagement.
 * ReportManagement then loads reports, redraws charts, syncs and exports methods. Control events
 * take one of two redraw paths: UpdateUserMetricsCharts for the metric histograms, or
 * UpdateAssayCharts for the instrument-time chart. A report comes either from the file text box or
 * from LoadReportExternally, which first connects a tool client. Closing the window shuts down the
 * whole application.
 */
using LiveCharts;
using LiveCharts.Configurations;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using LiveCharts.Wpf.Charts.Base;
using System;
using System.Windows;
using System.Windows.Controls;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Brimerel.QUASANIX.PRMBuilder.Common;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public partial class MainWindow : Window
    {
        // parameters that can be set
        private static RefinementParams refinement_params = new RefinementParams();
        // titles of the charts that may be user modified
        private static ChartTitles chart_titles = new ChartTitles();

        // parameters that control buttons, etc.
        private static UIParameter<bool> tools_enabled = new UIParameter<bool>();
        /// <summary>
        /// Starts true in the constructor; LoadReportExternally sets it false, so the report-file
        /// grid and reload button follow this one flag.
        /// </summary>
        private static UIParameter<bool> is_file_loader_visible = new UIParameter<bool>();
        /// <summary>
        /// Bound to the whole window, so the title shows this Value; LoadReportExternally fills it
        /// from the document's file name.
        /// </summary>
        private static UIParameter<string> window_title = new UIParameter<string>();

        /// <summary>
        /// Shared by the send button and the connection text block; it gets a process ID only when
        /// LoadReportExternally connects a client.
        /// </summary>
        private static SkylineProcessTracker skyline_process_tracker = new SkylineProcessTracker();

        /// <summary>
        /// Because these fields are static, every MainWindow instance shares them, and each new
        /// constructor run replaces the previous window's charts and manager.
        /// </summary>
        private static ChartsUserMetrics chart_user_metrics;
        private static ChartInstTime chart_inst_time;
        private static ReportManagement report_management;
        /// <summary>
        /// Stays null until LoadReportExternally runs, so the send-to-Skyline click and OnClosed
        /// both check it before use.
        /// </summary>
        private static SkylineTool.SkylineToolClient skyline_tool_client;

        public MainWindow()
        {
            // InitializeComponent must run first, because the named controls used below do not
            // exist until it creates them.
            InitializeComponent();
            // set all the datacontext bindings
            main_window.DataContext = window_title;
            skyline_file_grid.DataContext = is_file_loader_visible;
            // The flag is set after binding, so the file grid and reload button start visible.
            reload_button.DataContext = is_file_loader_visible; is_file_loader_visible.Value = true;
            tmt_mods_text_block.DataContext = refinement_params.HasTMTMods;
            trans_mode_text_block.DataContext = refinement_params.IsDDA;
            min_area_text_box.DataContext = refinement_params.MinAbsArea;
            min_signal_to_background_text_box.DataContext = refinement_params.MinSignalToBackground;
            min_rel_area_text_box.DataContext = refinement_params.MinRelativeArea;
            min_transition_corr_text_box.DataContext = refinement_params.MinTimeCorrelation;
            lc_peak_width_range_text_box.DataContext = refinement_params.RangeLCPeakWidthSec;
            retention_time_range_text_box.DataContext = refinement_params.RangeRetentionTimeMin;
            min_good_trans_text_box.DataContext = refinement_params.MinGoodTransitions;
            lc_peak_width_sec_text_box.DataContext = refinement_params.LCPeakWidthSec;
            scan_rate_kdasec_combo.DataContext = refinement_params.ScanRate;
            scan_rate_label.DataContext = refinement_params.ScanRate;
            analyzer_type_combo.DataContext = refinement_params.Analyzer;
            resolution_combo.DataContext = refinement_params.Resolution;
            resolution_label.DataContext = refinement_params.Resolution;
            acquisition_type_combo.DataContext = refinement_params.AcquisitionType;
            is_optimized_scan_range.DataContext = refinement_params.IsOptimizedScanRange;
            points_per_peak_text_box.DataContext = refinement_params.PointsPerPeak;
            actual_cycle_sec_text_box.DataContext = refinement_params.CycleTimeSec;
            acquisition_window_text_box.DataContext = refinement_params.AcquisitionWindowMin;
            report_file_name_text_box.DataContext = refinement_params.ReportFileName;
            scan_mass_text_box.DataContext = refinement_params.ScanRange;
            scan_range_label.DataContext = refinement_params.ScanRange;
            min_dwell_label.DataContext = refinement_params.MinDwellTimeMsec;
            min_dwell_text_box.DataContext = refinement_params.MinDwellTimeMsec;
            max_transitions_label.DataContext = refinement_params.MaxNumberTransitions;
            max_transitions_text_box.DataContext = refinement_params.MaxNumberTransitions;
            max_peps_per_prot.DataContext = refinement_params.MaxPeptidesPerProtein;
            is_opt_acq_window_check_box.DataContext = refinement_params.IsOptimizeAcquisitionWidths;
            is_load_balanced_checkbox.DataContext = refinement_params.IsLoadBalanced;
            is_single_charge_per_peptide_checkbox.DataContext = refinement_params.IsSingleChargePerPeptide;
            is_abs_quan_checkbox.DataContext = refinement_params.IsAbsoluteQuan;
            is_combine_dia_windows_check_box.DataContext = refinement_params.CombineSmallDIAWindows;
            // The control stays bound but starts hidden; this line does not decide when it is
            // shown again.
            refinement_params.CombineSmallDIAWindows.IsVisible = false;
            method_template_file_name_text_box.DataContext = refinement_params.MethodTemplateName;
            skylinerunner_text_box.DataContext = refinement_params.SkylineRunnerPath;
            output_base_name_text_box.DataContext = refinement_params.OutputBaseName;
            protein_priority_file_name_text_box.DataContext = refinement_params.ProteinPriorityFile;
            protein_priority_count_text_block.DataContext = refinement_params.SelectedPrioritizedProteins;
            is_accept_all_precs.DataContext = refinement_params.IsAcceptAllPrecursors;

            // connect the charts to the title parameters and put them into a list
            abs_area_text_box.DataContext = chart_titles.AbsAreaTitle;
            sigback_text_box.DataContext = chart_titles.SignalToBackgroundTitle;
            rel_area_text_box.DataContext = chart_titles.RelAreaTitle;
            corr_text_box.DataContext = chart_titles.CorrTitle;
            lc_text_box.DataContext = chart_titles.LCPeakWidthTitle;
            retention_time_text_box.DataContext = chart_titles.RetentionTimeTitle;
            num_good_precursors_text_box.DataContext = chart_titles.NumPrecursorsTitle;
            inst_time_text_box.DataContext = chart_titles.InstTimeTitle;

            // The tool panel's DataContext is the same tools_enabled object passed to
            // ReportManagement below, so the manager can enable or disable the whole panel.
            tool_dock_panel.DataContext = tools_enabled; tools_enabled.Value = true;

            // Runs after every parameter is bound and before the charts and manager are built, so
            // they are created with the variable parameters already updated.
            refinement_params.UpdateVariableParams();
            // create and pass into report management the ui descriptions so that error messages can be issued 
            // and set tools_enabled if needed, tools_enabled enables all buttons in the use process
            chart_user_metrics =
                new ChartsUserMetrics(
                    abs_area_hist_chart, signal_to_noise_hist_chart, rel_area_hist_chart, corr_hist_chart,
                    lc_peak_width_hist_chart, retention_time_hist_chart, num_transitions_hist_chart);
            // create the assay charts and update them from the user metrics and the settings
            chart_inst_time = new ChartInstTime(inst_time_series_chart);

            // ReportManagement receives the window itself, the shared parameters, the flag, both
            // charts, the titles, the load-balance checkbox and the progress display, and it
            // drives them from then on.
            report_management = new ReportManagement(
                    this,
                    refinement_params, // this has parameters
                    tools_enabled,
                    chart_user_metrics, // the histograms that the user uses to set some of the parameters and get the filter success
                    chart_inst_time, // the metrics based chart where the user can set the instrument parameters
                    chart_titles, // the chart titles that let the user know what's going on
                    is_load_balanced_checkbox, // so that we can turn off the gantt chart if needed
                    progress_display
                );
            // The button and the connection text both bind to the tracker, so they change together
            // when SetProcessID is called.
            send_to_skyline_button.DataContext = skyline_process_tracker;
            skyline_connection_text_block.DataContext = skyline_process_tracker;

            // These two calls must follow the creation of report_management, because
            // CheckForInstalledInstrument calls into it and would hit a null reference if run
            // earlier.
            SetAnalyzerUIVisibility();
            CheckForInstalledInstrument();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Gives ReportManagement a turn before the window goes away; nothing here cancels the
            // close.
            report_management.OnClosing();
        }

        private void CheckForInstalledInstrument()
        {
            // Stores whether the method-building software is installed, then immediately applies
            // the combined export rule.
            refinement_params.CanExportMethods = report_management.IsThoriumSWInstalled();
            CheckForCanUseMethodExport();
        }

        private void CheckForCanUseMethodExport()
        {
            // Export needs both conditions. For example, with the software installed but a
            // non-LinearTrap analyzer selected, the template box is disabled and shows the
            // message.
            if (refinement_params.CanExportMethods && refinement_params.GetAnalyzerType() == InstTimeUtils.AnalyzerType.LinearTrap)
            {
                refinement_params.MethodTemplateName.EnableAndClear(); refinement_params.MethodTemplateName.IsEnabled = true;
            }
            else
            {
                refinement_params.MethodTemplateName.DisableAndShowMessage("Select Iontrap Analyzer and Install Stellar Software to Enable Method File Creation");
                refinement_params.MethodTemplateName.IsEnabled = false;
            }
        }

        /// <summary>
        /// Called after the window has closed; it ends the application and then disposes the tool
        /// client only when the client exists and its process is still running.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            Application.Current.Shutdown();  // shutsdown the program because we have started it as a window, not as a dialog
            // disconnect from Skyline, don't exit
            if (skyline_tool_client != null && WindowHelper.IsRunning(skyline_tool_client.GetProcessId()))
                skyline_tool_client.Dispose(); // close connection
        }

        #region updating the charts

        /// <summary>
        /// Only Return triggers work; other keys pass through untouched. The sender is cast to
        /// DependencyObject so ControlCheck can read its validation state.
        /// </summary>
        private void TextBoxKeyDownEventTransitionMetrics(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // Invalid entries return without redrawing. The binding already pushes each valid
                // keystroke, but the charts redraw only on Return with a valid value.
                if (!ControlCheck.IsValid((DependencyObject)sender)) return;
                report_management.UpdateUserMetricsCharts();
            }
        }

        /// <summary>
        /// Same Return-and-validate pattern as the metrics handler, but it redraws only the assay
        /// charts.
        /// </summary>
        private void TextBoxKeyDownEventInstTime(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                if (!ControlCheck.IsValid((DependencyObject)sender)) return;
                report_management.UpdateAssayCharts();
            }
        }

        /// <summary>
        /// Any combo box wired to this handler redraws the assay charts on every selection change,
        /// with no validity check.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            report_management.UpdateAssayCharts();
        }

        /// <summary>
        /// A change to charge handling changes which precursors pass, so the metric histograms are
        /// redrawn rather than the assay charts.
        /// </summary>
        private void is_single_charge_per_peptide_checkbox_Checked(object sender, RoutedEventArgs e)
        {
            report_management.UpdateUserMetricsCharts();
        }

        private void update_assay_charts_for_checkbox(object sender, RoutedEventArgs e)
        {
            report_management.UpdateAssayCharts();
        }


        #endregion

        #region window file operations

        // called from PRM Builder 
        public void LoadReportExternally(string report_name, string skyline_connection, string skyline_doc_name)
        {
            // Replaces any earlier client held in the static field without disposing it here.
            skyline_tool_client = new SkylineTool.SkylineToolClient(skyline_connection, "PRM Refiner");
            // now fill the skyline tracker with information
            skyline_process_tracker.SetProcessID(skyline_tool_client.GetProcessId());
            report_management.SetSkylineToolClient(skyline_tool_client);

            refinement_params.ReportFileName.SetPath(report_name);
            refinement_params.SkylineDocName = skyline_doc_name;
            report_management.LoadReport();

            // Runs after the report is loaded and uses the connected client to fill the runner
            // path.
            refinement_params.SkylineRunnerPath.CheckAroundProcessAndSet(skyline_tool_client);

            is_file_loader_visible.Value = false;

            // Only the file name becomes the title; for example, "data/assay.sky" gives
            // "assay.sky".
            window_title.Value = System.IO.Path.GetFileName(skyline_doc_name);
        }

        private void report_file_name_text_box_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // LoadReport runs straight after the dialog, whatever the dialog returns, so it always
            // reloads the path ReportFileName then holds.
            refinement_params.ReportFileName.OpenFileDialog(); // the NEW report file 
            report_management.LoadReport();
        }

        private void reload_button_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Re-reads the current ReportFileName, so edits to the file on disk are picked up
            // without choosing it again.
            report_management.LoadReport(); // this reloads the report
        }


        private void method_template_file_name_text_box_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only stores the chosen template; nothing is redrawn, because the template matters
            // only when methods are exported.
            refinement_params.MethodTemplateName.OpenFileDialog();
        }

        private void send_to_skyline_button_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Nothing happens, and no message is shown, unless a client was connected through
            // LoadReportExternally and the report is optimized.
            if (skyline_tool_client != null && report_management.IsOptimized)
            {
                report_management.SyncWithSkyline(); // this writes a replacement report
            }
        }

        private void create_methods_button_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Export also depends on IsOptimized; before that the click does nothing.
            if (report_management.IsOptimized)
                report_management.ExportMethod();
        }

        /// <summary>
        /// SkylineRunnerPath is cast to UIFileName here to reach OpenFileDialog.
        /// </summary>
        private void skylinerunner_text_box_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ((UIFileName)refinement_params.SkylineRunnerPath).OpenFileDialog();
        }

        /// <summary>
        /// Charts are redrawn only when a non-empty path is stored, so an empty result leaves the
        /// assay charts unchanged.
        /// </summary>
        private void protein_priority_file_name_text_box_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            refinement_params.ProteinPriorityFile.OpenFileDialog();
            if (!string.IsNullOrEmpty(((UIParameter<string>)refinement_params.ProteinPriorityFile).Value))
                report_management.UpdateAssayCharts();
        }

        /// <summary>
        /// Either Delete or Backspace clears the whole priority file name at once rather than
        /// editing a character, then redraws the assay charts without it.
        /// </summary>
        private void protein_priority_file_name_text_box_KeyDown
            (object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Delete || e.Key == System.Windows.Input.Key.Back)
            {
                refinement_params.ProteinPriorityFile.Clear();
                report_management.UpdateAssayCharts();
            }
        }


        #endregion

        #region instrument analyzer UI set up

        /// <summary>
        /// Any exception from the visibility update is shown to the user as a message box and then
        /// swallowed, so callers carry on with their redraws.
        /// </summary>
        private void SetAnalyzerUIVisibility()
        {
            try
            {
                refinement_params.SetAnalyzerVisibiltyState();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                return;
            }
        }

        /// <summary>
        /// The order matters: visibility is set for the new analyzer, the histograms are redrawn,
        /// and export eligibility is checked again, because it requires LinearTrap.
        /// </summary>
        private void analyzer_type_combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetAnalyzerUIVisibility();
            report_management.UpdateUserMetricsCharts();// changes in min resolution
            CheckForCanUseMethodExport();
        }

        /// <summary>
        /// The scan-range choice changes which analyzer fields are shown, and then the assay charts
        /// are redrawn.
        /// </summary>
        private void is_optimized_scan_ranges_Checked(object sender, RoutedEventArgs e)
        {
            SetAnalyzerUIVisibility();
            report_management.UpdateAssayCharts();
        }

        /// <summary>
        /// Accepting all precursors changes the filter results, so only the metric histograms are
        /// redrawn.
        /// </summary>
        private void is_accept_all_precs_Checked(object sender, RoutedEventArgs e)
        {
            report_management.UpdateUserMetricsCharts();
        }

        /// <summary>
        /// Visibility is updated first, so the fields match the new acquisition type. The TDIA
        /// branch then recomputes the targeted DIA information instead of just redrawing the
        /// histograms.
        /// </summary>
        private void acquisition_type_combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetAnalyzerUIVisibility();
            if (refinement_params.IsTDIA)
                report_management.ComputeTargetedDIAInfo(); // reload report for targeted DIA to avoid double counts of being targeted and DIA
            else
                report_management.UpdateUserMetricsCharts(); // changes in min resolution 
        }

        /// <summary>
        /// Wired as a change handler, so the histograms are redrawn both when the box is checked
        /// and when it is unchecked.
        /// </summary>
        private void is_abs_quan_checkbox_Changed(object sender, RoutedEventArgs e)
        {
            report_management.UpdateUserMetricsCharts();

        }

        #endregion



    }
}
