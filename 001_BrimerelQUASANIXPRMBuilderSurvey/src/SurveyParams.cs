/*
 * Holds the survey's user inputs together with two derived values. Each input reads and writes its
 * value in application Settings through getter and setter delegates and saves through
 * Settings.Default.Save. UpdateVariableParams derives the cycle time from the LC peak width and
 * points per peak. It then derives how many separate experiments are needed so that all isolation
 * windows across the chosen mass range fit into one cycle.
 */
using System;
using System.Collections.Generic;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Brimerel.QUASANIX.PRMBuilder.SurveyCreator.Properties;

namespace Brimerel.QUASANIX.PRMBuilder.SurveyCreator
{
    public class SurveyParams
    {
        public UIParameterWithUserSave<double> FirstMass;
        public UIParameterWithUserSave<double> LastMass;
        public UIParameterWithUserSave<double> IsolationWidth;
        public UIParameterWithUserSave<double> LCPeakWidthSec;
        public UIEnumWithUserSave<InstTimeUtils.ScanRate> ScanRate;
        public UIParameterWithUserSave<double> PointsPerPeak;
        /// <summary>
        /// Cycle time and experiment count are computed, not saved to Settings.
        /// </summary>
        public UIParameter<double> CycleTimeSec;
        public UIParameter<int> NumExperiments;
        public UIFileName MethodTemplateName;
        public UIParameter<bool> IsEnabled;

        private static void SaveSettings()
        {
            Settings.Default.Save();
        }

        /// <summary>
        /// The scan time is always estimated over this fixed 200-1500 range, not over the user's
        /// first and last mass.
        /// </summary>
        private const double FirstAcquisitionMass = 200;
        private const double LastAcquisitionMass = 1500;

        /// <summary>
        /// Example: peak width 30 s with 10 points gives a 3 s cycle. Scan rate index 0 takes 42.5
        /// ms per scan, so ceil(3000 / 42.5) = 71 scans fit in a cycle. The range 400-1000 with
        /// width 4 needs ceil(600 / 4) = 150 scans, so there are ceil(150 / 71) = 3 experiments.
        /// </summary>
        public void UpdateVariableParams()
        {
            // When points per peak is zero or negative, the previous cycle time is kept.
            if (PointsPerPeak.Value > 0)
                CycleTimeSec.Value = LCPeakWidthSec.Value / PointsPerPeak.Value;
            var mass_range = LastMass.Value - FirstMass.Value;
            // When the mass range or the isolation width is not positive, NumExperiments keeps its
            // previous value.
            if ((mass_range > 0) && (IsolationWidth.Value > 0))
            {
                var time_per_scan_msec = ScanRateUtils.ScanRangeToTime(ScanRate.Value, LastAcquisitionMass - FirstAcquisitionMass);
                var max_scans_per_cycle = Math.Ceiling(CycleTimeSec.Value * 1000 / time_per_scan_msec);
                var num_scans_needed = Math.Ceiling(mass_range / IsolationWidth.Value);
                NumExperiments.Value = (int)Math.Ceiling(num_scans_needed / max_scans_per_cycle);
            }
        }

        public SurveyParams()
        {
            FirstMass = new UIParameterWithUserSave<double>(SaveSettings,
                () => Settings.Default.FirstMass,
                x => Settings.Default.FirstMass = x);
            LastMass = new UIParameterWithUserSave<double>(SaveSettings,
                () => Settings.Default.LastMass,
                x => Settings.Default.LastMass = x);
            IsolationWidth = new UIParameterWithUserSave<double>(SaveSettings,
                () => Settings.Default.IsolationWidth,
                x => Settings.Default.IsolationWidth = x);
            LCPeakWidthSec = new UIParameterWithUserSave<double>(SaveSettings,
                () => Settings.Default.LCPeakWidthSec,
                x => Settings.Default.LCPeakWidthSec = x);
            // Pairs each scan-rate value with the label string given here.
            ScanRate = new UIEnumWithUserSave<InstTimeUtils.ScanRate>(SaveSettings,
                () => Settings.Default.ScanRate,
                x => Settings.Default.ScanRate = x,
                new Dictionary<InstTimeUtils.ScanRate, string>
                {
                    {
                        InstTimeUtils.ScanRate.SR33KDaSec,
                        "33"
                    },
                    {
                        InstTimeUtils.ScanRate.SR67KDaSec,
                        "67"
                    },
                    {
                        InstTimeUtils.ScanRate.SR125KDaSec,
                        "125"
                    },
                    {
                        InstTimeUtils.ScanRate.SR200KDaSec,
                        "200"
                    }
                });
            PointsPerPeak = new UIParameterWithUserSave<double>(SaveSettings,
                () => Settings.Default.PointsPerPeak,
                x => Settings.Default.PointsPerPeak = x);
            CycleTimeSec = new UIParameter<double>();
            NumExperiments = new UIParameter<int>();
            // The first argument is a file dialog filter string in the standard
            // description|pattern form.
            MethodTemplateName = new UIFileName(
                        "Method Template (.meth)|*.meth*",
                        SaveSettings,
                        () => Settings.Default.MethodTemplateName, 
                        x => Settings.Default.MethodTemplateName = x);
            IsEnabled = new UIParameter<bool>();
        }

    }
}
