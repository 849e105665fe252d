/*
 * Shows every transition metric of every precursor ranked by value, and lets the user go from a
 * clicked metric point to that precursor's transitions and then to a plot of their chromatograms.
 * UpdatePrecursors and UpdateMetricFunc store the data and the metric selector, and UpdateChart
 * uses them to rebuild the ranked list and select the entry nearest the clicked x value. Choosing
 * a ranked entry fills the precursor grid through SetupPrecursorGrid. Choosing a row in that grid
 * calls PlotPrecursor. UpdatePrecursors must run before UpdateChart, because UpdateChart reads
 * _all_precursors without a null check.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System;
using Accord.Math;
using Brimerel.QUASANIX.Common.SignalProcessing;
using System.Windows.Media;
using Matrix = Accord.Math.Matrix;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement {
    /// <summary>
    /// Interaction logic for ChromWindow.xaml
    /// </summary>
    public partial class ChromWindow : Window {
        /// <summary>
        /// Keyed by precursor name; both selection handlers look precursors up here by their row's
        /// PrecursorName.
        /// </summary>
        private Dictionary<string, Precursor> _all_precursors;
        private Dictionary<string, Precursor> _refined_precursors;
        /// <summary>
        /// Stays null until UpdatePrecursors runs; the selection handlers skip all work while it is
        /// null.
        /// </summary>
        private RefinementParams _refinement_params = null;
        /// <summary>
        /// Maps a transition metric to the number that is ranked and shown; it is used only when
        /// UpdateChart or SetupPrecursorGrid next runs.
        /// </summary>
        private Func<TransitionMetric, double> _trans_to_metric_func = null;
        /// <summary>
        /// These four objects are bound once in the constructor and never reassigned, so updates
        /// must go through their properties for the bound controls to see them.
        /// </summary>
        private ChromMetricsCollection _chrom_metrics = new ChromMetricsCollection();
        private PrecursorRowCollection _precursor_rows = new PrecursorRowCollection();
        private UIParameter<string> metrics_panel_name = new UIParameter<string>();
        private UIParameter<string> precursor_panel_name = new UIParameter<string>();

        public ChromWindow() {
            InitializeComponent();
            metrics_panel_text_block.DataContext = metrics_panel_name;
            metrics_list_box.DataContext = _chrom_metrics;
            selected_precursor_panel_text_block.DataContext = precursor_panel_name;
            selected_precursor_list_box.DataContext = _precursor_rows;
        }

        /// <summary>
        /// Cancels the close and hides the window instead, so the same instance and its bindings
        /// and data can be shown again.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
            base.OnClosing(e);
            e.Cancel = true;
            Hide();
        }
        /// <summary>
        /// Plots only when the median retention time is positive; otherwise the chart is left as it
        /// was.
        /// </summary>
        private void PlotPrecursor(Precursor precursor, int selected_index = -1) {
            var target_indices_to_plot = new List<double[,]>();
            var decoy_indices_to_plot = new List<double[,]>();
            // The plotted range is one peak width on each side of the median time, for example 30
            // s gives 0.5 min, so a median of 20 min shows 19.5 to 20.5 min.
            var lc_peak_width_mins = _refinement_params.LCPeakWidthSec.Value / 60.0;
            var x_width_mins = 1 * lc_peak_width_mins;
            var target_center_rt = precursor.MedianRTMin;
            if (target_center_rt > 0.0) {
                var target_legends = new List<string>();
                var decoy_legends = new List<string>();
                var selected_target_indices = new HashSet<int>();
                var selected_decoy_indices = new HashSet<int>();
                var all_metrics = Metrics.GetTransitionIsGoodEvaluations(precursor, _refinement_params);
                for (int i = 0; i < all_metrics.Count; i++) {
                    var metric = all_metrics[i];
                    var rts = metric.Transition.RawTimesMin;
                    // Search results are clamped to the trace bounds; the matrix takes end - start
                    // rows from the times and intensities starting at start.
                    var start = Math.Max(0, Utilities.BinarySearch(target_center_rt - x_width_mins, rts));
                    var end = Math.Min(rts.Length - 1, Utilities.BinarySearch(target_center_rt + x_width_mins, rts));
                    var intensities = Matrix.Create(end - start, 2, 0.0);
                    Matrix.SetColumn(intensities, 0, Matrix.Get(rts, start, end));
                    Matrix.SetColumn(intensities, 1, Matrix.Get(metric.Transition.RawIntensities, start, end));
                    var legend = string.Format("m/z {0:F4}", metric.Transition.ProductMz);
                    // selected_index counts all evaluations, but the chart needs the position
                    // inside the good or bad list, so the current count of that list is recorded
                    // before the add; with good, bad, good and selected_index 2, target index 1 is
                    // highlighted.
                    if (metric.IsGood) {
                        if (selected_index == i) {
                            selected_target_indices.Add(target_indices_to_plot.Count);
                        }
                        target_indices_to_plot.Add(intensities);
                        target_legends.Add(legend);
                    }
                    else {
                        if (selected_index == i) {
                            selected_decoy_indices.Add(decoy_indices_to_plot.Count);
                        }
                        decoy_indices_to_plot.Add(intensities);
                        decoy_legends.Add(legend);
                    }
                }
                // Good transitions are drawn in blue with the true flag and the others in grey;
                // the precursor's median trace goes on top in dark red, and a vertical line marks
                // the median time.
                this.metric_chart.SetCommonSeries(target_indices_to_plot, target_legends, System.Windows.Media.Color.FromRgb(0, 0, 255), true, selected_target_indices);
                this.metric_chart.SetCommonSeries(decoy_indices_to_plot, decoy_legends, System.Windows.Media.Color.FromRgb(128, 128, 128), false, selected_decoy_indices);
                //plot median
                this.metric_chart.SetCommonSeries(new List<double[,]> { precursor.MedianTrace }, new List<string> { "Median" }, System.Windows.Media.Color.FromRgb(128, 0, 0), false, null);
                this.metric_chart.SetUserVerticalLine(target_center_rt);
            }
        }

        /// <summary>
        /// Builds one row per transition evaluation in evaluation order, with no sorting, so the
        /// tuple's Item1 is the same as the running row index here.
        /// </summary>
        private void SetupPrecursorGrid(Precursor precursor) {
            precursor_panel_name.Value = precursor.UniqueName;
            _precursor_rows.Rows.Clear();
            var precursor_rows = new List<Tuple<int, double, bool>>();
            var ms2_transition_metrics = Metrics.GetTransitionIsGoodEvaluations(precursor, _refinement_params);
            var original_line_index = 0;
            foreach (var ms2_transition_metric in ms2_transition_metrics) {
                // Each tuple holds the position, the metric value from _trans_to_metric_func
                // (which must already be set), and the good flag from the refinement params.
                precursor_rows.Add(new Tuple<int, double, bool>(original_line_index, this._trans_to_metric_func(ms2_transition_metric), _refinement_params.IsGoodTransition(ms2_transition_metric)));
                original_line_index += 1;
            }
            original_line_index = 0;
            var rows = new ObservableCollection<PrecursorRow>();
            foreach (Tuple<int, double, bool> sortby in precursor_rows) {
                // Relies on the i-th evaluation describing precursor.Transitions[i]; a shorter
                // Transitions list would throw here.
                var transition = precursor.Transitions[sortby.Item1];
                rows.Add(new PrecursorRow(precursor.UniqueName, transition.FragmentIon, sortby.Item1, original_line_index, transition.ProductMz, transition.ProductZ, sortby.Item2, sortby.Item3));
                original_line_index++;
            }
            // The whole collection is replaced, which raises a Rows change so the grid rebinds.
            _precursor_rows.Rows = rows;
        }

        private void metrics_list_box_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            var grid = sender as DataGrid;
            var metric = (ChromMetric)grid.SelectedItem;
            if (metric != null) {
                if (_all_precursors.ContainsKey(metric.PrecursorName) && _refinement_params != null) {
                    var precursor = _all_precursors[metric.PrecursorName];
                    SetupPrecursorGrid(precursor);
                    // Order is the transition's position within the precursor's TransitionMetrics,
                    // set in UpdateChart, and it is used here as the grid row to select.
                    _precursor_rows.SelectedIndex = metric.Order;
                    // Deferred through the dispatcher so the scroll runs after the new rows exist;
                    // UpdateLayout makes sure the selected item's row is generated before
                    // ScrollIntoView.
                    this.selected_precursor_list_box.Dispatcher.InvokeAsync(() => {
                        selected_precursor_list_box.UpdateLayout();
                        selected_precursor_list_box.ScrollIntoView(selected_precursor_list_box.SelectedItem);
                    });
                }
            }
        }

        private void selected_precursor_list_box_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            var grid = sender as DataGrid;
            var metric = (PrecursorRow)grid.SelectedItem;
            if (metric != null) {
                if (_all_precursors.ContainsKey(metric.PrecursorName) && _refinement_params != null) {
                    var precursor = _all_precursors[metric.PrecursorName];
                    // Highlights the trace at the row's Order when plotting.
                    PlotPrecursor(precursor, metric.Order);
                }
            }
        }

        public void UpdateMetricFunc(Func<TransitionMetric, double> metric_func) {
            _trans_to_metric_func = metric_func;
        }

        /// <summary>
        /// Only stores the new data; the visible lists change on the next UpdateChart or selection.
        /// </summary>
        public void UpdatePrecursors(List<Precursor> all_precursors, List<Precursor> refined_precursors, RefinementParams refinement_params) {
            _all_precursors = Report.PackagePrecursorsByName(all_precursors);
            _refined_precursors = Report.PackagePrecursorsByName(refined_precursors);
            _refinement_params = refinement_params;
        }


        /// <summary>
        /// pt.X is taken as a metric value. Every transition of every precursor is ranked by
        /// ascending metric, and the entry found by searching pt.X among the sorted values is
        /// selected and scrolled into view. metrics_panel_name is updated even when nothing else
        /// runs.
        /// </summary>
        public void UpdateChart(Point pt, string xaxis_name) {
            metrics_panel_name.Value = xaxis_name;
            if (_trans_to_metric_func != null && _all_precursors.Values.Count > 0) {
                var all_chrom_metrics = new List<ChromMetric>();
                foreach (var precursor in _all_precursors.Values) {
                    var transition_metric_index = 0;
                    foreach (var transition_metric in precursor.TransitionMetrics) {
                        all_chrom_metrics.Add(new ChromMetric(transition_metric_index++, precursor.UniqueName, this._trans_to_metric_func(transition_metric)));
                    }
                }
                // OrderBy is stable, so equal metrics keep the order of the precursor and
                // transition loop; Rank is then the 0-based position in this sorted list.
                all_chrom_metrics = all_chrom_metrics.OrderBy(x => x.Metric).ToList();
                var metrics = new System.Collections.ObjectModel.ObservableCollection<ChromMetric>();
                int i = 0;
                foreach (var x in all_chrom_metrics) {
                    x.Rank = i++;
                    metrics.Add(x);
                }
                _chrom_metrics.Metrics = metrics;
                var target_metric_values = _chrom_metrics.Metrics.Select(x => x.Metric).ToArray();
                // Clamped to valid rows: a search result of -1 becomes 0, and with three entries a
                // result of 3 becomes 2.
                var target_metric_index = Math.Max(0, Math.Min(_chrom_metrics.Metrics.Count - 1, Utilities.BinarySearch(pt.X, target_metric_values)));
                _chrom_metrics.SelectedIndex = target_metric_index;
                this.metrics_list_box.Dispatcher.InvokeAsync(() => {
                    metrics_list_box.UpdateLayout();
                    metrics_list_box.ScrollIntoView(metrics_list_box.SelectedItem);
                });
                metrics_list_box.Focus();
            }
        }

        private void Window_MouseLeave(object sender, MouseEventArgs e) {

        }
    }
}
