/*
 * Estimates the time one scan takes on a chosen analyzer from a SpeedArgs bundle.
 * CalculateSpeedMSec picks a per-analyzer function from a dictionary keyed by AnalyzerType. The
 * linear-trap entry, LITSpeed, then picks again by ActivationType, and all six of those functions
 * build on HCDSpeedFunc, which turns the scan rate into a per-Da cost through a second lookup
 * table. Orbitrap time comes from a resolution table, triple time from transitions times dwell,
 * and Astral time from dwell with a floor. The lookup tables and the acquisition-mode arrays are
 * static and shared by every caller.
 */
using System;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public static class InstTimeUtils
    {
        public enum AcquisitionType { MS2, MS3 };
        public enum Resolution { Res7k, Res15k, Res30k, Res50k, Res60k, Res120k, Res240k };
        public enum ScanRate { SR33KDaSec, SR67KDaSec, SR125KDaSec, SR200KDaSec};
        public enum AnalyzerType { LinearTrap, Astral, Orbitrap, Triple};
        public enum ActivationType { HCD, CID, HCDCID, CIDHCD, CIDCID, HCDHCD};

        /// <summary>
        /// Maps each of the four ScanRate values to its fixed name; only a value outside the enum,
        /// such as a cast integer, reaches the throw.
        /// </summary>
        public static string ConvertScanRateEnumToXMLModName(ScanRate scanRate)
        {
            if (scanRate == ScanRate.SR33KDaSec)
            {
                return "ScanRate_33";
            }
            if (scanRate == ScanRate.SR67KDaSec)
            {
                return "ScanRate_67";
            }
            if (scanRate == ScanRate.SR125KDaSec)
            {
                return "ScanRate_125";
            }
            if (scanRate == ScanRate.SR200KDaSec)
            {
                return "ScanRate_200";
            }

            throw new ArgumentException("No xml name defined yet for scan rate enum {0}", scanRate.ToString());
        }

        // The linear ion trap supports MS2 and MS3 as acquisition modes.
        // All other analyzers only support MS2.

        public static Array AcquisitionModesForAnalyzer(AnalyzerType analyzer_type)
        {
            // Returns one of two static arrays, so every caller gets the same instance and a
            // change to its elements is seen by all later callers.
            Array result;
            if (analyzer_type == AnalyzerType.LinearTrap)
            {
                result = IONTRAP_ACQUISITION_MODES; ;
            }
            else
            {
                result = OTHER_ANALYZER_ACQUISITION_MODES;
            }
            return result;
        }

        /// <summary>
        /// Cost per Da for each scan rate, named in msec; for example SR125KDaSec gives 0.008, so a
        /// 1000 Da range costs 8.0 before overheads. Every ScanRate value has an entry.
        /// </summary>
        private static Dictionary<ScanRate,double> idx_to_scan_rate_msecda = 
            new Dictionary<ScanRate, double>()
        {
            { ScanRate.SR33KDaSec, 30.0/1000.0 },
            { ScanRate.SR67KDaSec, 15.0/1000.0 },
            { ScanRate.SR125KDaSec, 8.0/1000.0 },
            { ScanRate.SR200KDaSec, 5.0/1000.0 }
        };

        /// <summary>
        /// Looks the rate up in the table above; the exception is reached only for values outside
        /// the enum.
        /// </summary>
        public static double GetScanSpeedMSecDa(ScanRate scan_rate)
        {
            if (idx_to_scan_rate_msecda.ContainsKey(scan_rate) == false)
            {
                throw new ApplicationException(
                                    string.Format("Scan rate {0} is invalid", scan_rate));
            }

            return idx_to_scan_rate_msecda[scan_rate];
        }

        /// <summary>
        /// Terms used by HCDSpeedFunc: the analysis overhead is added to the scan-range term before
        /// this floor is applied, and the injection overhead is added to the minimum dwell.
        /// </summary>
        private const double MINIMUM_TIME_MSEC_TH = 5.45;
        private const double HCD_ANALYSIS_OVERHEAD = 4.35;
        private const double HCD_INJECTION_OVERHEAD = 2.2;

        /// <summary>
        /// Orbitrap time per resolution setting, returned unchanged by OTSpeed; each Resolution
        /// value has an entry.
        /// </summary>
        private static Dictionary<Resolution, double> idx_to_resolution_speed_msec =
            new Dictionary<Resolution, double>()
        {
            { Resolution.Res7k , 25.0 },
            { Resolution.Res15k , 45.0 },
            { Resolution.Res30k , 90.0 },
            { Resolution.Res50k , 180.0 },
            { Resolution.Res60k , 360.0 },
            { Resolution.Res120k , 720.0 },
            { Resolution.Res240k , 1480.0 },
        };

        private static Array IONTRAP_ACQUISITION_MODES = 
            (new List<string>() { "MS2", "MS3" }).ToArray();

        private static Array OTHER_ANALYZER_ACQUISITION_MODES =
            (new List<string>() { "MS2" }).ToArray();

        /// <summary>
        /// Input bundle shared by all speed functions; each one reads only the fields it needs, for
        /// example OTSpeed reads only Resolution and TripleSpeed only NumTransitions and
        /// MinDwellMSec.
        /// </summary>
        public class SpeedArgs
        {
            public AnalyzerType Analyzer { get; set; } = AnalyzerType.LinearTrap;

            public ScanRate ScanRate { get; set; } = ScanRate.SR125KDaSec;
            public Resolution Resolution { get; set; } = Resolution.Res15k;
            /// <summary>
            /// No initializer, so it starts as HCD, the first enum member.
            /// </summary>
            public ActivationType ActivationType { get; set; }
            public int NumTransitions { get; set; } = 1;
            /// <summary>
            /// With the default range of 0 the scan term in HCDSpeedFunc reduces to the 4.35
            /// overhead, so the 5.45 floor wins.
            /// </summary>
            public double ScanRangeDa { get; set; } = 0;
            public double MinDwellMSec { get; set; } = 1.0;
            public double ActivationTime { get; set; } = 4.0;
        }

        /// <summary>
        /// Base linear-trap time: the larger of the floored scan term and the injection term. With
        /// SR125KDaSec, 1000 Da and 1.0 dwell, max(5.45, 0.008*1000+4.35 = 12.35) is 12.35; against
        /// 2.2+1.0 = 3.2 the result is 12.35.
        /// </summary>
        static double HCDSpeedFunc(InstTimeUtils.SpeedArgs args)
        {
            // Calculated HT speed
            double scan_speed_msec_da =
                InstTimeUtils.GetScanSpeedMSecDa(args.ScanRate);

            double lit_speed_1 = 
                Math.Max(MINIMUM_TIME_MSEC_TH, 
                        scan_speed_msec_da * args.ScanRangeDa + HCD_ANALYSIS_OVERHEAD);

            double lit_speed_2 = HCD_INJECTION_OVERHEAD + args.MinDwellMSec;

            return Math.Max(lit_speed_1,lit_speed_2);
        }

        const double CID_ANALYSIS_OVERHEAD = 5.65;

        /// <summary>
        /// Adds one activation period to the HCD base; with the example above and the default 4.0
        /// activation this is 16.35.
        /// </summary>
        static double CIDSpeedFunc(InstTimeUtils.SpeedArgs args)
        {
            double speed = HCDSpeedFunc(args) + args.ActivationTime;
            return speed;
        }

        /// <summary>
        /// Alternative lower bound used by the two CID-first modes: a fixed 10.0 plus activation
        /// and dwell, which is 15.0 with the defaults.
        /// </summary>
        static double CIDXXXInjectionTime(InstTimeUtils.SpeedArgs args)
        {
            double speed = 10.0 + args.ActivationTime + args.MinDwellMSec;
            return speed;
        }

        const double HCDMS3Time = 8.85;

        /// <summary>
        /// Takes the larger of the base plus activation plus the MS3 term and the injection bound;
        /// with the example numbers max(12.35+4+8.85 = 25.2, 15.0) is 25.2.
        /// </summary>
        static double CIDHCDSpeedFunc(InstTimeUtils.SpeedArgs args)
        {
            double speed_1 = HCDSpeedFunc(args) + args.ActivationTime + HCDMS3Time;
            double speed_3 = CIDXXXInjectionTime(args);

            return Math.Max(speed_1, speed_3);
        }

        /// <summary>
        /// Scales activation by NumTransitions and adds the CID analysis overhead; with one
        /// transition and the example numbers, 12.35+4+5.65 gives 22.0.
        /// </summary>
        static double HCDCIDSpeedFunc(InstTimeUtils.SpeedArgs args)
        {
            double speed = HCDSpeedFunc(args) + args.ActivationTime * args.NumTransitions + CID_ANALYSIS_OVERHEAD;
            return speed;
        }

        /// <summary>
        /// Like HCDCIDSpeedFunc but with one extra activation, then bounded below by the injection
        /// term: max(12.35+4*2+5.65 = 26.0, 15.0) is 26.0 for one transition.
        /// </summary>
        static double CIDCIDSpeedFunc(InstTimeUtils.SpeedArgs args)
        {
            double speed_1 = HCDSpeedFunc(args) + args.ActivationTime * (args.NumTransitions + 1) + CID_ANALYSIS_OVERHEAD;
            double speed_2 = CIDXXXInjectionTime(args);
            double speed_f = Math.Max(speed_1,speed_2);
            return speed_f;
        }

        /// <summary>
        /// HCD base plus the fixed MS3 term, 21.2 with the example numbers.
        /// </summary>
        static double HCDHCDSpeedFunc(InstTimeUtils.SpeedArgs args)
        {
            double speed = HCDSpeedFunc(args) + HCDMS3Time;
            return speed;
        }

        /// <summary>
        /// Dispatch table for LITSpeed; all six ActivationType values have an entry.
        /// </summary>
        static Dictionary<ActivationType, Func<InstTimeUtils.SpeedArgs, double>> _lit_speed_func_for_act_type = 
            new Dictionary<ActivationType, Func<InstTimeUtils.SpeedArgs, double>>()
        {
            { ActivationType.HCD , HCDSpeedFunc },
            { ActivationType.CID , CIDSpeedFunc },
            { ActivationType.CIDHCD , CIDHCDSpeedFunc },
            { ActivationType.HCDCID , HCDCIDSpeedFunc },
            { ActivationType.CIDCID , CIDCIDSpeedFunc },
            { ActivationType.HCDHCD , HCDHCDSpeedFunc },
        };

        /// <summary>
        /// Dispatches on ActivationType; the exception is reached only for a value outside the
        /// enum.
        /// </summary>
        public static double LITSpeed(InstTimeUtils.SpeedArgs args)
        {
            if (_lit_speed_func_for_act_type.ContainsKey(args.ActivationType)==false)
            {
                throw new ApplicationException(
                    string.Format("Activation type {0} is invalid", args.ActivationType));
            }

            return _lit_speed_func_for_act_type[args.ActivationType].Invoke(args);
        }

        /// <summary>
        /// Lookup behind OTSpeed; it throws only for a Resolution outside the enum.
        /// </summary>
        private static double GetResolutionSpeedMSec(Resolution resolution)
        {
            if (idx_to_resolution_speed_msec.ContainsKey(resolution)==false)
            {
                throw new ApplicationException(
                                    string.Format("Resolution {0} is invalid", resolution));
            }

            return idx_to_resolution_speed_msec[resolution];
        }

        static double OTSpeed(SpeedArgs args)
        {
            return GetResolutionSpeedMSec(args.Resolution);
        }

        const double TRIPLE_OVERHEAD_MSEC = 0.5;

        /// <summary>
        /// Fixed overhead plus one dwell per transition; 10 transitions at 1.0 give 10.5.
        /// </summary>
        static double TripleSpeed(SpeedArgs args)
        {
            return TRIPLE_OVERHEAD_MSEC + args.NumTransitions * args.MinDwellMSec;
        }

        const double MINIMUM_TIME_MSEC_ASTRAL = 2.0;

        /// <summary>
        /// Equals the larger of 2.0 and MinDwellMSec: a dwell of 1.0 gives 2.0, and a dwell of 5.0
        /// gives 2.0+3.0 = 5.0.
        /// </summary>
        public static double AstralSpeed(SpeedArgs args)
        {
            return MINIMUM_TIME_MSEC_ASTRAL +
                Math.Max(0.0, args.MinDwellMSec - MINIMUM_TIME_MSEC_ASTRAL);
        }

        /// <summary>
        /// Top-level dispatch used by CalculateSpeedMSec; each of the four AnalyzerType values has
        /// an entry.
        /// </summary>
        static Dictionary<AnalyzerType, Func<SpeedArgs, double>> idx_to_analyzer_speed_func =
            new Dictionary<AnalyzerType, Func<SpeedArgs, double>>()
        {
            { AnalyzerType.LinearTrap, LITSpeed },
            { AnalyzerType.Astral, AstralSpeed },
            { AnalyzerType.Orbitrap, OTSpeed },
            { AnalyzerType.Triple, TripleSpeed },
        };

        public static Func<SpeedArgs, double> GetSpeedFuncMSecForAnalyzer(AnalyzerType analyzer_type)
        {
            if (idx_to_analyzer_speed_func.ContainsKey(analyzer_type)==false)
            {
                throw new ApplicationException(
                    string.Format("Analyzer index {0} is invalid", (int)analyzer_type));
            }
            return idx_to_analyzer_speed_func[analyzer_type];
        }

        /// <summary>
        /// Resolves the function for args.Analyzer and calls it at once with the same args, so
        /// exceptions from either lookup surface here.
        /// </summary>
        public static double CalculateSpeedMSec(SpeedArgs args)
        {
            double speed_msec =
                GetSpeedFuncMSecForAnalyzer(args.Analyzer) (args);

            return speed_msec;
        }
    }
}
