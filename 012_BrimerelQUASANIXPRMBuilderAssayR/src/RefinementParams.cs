using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Brimerel.QUASANIX.PRMBuilder.Common;

using Brimerel.QUASANIX.Common.SignalProcessing;


namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    /// <summary>
    /// Filter thresholds, instrument choices and UI visibility for assay refinement; most fields
    /// read from and write back to the user settings store.
    /// </summary>
    public class RefinementParams
    {
        /// <summary>
        /// Each field pairs a getter and setter over one user setting, so a change in the UI lands
        /// in Properties.Settings.Default and is saved at once.
        /// </summary>
        public UIParameterWithUserSave<double> MinAbsArea = new UIParameterWithUserSave<double>(SaveSettings, () => Properties.Settings.Default.MinAbsArea, (x) => Properties.Settings.Default.MinAbsArea = x);
        public UIParameterWithUserSave<double> MinSignalToBackground = new UIParameterWithUserSave<double>(SaveSettings, () => Properties.Settings.Default.MinSignalToBackground, (x) => Properties.Settings.Default.MinSignalToBackground = x);
        public UIParameterWithUserSave<double> MinRelativeArea = new UIParameterWithUserSave<double>(SaveSettings, () => Properties.Settings.Default.MinRelativeArea, (x) => Properties.Settings.Default.MinRelativeArea = x);
        public UIParameterWithUserSave<double> MinTimeCorrelation = new UIParameterWithUserSave<double>(SaveSettings, () => Properties.Settings.Default.MinTimeCorrelation, (x) => Properties.Settings.Default.MinTimeCorrelation = x);
        public UIDoubleRangeWithUserSave RangeLCPeakWidthSec = new UIDoubleRangeWithUserSave(SaveSettings, () => Properties.Settings.Default.RangeLCPeakWidthSec, (x) => Properties.Settings.Default.RangeLCPeakWidthSec = x);
        public UIDoubleRangeWithUserSave RangeRetentionTimeMin = new UIDoubleRangeWithUserSave(SaveSettings, () => Properties.Settings.Default.RangeRetentionTimeMin, (x) => Properties.Settings.Default.RangeRetentionTimeMin = x);
        public UIParameterWithUserSave<int> MinGoodTransitions = new UIParameterWithUserSave<int>(SaveSettings, () => Properties.Settings.Default.MinGoodTransitions, (x) => Properties.Settings.Default.MinGoodTransitions = x);
        public UIParameterWithUserSave<double> LCPeakWidthSec = new UIParameterWithUserSave<double>(SaveSettings, () => Properties.Settings.Default.LCPeakWidthSec, (x) => Properties.Settings.Default.LCPeakWidthSec = x);
        public UIEnumWithUserSave<InstTimeUtils.ScanRate> ScanRate = new UIEnumWithUserSave<InstTimeUtils.ScanRate>(SaveSettings, () => Properties.Settings.Default.ScanRate, (x) => Properties.Settings.Default.ScanRate = x, Enum.GetNames(typeof(InstTimeUtils.ScanRate)));
        public UIEnumWithUserSave<InstTimeUtils.AnalyzerType> Analyzer = new UIEnumWithUserSave<InstTimeUtils.AnalyzerType>(SaveSettings, () => Properties.Settings.Default.Analyzer, (x) => Properties.Settings.Default.Analyzer = x, Enum.GetNames(typeof(InstTimeUtils.AnalyzerType)));
        public UIEnumWithUserSave<InstTimeUtils.Resolution> Resolution = new UIEnumWithUserSave<InstTimeUtils.Resolution>(SaveSettings, () => Properties.Settings.Default.Resolution, (x) => Properties.Settings.Default.Resolution = x, Enum.GetNames(typeof(InstTimeUtils.Resolution)));
        public UIEnumWithUserSave<InstTimeUtils.AcquisitionType> AcquisitionType = new UIEnumWithUserSave<InstTimeUtils.AcquisitionType>(SaveSettings, () => Properties.Settings.Default.AcquisitionType, (x) => Properties.Settings.Default.AcquisitionType = x, Enum.GetNames(typeof(InstTimeUtils.AcquisitionType)));
        public UIParameterWithUserSave<double> PointsPerPeak = new UIParameterWithUserSave<double>(SaveSettings, () => Properties.Settings.Default.PointsPerPeak, (x) => Properties.Settings.Default.PointsPerPeak = x);
        public UIParameterWithUserSave<double> AcquisitionWindowMin = new UIParameterWithUserSave<double>(SaveSettings, () => Properties.Settings.Default.AcquisitionWindowMin, (x) => Properties.Settings.Default.AcquisitionWindowMin = x);
        public UIDoubleRangeWithUserSave ScanRange = new UIDoubleRangeWithUserSave(SaveSettings, () => Properties.Settings.Default.AnalysisScanRange, (x) => Properties.Settings.Default.AnalysisScanRange = x);
        public UIParameterWithUserSave<int> MaxPeptidesPerProtein = new UIParameterWithUserSave<int>(SaveSettings, () => Properties.Settings.Default.MaxPepsPerProt, (x) => Properties.Settings.Default.MaxPepsPerProt = x);
        public UIParameterWithUserSave<bool> IsLoadBalanced = new UIParameterWithUserSave<bool>(SaveSettings, () => Properties.Settings.Default.IsLoadBalanced, (x) => Properties.Settings.Default.IsLoadBalanced = x);
        public UIParameterWithUserSave<bool> IsSingleChargePerPeptide = new UIParameterWithUserSave<bool>(SaveSettings, () => Properties.Settings.Default.IsSingleChargePerPeptide, (x) => Properties.Settings.Default.IsSingleChargePerPeptide = x);
        public UIParameterWithUserSave<bool> IsOptimizedScanRange = new UIParameterWithUserSave<bool>(SaveSettings, () => Properties.Settings.Default.IsOptimizedScanRange, (x) => Properties.Settings.Default.IsOptimizedScanRange = x);
        public UIParameterWithUserSave<double> MinDwellTimeMsec = new UIParameterWithUserSave<double>(SaveSettings, () => Properties.Settings.Default.MinDwellTimeMsec, (x) => Properties.Settings.Default.MinDwellTimeMsec = x);
        public UIParameterWithUserSave<int> MaxNumberTransitions = new UIParameterWithUserSave<int>(SaveSettings, () => Properties.Settings.Default.MaxNumberOfTransitions, (x) => Properties.Settings.Default.MaxNumberOfTransitions = x);
        public UIParameterWithUserSave<bool> CombineSmallDIAWindows = new UIParameterWithUserSave<bool>(SaveSettings, () => Properties.Settings.Default.CombineSmallDIAWindows, (x) => Properties.Settings.Default.CombineSmallDIAWindows = x);
        public UIParameterWithUserSave<bool> IsAcceptAllPrecursors = new UIParameterWithUserSave<bool>(SaveSettings, () => Properties.Settings.Default.IsAcceptAllPrecursors, (x) => Properties.Settings.Default.IsAcceptAllPrecursors = x);
        public UIParameterWithUserSave<bool> IsAbsoluteQuan = new UIParameterWithUserSave<bool>(SaveSettings, () => Properties.Settings.Default.IsAbsoluteQuan, (x) => Properties.Settings.Default.IsAbsoluteQuan = x);
        public UIParameterWithUserSave<bool> IsOptimizeAcquisitionWidths = new UIParameterWithUserSave<bool>(SaveSettings, () => Properties.Settings.Default.IsOptimizeAcquisitionWidths, (x) => Properties.Settings.Default.IsOptimizeAcquisitionWidths = x);
        public UIFileName ReportFileName = new UIFileName("Skyline Report (.csv)|*.csv", SaveSettings, () => Properties.Settings.Default.ReportName, (x) => Properties.Settings.Default.ReportName = x);
        public UIFileName MethodTemplateName = new UIFileName("Method Template (.meth)|*.meth*", SaveSettings, () => Properties.Settings.Default.MethodTemplateName, (x) => Properties.Settings.Default.MethodTemplateName = x);
        public SkylineRunnerPath SkylineRunnerPath = new SkylineRunnerPath();
        public UIParameterWithUserSave<string> OutputBaseName = new UIParameterWithUserSave<string>(SaveSettings, () => Properties.Settings.Default.OutputName, (x) => Properties.Settings.Default.OutputName = x);
        public ProteinPriorityFile ProteinPriorityFile = new ProteinPriorityFile("Protein Priority File (.csv)|*.csv", SaveSettings, () => Properties.Settings.Default.ProteinPriorityFile, (x) => Properties.Settings.Default.ProteinPriorityFile = x);
        /// <summary>
        /// Not tied to a user setting, so it is not persisted between sessions.
        /// </summary>
        public double ApexLCPeakWidthSec { get; set; }


        private static void SaveSettings() => Properties.Settings.Default.Save();

        //these parameters are specified in the method editing stage
        public UIParameter<double> CycleTimeSec = new UIParameter<double>();
        /// <summary>
        /// Set during method editing rather than loaded from user settings.
        /// </summary>
        public UIParameter<bool>   HasTMTMods = new UIParameter<bool>();
        public ModificationUtils.ModType TMTModType;

        public UIParameter<string> SelectedPrioritizedProteins { get; set; } = new UIParameter<string>();

        public void UpdatePrioritizedProteinsUI(int added_prots, int total_prioritized_prots, int added_precs)
        {
            // Example: 3 of 10 prioritized proteins with 7 precursors shows "3/10 Prots." over "7
            // Precs.".
            SelectedPrioritizedProteins.Value = string.Format("{0}/{1} Prots.\n{2} Precs.", added_prots, total_prioritized_prots, added_precs);
        }
        public void ClearPrioritizedProteins()
        {
            SelectedPrioritizedProteins.Value = "";
        }


        public DocumentMode   DocumentMode { get; set; }

        public bool IsExportingScanRange
        {
            get
            {
                // Scan range is exported for every non-molecule document; for molecules only when
                // the scan range is not optimized.
                return ((DocumentMode != DocumentMode.Molecule) || !IsOptimizedScanRange.Value);
            }
        }


        public string SkylineDocName { get; set; } = string.Empty;

        public string RTShiftsetName { get; set; } = string.Empty;

        public RawFiles RawFiles { get; set; } = new RawFiles();

        public bool AreAllFilesTDIA              { get; set; }

        public bool HasRepeatedScans             { get; set; }

        public bool IsGPF { get; set; }

        public bool HasMS3Scans { get; set; }

        public bool CanExportMethods { get; set; }

        public UIParameter<bool> IsDDA { get; set; } = new UIParameter<bool>();

        public double            EndTimeMin              { get; set; }

        public void UpdateVariableParams()
        {
            // Guards against dividing by zero; with a non-positive points-per-peak the previous
            // cycle time is kept. Example: 30 s peak width at 10 points gives a 3 s cycle.
            if (PointsPerPeak.Value > 0)
            {
                CycleTimeSec.Value = LCPeakWidthSec.Value / PointsPerPeak.Value;
            }
        }

        /// <summary>
        /// TMT handling applies only to MS3 acquisitions that carry TMT modifications.
        /// </summary>
        public bool ShouldHaveTMT() => HasTMTMods.Value && IsMS3;


        public bool IsGoodMS3Transition(TransitionMetric metric)
        {
            var t = metric.Transition;

            var has_mass_range = false;
            // With TMT in an MS3 run, a transition passes only if it carries the TMT mod,
            // regardless of its m/z.
            if (ShouldHaveTMT())
            {
                // only want to remove Y ions if the sequence has a TMT mod! otherwise we would never throw away peptides during porcine refinement
                has_mass_range = t.HasTMT;
            }
            else
            {
                //break into if statement, bc may want to expand to other molecule types besides peptides.
                // make sure we've moved down the isotopes if z = 1 :)
                has_mass_range = (DocumentMode.Molecule == this.DocumentMode || (t.ProductMz > t.PrecursorMz || t.ProductZ > 1));
            }

            // Outside TMT, molecule documents always pass; peptides need product m/z above
            // precursor m/z or a product charge above 1.
            return has_mass_range;
        }

        /// <summary>
        /// True if the transition has values in the acceptable range for all metrics being used. False, otherwise
        /// </summary>
        /// <param name="metric"></param>
        /// <returns></returns>
        public bool IsGoodTransition(TransitionMetric metric)
        {
            // All checks must pass; the MS3 check is evaluated only for MS3 acquisitions.
            // Short-circuiting stops at the first failing metric.
            return
                IsGoodAbsArea(metric)                &&
                IsGoodSignalToBackground(metric)     &&
                IsGoodRelArea(metric)                &&
                IsGoodCorr(metric)                   &&
                IsGoodLCPeakWidth(metric)            &&
                IsGoodRetentionTime(metric)          &&
                IsGoodTransitionMass(metric.Transition) &&
                (!IsMS3 || IsGoodMS3Transition(metric));
        }

        /// <summary>
        /// True if the transition fits in the instrument mass range. False otherwise.
        /// </summary>
        /// <param name="transition"></param>
        /// <returns></returns>
        public bool IsGoodTransitionMass(Transition transition)
        {
            // With an optimized scan range every product m/z is accepted, so ScanRange is not
            // consulted.
            if (IsOptimizedScanRange.Value)  // no chance of this being bad
            {
                return true;
            }
            
            Extent mass_range = this.ScanRange.Extent;
            // Both bounds are inclusive.
            return transition.ProductMz >= mass_range.Min && transition.ProductMz <= mass_range.Max;
        }

        public bool IsGoodPrecursor(List<TransitionMetric> transitions)
        {
            // The list is expected to hold only transitions already judged good; accept-all
            // overrides the count.
            return transitions.Count >= MinGoodTransitions.Value || IsAcceptAllPrecursors.Value;
        }

        /// <summary>
        /// True if the transition's AbsArea is good. False otherwise
        /// </summary>
        /// <param name="metric"></param>
        /// <returns></returns>
        public bool IsGoodAbsArea(TransitionMetric metric)
        {
            // Strictly greater, so a value equal to the threshold fails; the same holds for the
            // next three checks.
            return metric.Area > MinAbsArea.Value;
        }

        /// <summary>
        /// True if the transition's SignalToBackground is good. False otherwise
        /// </summary>
        /// <param name="metric"></param>
        /// <returns></returns>
        public bool IsGoodSignalToBackground(TransitionMetric metric)
        {
            return metric.SignalToBackground > MinSignalToBackground.Value;
        }

        /// <summary>
        /// True if the transition's RelativeArea is good. False otherwise
        /// </summary>
        /// <param name="metric"></param>
        /// <returns></returns>
        public bool IsGoodRelArea(TransitionMetric metric)
        {
            return metric.RelArea > MinRelativeArea.Value;
        }

        /// <summary>
        /// True if the trnsitions's TimeCorr is good. False otherwise
        /// </summary>
        /// <param name="metric"></param>
        /// <returns></returns>
        public bool IsGoodCorr(TransitionMetric metric)
        {
            return metric.CorrToMedian > MinTimeCorrelation.Value;
        }

        /// <summary>
        /// True if the transition's LCPeakWidthSec is good. False otherwise
        /// </summary>
        /// <param name="metric"></param>
        /// <returns></returns>
        public bool IsGoodLCPeakWidth(TransitionMetric metric)
        {
            // Inclusive at both ends, unlike the strict area and correlation thresholds.
            return metric.FullWidthSec >= RangeLCPeakWidthSec.Extent.Min && metric.FullWidthSec <= RangeLCPeakWidthSec.Extent.Max;
        }


        /// <summary>
        /// True if the transition's RetentionTime is good. False otherwise
        /// </summary>
        /// <param name="metric"></param>
        /// <returns></returns>
        public bool IsGoodRetentionTime(TransitionMetric metric)
        {
            return metric.RetentionTimeMin >= RangeRetentionTimeMin.Extent.Min && metric.RetentionTimeMin <= RangeRetentionTimeMin.Extent.Max;
        }

        /// <summary>
        /// Returns an instance of the AnalyzerType enum which is equivalent to the 
        /// value within the Analyzer Dropdown menu.
        /// </summary>
        /// <returns></returns>
        public InstTimeUtils.AnalyzerType GetAnalyzerType()
        {
            // No range check here, so an undefined analyzer value passes through as an unnamed
            // enum value.
            var analyzer_type = (InstTimeUtils.AnalyzerType)(Enum.ToObject(typeof(InstTimeUtils.AnalyzerType), this.Analyzer.Value));
            return analyzer_type;
        }

        /// <summary>
        /// Returns an instance of the AcquisitionType enum which is equivalent to the 
        /// value within the AcquisitionType slider menu.
        /// </summary>
        /// <returns></returns>
        public InstTimeUtils.AcquisitionType GetAcquisitionType()
        {
            var acquisition_type = (InstTimeUtils.AcquisitionType)(Enum.ToObject(typeof(InstTimeUtils.AcquisitionType), this.AcquisitionType.Value));
            // Rejects stored integers that do not name an AcquisitionType member rather than
            // returning an unnamed value.
            if (!Enum.IsDefined(typeof(InstTimeUtils.AcquisitionType), acquisition_type))
            {
                throw new InvalidOperationException(string.Format("{0} is not an underlying value of the AcquisitionType enumeration.", this.AcquisitionType.Value));
            }

            return acquisition_type;
        }

        /// <summary>
        /// Returns true if the AcquisitionType menu says we are a MS3-based experiment.
        /// </summary>
        public bool IsMS3
        {
            get
            {
                // Can throw InvalidOperationException through GetAcquisitionType, and so can
                // IsGoodTransition and DisplayMaxTransitions.
                var aq_type = GetAcquisitionType();
                return aq_type == InstTimeUtils.AcquisitionType.MS3;
            }
        }

        public bool IsTDIA => false;

        public bool DisplayMaxTransitions()
        {
            // The max-transitions option is shown for MS3 runs and for QQQ analyzers.
            return this.IsMS3 || GetAnalyzerType() == InstTimeUtils.AnalyzerType.Triple;
        }


        /// <summary>
        /// The visible items within the UI depend on the Analyzer drop-down option.
        /// <para>
        /// This function updates the state of the display based on the value within
        /// Analyzer dropdown.
        /// </para>
        /// </summary>
        public void SetAnalyzerVisibiltyState()
        {
            var analyzer_type    = this.GetAnalyzerType();
            var resolution_normal = analyzer_type == InstTimeUtils.AnalyzerType.Orbitrap;
            var double_scan_speed = analyzer_type == InstTimeUtils.AnalyzerType.Astral;
            var rate_normal       = analyzer_type == InstTimeUtils.AnalyzerType.LinearTrap;

            MaxNumberTransitions.IsVisible = DisplayMaxTransitions();
            Resolution.IsVisible           = resolution_normal;
            ScanRate.IsVisible             = rate_normal;
            IsOptimizedScanRange.IsVisible = rate_normal;
            // Dwell time is shown for every analyzer.
            MinDwellTimeMsec.IsVisible = true;

            var IsWideScanRangeNecessary = resolution_normal || double_scan_speed || (rate_normal && !IsOptimizedScanRange.Value);
            // Scan range is shown only for protein documents, even when the analyzer would need a
            // wide range.
            this.ScanRange.IsVisible = IsWideScanRangeNecessary && (DocumentMode == DocumentMode.Protein);
            // Only the linear trap analyzer keeps a non-MS2 acquisition type; every other analyzer is
            // forced back to MS2.
            if (!rate_normal)
            {
                AcquisitionType.Value = (int)InstTimeUtils.AcquisitionType.MS2;
            }

            // Runs after the forced MS2 reset so the offered modes match the selected analyzer.
            this.AcquisitionType.MyEnumArray = InstTimeUtils.AcquisitionModesForAnalyzer(analyzer_type);

        }
    }
}
