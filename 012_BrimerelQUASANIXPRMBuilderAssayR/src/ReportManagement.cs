/*
 * Runs the report workflow of the assay-refinement window: loading a report, computing
 * targeted-DIA neighbour information, exporting methods and syncing deletions to Skyline. Each
 * operation runs on a BackgroundWorker that is rebuilt for it. Results land in shared state that
 * feeds forward: AllPrecursors is refined into RefinedPrecursors, which UpdateAssayCharts splits
 * into OptimizedAcquisitions, and UpdateChartTitles then counts. Completion handlers reset the
 * progress display and re-enable tools, and on success rerun that chain.
 * SendSkylineFilteredLocators compares the assays with all evaluated transitions to choose the
 * Skyline elements to delete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.VisualBasic;
using System.Windows;
using System.Windows.Controls;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Brimerel.QUASANIX.MethodXMLInterface;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
	public class ReportManagement
	{
		/// <summary>
		/// Replaced by each InitializeWorker method. SetWindowWorkers points the progress reporter
		/// at the new instance.
		/// </summary>
		private BackgroundWorker _worker;

		private MainWindow _main_window;
		private SkylineTool.SkylineToolClient _skyline_tool_client;
		private RefinementParams _refinement_params;
		private ProgressReporter _progress_reporter;
		private UIParameter<bool> _tools_enabled;
		private ChartsUserMetrics _charts_user_metrics;
		private ChartInstTime _chart_inst_time;
		private ChartTitles _chart_titles;
		private CheckBox _is_load_balanced_checkbox;

		public List<Precursor> AllPrecursors { get; set; } = new List<Precursor>();
		public List<Precursor> RefinedPrecursors { get; set; } = new List<Precursor>();
		public List<List<Acquisition>> OptimizedAcquisitions = new List<List<Acquisition>>(); // array(assays)[list of acquisitions]
		private CreateMethods _create_methods = new CreateMethods();

		public ReportManagement(MainWindow main_window, RefinementParams refinement_params, UIParameter<bool> tools_enabled, ChartsUserMetrics charts_user_metrics, ChartInstTime chart_inst_time, ChartTitles chart_titles, CheckBox is_load_balanced_checkbox, ProgressDisplay progress_display)
		{
			_main_window = main_window;
			_refinement_params = refinement_params;
			_tools_enabled = tools_enabled;
			_charts_user_metrics = charts_user_metrics;
			_chart_inst_time = chart_inst_time;
			_chart_titles = chart_titles;
			_is_load_balanced_checkbox = is_load_balanced_checkbox;
			// _progress_reporter is still null at this point, so SetWindowWorkers does nothing
			// inside the next call. The reporter is then built around the load-report worker.
			_worker = new BackgroundWorker();
			InitializeWorkerLoadReport();
			_progress_reporter = new ProgressReporter(_worker, progress_display);
		}

		/// <summary>
		/// True only when the first assay holds at least one acquisition.
		/// </summary>
		public bool IsOptimized => (OptimizedAcquisitions.Count > 0 && OptimizedAcquisitions[0].Count > 0);

		public bool CanExportToSkyline => _create_methods.CanExportSkylineFile(_refinement_params);

		public void SetSkylineToolClient(SkylineTool.SkylineToolClient client)
		{
			_skyline_tool_client = client;
		}

		private void SetWindowWorkers()
		{
			if (_progress_reporter != null)
				_progress_reporter.Worker = _worker;
		}

		private void InitializeWorkerLoadReport()
		{
			_worker = new BackgroundWorker();
			SetWindowWorkers();
			_worker.WorkerReportsProgress = true;
			_worker.DoWork += worker_DoWorkLoadReport;
			_worker.ProgressChanged += worker_ProgressChanged;
			_worker.RunWorkerCompleted += worker_RunWorkerLoadReportCompleted;
			_worker.WorkerSupportsCancellation = true;
		}

		private void InitializeWorkerExportMethod()
		{
			_worker = new BackgroundWorker();
			SetWindowWorkers();
			_worker.WorkerReportsProgress = true;
			_worker.DoWork += worker_DoWorkExportMethod;
			_worker.ProgressChanged += worker_ProgressChanged;
			_worker.RunWorkerCompleted += worker_RunWorkerCompleted;
			_worker.WorkerSupportsCancellation = true;
		}

		private void InitializeWorkerSyncWithSkyline()
		{
			_worker = new BackgroundWorker();
			SetWindowWorkers();
			// This worker reports no progress and has no ProgressChanged handler.
			// SetDeletingTransitionsMessage switches the bar to indeterminate instead.
			_worker.WorkerReportsProgress = false;
			_worker.DoWork += worker_DoWorkSyncWithSkyline;
			_worker.RunWorkerCompleted += worker_RunWorkerCompleted;
			_worker.WorkerSupportsCancellation = true;
		}

		private void InitializeWorkerNeighborInfo()
		{
			_worker = new BackgroundWorker();
			SetWindowWorkers();
			_worker.WorkerReportsProgress = true;
			_worker.DoWork += worker_DoWorkSetNeighborInfo;
			_worker.ProgressChanged += worker_ProgressChanged;
			_worker.RunWorkerCompleted += worker_RunWorkerCompletedNeighborInfo;
			_worker.WorkerSupportsCancellation = true;
		}

		private void RunWorker()
		{
			// Starts only when the worker is idle and a report file name is set; otherwise the
			// call does nothing. Tools stay disabled until CompletedCommon turns them back on.
			if (!_worker.IsBusy && ((UIParameter<string>)_refinement_params.ReportFileName).Value != string.Empty)
			{
				_worker.RunWorkerAsync();
				_progress_reporter.ProgressDisplay.Visibility = Visibility.Visible;
				((UIParameter<bool>)_tools_enabled).Value = false;
			}
		}

		public void LoadReport()
		{
			InitializeWorkerLoadReport();
			RunWorker();
		}

		public void ExportMethod()
		{
			InitializeWorkerExportMethod();
			RunWorker();
		}

		public void SyncWithSkyline()
		{
			InitializeWorkerSyncWithSkyline();
			RunWorker();
		}

		public void OnClosing()
		{
			_create_methods.KillProcess();
		}

		public bool IsThoriumSWInstalled()
		{
			return _create_methods.GetMethodXML() != null;
		}

		/// <summary>
		/// Runs only when targeted DIA is selected and every file is targeted DIA; otherwise it
		/// does nothing. When neighbour information is needed, it is computed in the background and
		/// the charts are refreshed by that worker's completion handler.
		/// </summary>
		public void ComputeTargetedDIAInfo()
		{
			if (_refinement_params.IsTDIA && _refinement_params.AreAllFilesTDIA)
			{
				if (TargetedDIA.ShouldComputeInfo(AllPrecursors))
				{
					InitializeWorkerNeighborInfo();
					RunWorker();
				}
				else
				{
					UpdateUserMetricsCharts();
				}
			}
		}

		private void worker_DoWorkLoadReport(object sender, DoWorkEventArgs e)
		{
			var worker = sender as BackgroundWorker;
			// Runs off the UI thread. AllPrecursors is replaced only when the load was not
			// cancelled and returned at least one precursor, so an empty report keeps the earlier
			// data.
			var prec = Report.OpenReport(_refinement_params.ReportFileName.FullPath, _refinement_params, _progress_reporter);
			if (worker.CancellationPending)
			{
				e.Cancel = true;
			}
			else if (prec.Count > 0)
			{
				AllPrecursors = prec;
				double max_time_min = AllPrecursors.Max(x => x.MedianRTMin);
				// The range runs from 0 to 2.5% past the latest median retention time. The
				// invariant culture keeps '.' as the separator, so a maximum of 40 gives
				// "0.0-41.0".
				_refinement_params.RangeRetentionTimeMin.Value = FormattableString.Invariant($"0.0-{(max_time_min * 1.025):F1}");
				var mass_range = ModificationUtils.GetMassRangeForDocumentState(_refinement_params);
				_refinement_params.ScanRange.Value = FormattableString.Invariant($"{mass_range.FirstMass:F1}-{mass_range.LastMass:F1}");
				var peak_width_bounds = ChartBoundaryUtils.GetPeakWidthBounds(AllPrecursors);
				_refinement_params.RangeLCPeakWidthSec.Value = FormattableString.Invariant($"{peak_width_bounds.Min:F1}-{peak_width_bounds.Max:F1}");
				// The centre of the peak-width bounds sets both the current and the apex LC peak
				// width.
				_refinement_params.LCPeakWidthSec.Value = peak_width_bounds.Center;
				_refinement_params.ApexLCPeakWidthSec = peak_width_bounds.Center;
			}
		}

		private void worker_DoWorkExportMethod(object sender, DoWorkEventArgs e)
		{
			try
			{
				var worker = sender as BackgroundWorker;
				// Orbitrap analyzers need alignment data built before any files are exported.
				if (_refinement_params.GetAnalyzerType() == InstTimeUtils.AnalyzerType.Orbitrap)
				{
					AlignmentManagement.CreateAlignmentData(_refinement_params, _progress_reporter);
				}
				// The precursor export returns the path that the Skyline export later uses.
				var method_path = _create_methods.ExportPrecursorFiles(OptimizedAcquisitions, _refinement_params, _progress_reporter);
				_create_methods.ExportMethodFiles(OptimizedAcquisitions, _refinement_params, _progress_reporter);
				if (CanExportToSkyline)
				{
					_progress_reporter.ProgressDisplay.ProgressBar.IsIndeterminate = true;
					_create_methods.ExportSkylineFile(method_path, _refinement_params, _progress_reporter);
				}
				if (worker.CancellationPending)
				{
					e.Cancel = true;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void SetDeletingTransitionsMessage()
		{
			_progress_reporter.ProgressDisplay.ProgressBar.IsIndeterminate = true;
			_progress_reporter.ProgressDisplay.ProgressText.Value = "Deleting Transitions in Skyline";
		}

		private void worker_DoWorkSyncWithSkyline(object sender, DoWorkEventArgs e)
		{
			var worker = sender as BackgroundWorker;
			SetDeletingTransitionsMessage();
			SendSkylineFilteredLocatorsAndBringToFront();
			if (worker.CancellationPending)
			{
				e.Cancel = true;
			}
		}

		private void worker_DoWorkSetNeighborInfo(object sender, DoWorkEventArgs e)
		{
			var worker = sender as BackgroundWorker;
			if (AllPrecursors.Count > 0)
			{
				TargetedDIA.SetNeighborInformation(AllPrecursors, _refinement_params, _progress_reporter);
			}
			if (worker.CancellationPending)
			{
				e.Cancel = true;
			}
		}

		private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			_progress_reporter.ProgressDisplay.ProgressBar.Value = e.ProgressPercentage;
		}

		/// <summary>
		/// The display is reset and tools re-enabled whatever the outcome. A false return
		/// (cancelled or failed) tells callers to skip the chart refresh.
		/// </summary>
		private bool CompletedCommon(RunWorkerCompletedEventArgs e)
		{
			_progress_reporter.ProgressDisplay.Visibility = Visibility.Hidden;
			_progress_reporter.ProgressDisplay.ProgressBar.Value = 0.0;
			_progress_reporter.ProgressDisplay.ProgressBar.IsIndeterminate = false;
			_progress_reporter.ProgressDisplay.ProgressText.Value = string.Empty;
			((UIParameter<bool>)_tools_enabled).Value = true;
			_refinement_params.SetAnalyzerVisibiltyState();
			if (e.Cancelled || e.Error != null)
			{
				return false;
			}
			return true;
		}

		private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (CompletedCommon(e))
			{
				UpdateUserMetricsCharts();
			}
		}

		private void worker_RunWorkerLoadReportCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (CompletedCommon(e))
			{
				if (_refinement_params.IsTDIA)
				{
					ComputeTargetedDIAInfo();
				}
				else
				{
					UpdateUserMetricsCharts();
				}
			}
		}

		private void worker_RunWorkerCompletedNeighborInfo(object sender, RunWorkerCompletedEventArgs e)
		{
			// CompletedCommon returns false on cancel, so e.Cancelled is tested again here. A
			// cancelled neighbour computation sets AcquisitionType to 0 instead of refreshing.
			if (CompletedCommon(e) || e.Cancelled)
			{
				if (e.Cancelled)
				{
					((UIParameterWithUserSave<int>)_refinement_params.AcquisitionType).Value = 0;
				}
				else
				{
					UpdateUserMetricsCharts();
				}
			}
		}

		/// <summary>
		/// A precursor counts as heavy when its first transition carries the heavy label.
		/// Precursors with a null or empty transition list are left out.
		/// </summary>
		public List<Precursor> GetHeavyPrecursors(List<Precursor> precursors)
		{
			var prec_heavy = new List<Precursor>();
			foreach (var precursor in precursors)
			{
				var transitions = precursor.Transitions;
				if (transitions != null && transitions.Count > 0 && transitions.First().IsotopeLabelType == IsotopeLabelType.Heavy)
				{
					prec_heavy.Add(precursor);
				}
			}
			return prec_heavy;
		}

		public void UpdateUserMetricsCharts()
		{
			// Refines in order: user thresholds, then heavy-only for absolute quantitation, then
			// targeted-DIA isolation extents, and finally the charts. With no precursors loaded,
			// RefinedPrecursors keeps its previous contents.
			_refinement_params.UpdateVariableParams();
			if (AllPrecursors.Count > 0)
			{
				RefinedPrecursors = Metrics.RefinePrecursorsByUserParams(AllPrecursors, _refinement_params);

				if (_refinement_params.IsAbsoluteQuan.Value == true) // Handling absolute quan precursors. Changes the behavior of how assays are built
				{
					RefinedPrecursors = GetHeavyPrecursors(RefinedPrecursors);
				}

				if (_refinement_params.IsTDIA) // TDIA will add flanking ranges. We need to find these in the group of good precursors
				{
					TargetedDIA.SetPrecursorIsolationExtents(RefinedPrecursors, _refinement_params);
				}
				_charts_user_metrics.UpdateRefinedSet(_refinement_params, AllPrecursors, RefinedPrecursors);
				_charts_user_metrics.SetUserThresholds(_refinement_params);
				UpdateAssayCharts();
			}
		}

		public void UpdateAssayCharts()
		{
			_refinement_params.UpdateVariableParams();
			if (RefinedPrecursors.Count > 0)
			{
				// The load-balanced checkbox chooses between the best precursors per protein and a
				// plain split into assays. Both are built from the refined set, with all
				// precursors passed alongside.
				if (_is_load_balanced_checkbox.IsChecked.Value)
				{
					OptimizedAcquisitions = Metrics.RefinePrecursorsByBestPerProtein(RefinedPrecursors, AllPrecursors, _refinement_params);
				}
				else
				{
					OptimizedAcquisitions = Metrics.SplitPrecursorsIntoAssays(RefinedPrecursors, AllPrecursors, _refinement_params);
				}
				_chart_inst_time.Update(RefinedPrecursors, OptimizedAcquisitions, _refinement_params);
				UpdateChartTitles();
			}
		}

		public void UpdateChartTitles()
		{
			if (RefinedPrecursors.Count > 0)
			{
				if (RefinedPrecursors.Count > 0)
				{
					if (OptimizedAcquisitions.Count > 0 && OptimizedAcquisitions[0].Count > 0)
					{
						Metrics.CountGoodPrecursors(AllPrecursors, _refinement_params, _chart_titles);
						var num_proteins = Metrics.GroupPrecursorsByProtein(AllPrecursors).Count;
						// A set, so a protein found in several assays is counted once. P1
						// appearing in assays 1 and 2 adds 1.
						var num_proteins_optimized = new HashSet<string>();
						foreach (var acquisitions in OptimizedAcquisitions)
						{
							var protein = Metrics.GroupPrecursorsByProtein(acquisitions.SelectMany(x => x.Precursors).ToList()).Keys;
							foreach (var p in protein)
							{
								num_proteins_optimized.Add(p);
							}
						}
						var num_proteins_optimized_total = num_proteins_optimized.Count;
						// The last count passed is the number of precursors in the first assay
						// only.
						_chart_titles.SetPrecursorTitles(AllPrecursors.Count, RefinedPrecursors.Count, OptimizedAcquisitions.Count, OptimizedAcquisitions[0].Sum(x => x.Precursors.Count), num_proteins, num_proteins_optimized_total, _refinement_params.IsAbsoluteQuan.Value);
					}
				}
			}
		}

		/// <summary>
		/// Returns the keys of pep_dict that are also in the accepted set. The caller only checks
		/// whether the result is empty.
		/// </summary>
		private List<string> GetGoodPeptideLocators(Dictionary<string, Dictionary<string, bool>> pep_dict, HashSet<string> accepted_peptides)
		{
			var accepted_peptides_loc = new List<string>();
			foreach (var pep_loc in pep_dict)
			{
				var pep_string = pep_loc.Key;
				if (accepted_peptides.Contains(pep_string))
				{
					accepted_peptides_loc.Add(pep_string);
				}
			}
			return accepted_peptides_loc;
		}

		public void BringProcessToFront(int id)
		{
			// A process id of -1 from SendSkylineFilteredLocators falls through this check, unless
			// WindowHelper reports it as running.
			if (WindowHelper.IsRunning(id))
			{
				WindowHelper.BringProcessToFront(id);
			}
		}

		public void SendSkylineFilteredLocatorsAndBringToFront()
		{
			BringProcessToFront(SendSkylineFilteredLocators());
		}

		// Filters Skyline locators according to the transition evaluations
		public int SendSkylineFilteredLocators()
		{
			// Without a Skyline client nothing is deleted, and -1 is returned as the process id.
			if (_skyline_tool_client == null) { return -1; }

			// Convert OptimizedAcquisitions to List of PeptideLocators of Precursors that won't be deleted
			var opt_pep_loc = new HashSet<string>();
			foreach (var acquisitions in OptimizedAcquisitions)
			{
				foreach (var precursor in acquisitions.SelectMany(x => x.Precursors).ToList())
				{
					// Each kept precursor is identified by the peptide locator of its first
					// transition.
					opt_pep_loc.Add(precursor.Transitions.First().PeptideLocator);
				}
			}


			// Get Dict Transition Information: from the Sky file
			var prot_pep_trans_dict = new Dictionary<string, Dictionary<string, Dictionary<string, bool>>>();
			foreach (var precursor in AllPrecursors) // Assay stuff seems to filter out some precursors. Still want to send them to Skyline
			{
				var transition_metric = Metrics.GetTransitionIsGoodEvaluations(precursor, _refinement_params);
				foreach (var tm in transition_metric)
				{
					var prot_locator = tm.Transition.ProteinLocator;
					var pep_locator = tm.Transition.PeptideLocator;
					var trans_locator = tm.Transition.TransitionLocator;
					if (!prot_pep_trans_dict.ContainsKey(prot_locator))
					{
						prot_pep_trans_dict.Add(prot_locator, new Dictionary<string, Dictionary<string, bool>>());
					}
					if (!prot_pep_trans_dict[prot_locator].ContainsKey(pep_locator))
					{
						prot_pep_trans_dict[prot_locator].Add(pep_locator, new Dictionary<string, bool>());
					}
					// Dictionary.Add means a transition locator must appear only once per peptide;
					// a repeat throws.
					prot_pep_trans_dict[prot_locator][pep_locator].Add(trans_locator, tm.IsGood);
				}			
			}

			// Get List of protein locators to delete
			var prot_loc_delete = new List<string>();
			// Deletion works at three levels: a whole protein when none of its peptides is kept,
			// then a peptide that is not kept, then, inside kept peptides, each transition judged
			// not good. All locators share one list.
			foreach (var prot_pair in prot_pep_trans_dict)
			{
				var prot_loc = prot_pair.Key;
				var pep_dict = prot_pair.Value;
				var good_pep_list = GetGoodPeptideLocators(pep_dict, opt_pep_loc); // Check if it has any good peptides
				if (good_pep_list.Count == 0)
				{
					prot_loc_delete.Add(prot_loc);
				}
				else
				{
					foreach (var pep_pair in pep_dict)
					{
						var pep_loc = pep_pair.Key;
						var trans_dict = pep_pair.Value;
						if (!opt_pep_loc.Contains(pep_loc))
						{
							prot_loc_delete.Add(pep_loc); // peptide isn't here. Let's add it to the list to be deleted
						}
						else
						{
							foreach (var trans_pair in trans_dict)
							{
								if (!trans_pair.Value) // isGood is false. Let's delete it.
								{
									prot_loc_delete.Add((trans_pair.Key));
								}
							}
						}
					}
				}
			}

			// Send locators to Skyline to delete
			int ret = _skyline_tool_client.GetProcessId();
			// Deletions are sent only when the Skyline process is running. The id is returned
			// either way so the caller can bring the window to the front.
			if (WindowHelper.IsRunning(ret))
			{
				_skyline_tool_client.DeleteElements(prot_loc_delete.ToArray());
			}
			return ret;
		}
	}
}
