/*
 * Holds acquisition timing, dwell-time limits, mass ranges and collision-energy coefficients as a
 * flat set of public read-write properties, with a nested enum that selects drag or pulse mode.
 * The constructor is the only logic: it seeds defaults, so a new instance can be used before any
 * values are loaded or assigned. Nothing here checks that values agree with each other, such as
 * the minimum dwell staying below the maximum. Callers that overwrite properties must keep those
 * relations themselves.
 */
namespace Brimerel.QUASANIX.Common.InstConfig
{
    public class AcquisitionConfig
    {
        /// <summary>
        /// Every default is a literal in this one body, so changing a default means editing only
        /// here; any values loaded later replace them through the public setters.
        /// </summary>
        public AcquisitionConfig()
        {
            InterScanEventOverheadInMilliseconds = 1;
            SettlingTimeInMillisecondsTypeA = 2;
            PostScanTimeInMillisecondsTypeA = 0.8;
            SettlingTimeInMillisecondsTypeB = 0.8;
            PostScanTimeInMillisecondsTypeB = 0.3;
            // Dwell limits default to 0.1 and 1000 milliseconds, so the allowed range spans four
            // orders of magnitude.
            MinimumDwellTimeInMilliseconds = 0.1;
            MaximumDwellTimeInMilliseconds = 1000;
            // Default of 4 decimal places, stored as an int unlike the double-typed timing values
            // around it.
            PrecursorDecimalPrecision = 4;
            NonScanCycleTime = 0.08;
            DwellTimeValidationJitter = 0.02;
            DragOrPulse = eDragOrPulse.Drag;
            // Settling coefficients come in slope and intercept pairs for each quadrupole and
            // direction. Up slopes default to a positive value (0.00285) and Down slopes to a
            // negative one (-0.00255). Type A and Type B start with the same numbers, so the two
            // types differ only once a caller overwrites one set.
            Q1UpSlopeSettlingTimeTypeA = 0.00285;
            Q1UpInterceptSettlingTimeTypeA = 0.9;
            Q1DownSlopeSettlingTimeTypeA = -0.00255;
            Q1DownInterceptSettlingTimeTypeA = 1.35;
            Q3UpSlopeSettlingTimeTypeA = 0.00285;
            Q3UpInterceptSettlingTimeTypeA = 0.9;
            Q3DownSlopeSettlingTimeTypeA = -0.00255;
            Q3DownInterceptSettlingTimeTypeA = 1.35;
            Q1UpSlopeSettlingTimeTypeB = 0.00285;
            Q1UpInterceptSettlingTimeTypeB = 0.9;
            Q1DownSlopeSettlingTimeTypeB = -0.00255;
            Q1DownInterceptSettlingTimeTypeB = 1.35;
            Q3UpSlopeSettlingTimeTypeB = 0.00285;
            Q3UpInterceptSettlingTimeTypeB = 0.9;
            Q3DownSlopeSettlingTimeTypeB = -0.00255;
            Q3DownInterceptSettlingTimeTypeB = 1.35;
            Q2SettlingTime = 1;
            // The high-mass cutoff default (750) is above the plain cutoff (450); both are paired
            // by name with SRIGRFSettlingTime, which defaults to 2.
            SRIGRFSettlingTimeHighMassCutoff = 750;
            SRIGRFSettlingTimeMassCutoff = 450;
            SRIGRFSettlingTime = 2;
            // The ten numbered load times rise from 0.19 to 0.95 in steps of 0.08 to 0.10; for
            // example 0.27 minus 0.19 is 0.08, and 0.78 minus 0.68 is 0.10.
            SRMMatrixLoadTime_01 = 0.19;
            SRMMatrixLoadTime_02 = 0.27;
            SRMMatrixLoadTime_03 = 0.35;
            SRMMatrixLoadTime_04 = 0.44;
            SRMMatrixLoadTime_05 = 0.52;
            SRMMatrixLoadTime_06 = 0.60;
            SRMMatrixLoadTime_07 = 0.68;
            SRMMatrixLoadTime_08 = 0.78;
            SRMMatrixLoadTime_09 = 0.86;
            SRMMatrixLoadTime_10 = 0.95;
            // The link-table range defaults to 0–2000 and the system mass range below to 10–2000,
            // so both share the upper bound while the link table starts lower.
            LinkTableMinMass = 0;
            LinkTableMaxMass = 2000;
            CyclesPerPeakWidth = 5;
            ProdMatrixLoadTime = 0.250;
            SystemLowestMass = 10;
            SystemHighestMass = 2000;
            // Coefficients are stored as separate Item0 and Item1 properties rather than arrays,
            // so each element is set on its own.
            DDCECoeff_CEArray_Item0 = 50;
            DDCECoeff_CEArray_Item1 = 25;
            DDCECoeff_STDArray_Item0 = 21;
            DDCECoeff_STDArray_Item1 = 13;
            DDCECoeff_ProductIonCE_STD = 2;
            // The default of 20 is well above the other settling defaults set here, which range
            // from 0.8 to 2.
            FAIMSCVSettlingTime = 20;
        }
        /// <summary>
        /// The explicit values 0 and 1 keep each member's integer mapping fixed even if the members
        /// are reordered.
        /// </summary>
        public enum eDragOrPulse
        {
            Drag = 0,
            Pulse = 1
        }
        public double InterScanEventOverheadInMilliseconds { get; set; }
        public double SettlingTimeInMillisecondsTypeA { get; set; }
        public double PostScanTimeInMillisecondsTypeA { get; set; }
        public double SettlingTimeInMillisecondsTypeB { get; set; }
        public double PostScanTimeInMillisecondsTypeB { get; set; }
        public double MinimumDwellTimeInMilliseconds { get; set; }
        public double MaximumDwellTimeInMilliseconds { get; set; }
        public int PrecursorDecimalPrecision { get; set; }
        public double NonScanCycleTime { get; set; }
        public double DwellTimeValidationJitter { get; set; }
        public eDragOrPulse DragOrPulse { get; set; }
        public double Q1UpSlopeSettlingTimeTypeB { get; set; }
        public double Q1UpInterceptSettlingTimeTypeB { get; set; }
        public double Q1DownSlopeSettlingTimeTypeB { get; set; }
        public double Q1DownInterceptSettlingTimeTypeB { get; set; }
        public double Q3UpSlopeSettlingTimeTypeB { get; set; }
        public double Q3UpInterceptSettlingTimeTypeB { get; set; }
        public double Q3DownSlopeSettlingTimeTypeB { get; set; }
        public double Q3DownInterceptSettlingTimeTypeB { get; set; }
        public double Q1UpSlopeSettlingTimeTypeA { get; set; }
        public double Q1UpInterceptSettlingTimeTypeA { get; set; }
        public double Q1DownSlopeSettlingTimeTypeA { get; set; }
        public double Q1DownInterceptSettlingTimeTypeA { get; set; }
        public double Q3UpSlopeSettlingTimeTypeA { get; set; }
        public double Q3UpInterceptSettlingTimeTypeA { get; set; }
        public double Q3DownSlopeSettlingTimeTypeA { get; set; }
        public double Q3DownInterceptSettlingTimeTypeA { get; set; }
        public double Q2SettlingTime { get; set; }
        public double SRIGRFSettlingTimeHighMassCutoff { get; set; }
        public double SRIGRFSettlingTimeMassCutoff { get; set; }
        public double SRIGRFSettlingTime { get; set; }
        public double SRMMatrixLoadTime_01 { get; set; }
        public double SRMMatrixLoadTime_02 { get; set; }
        public double SRMMatrixLoadTime_03 { get; set; }
        public double SRMMatrixLoadTime_04 { get; set; }
        public double SRMMatrixLoadTime_05 { get; set; }
        public double SRMMatrixLoadTime_06 { get; set; }
        public double SRMMatrixLoadTime_07 { get; set; }
        public double SRMMatrixLoadTime_08 { get; set; }
        public double SRMMatrixLoadTime_09 { get; set; }
        public double SRMMatrixLoadTime_10 { get; set; }
        public double LinkTableMinMass { get; set; }
        public double LinkTableMaxMass { get; set; }
        public int CyclesPerPeakWidth { get; set; }
        public double ProdMatrixLoadTime { get; set; }
        public double SystemLowestMass { get; set; }
        public double SystemHighestMass { get; set; }
        public double DDCECoeff_CEArray_Item0 { get; set; }
        public double DDCECoeff_CEArray_Item1 { get; set; }
        public double DDCECoeff_STDArray_Item0 { get; set; }
        public double DDCECoeff_STDArray_Item1 { get; set; }
        public double DDCECoeff_ProductIonCE_STD { get; set; }
        public double FAIMSCVSettlingTime { get; set; }
        /// <summary>
        /// This property is not assigned in the constructor, so it reads 0 on a new instance.
        /// </summary>
        public double FAIMSCVMinSwitchSize { get; set; }
    }
}
