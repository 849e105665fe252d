/*
 * Holds the string names used as activity detail keys: a few section names first, then field
 * names, grouped in regions. Only the string values matter to anything that matches them. The
 * constant names can be changed freely, but editing a value changes the key itself. Because these
 * are const, the values are copied into any other assembly that uses them when that assembly is
 * compiled, so it keeps the old string until it is rebuilt.
 */
namespace Brimerel.QUASANIX.Common.Activity
{
    /// <summary>
    /// Regions only group the constants for the reader. Several values repeat across regions, so a
    /// value on its own does not tell which region's constant produced it.
    /// </summary>
    public static class ActivityDataKeys
    {
        #region General Details
        public const string ElectronMultiplierResult = "electronMultiplierCal";
        public const string SystemCheckTuneMassData = "systemCheckCal";
        public const string CalibrationParameters = "calibrationInfo";
        public const string IonSourceParameters = "ionSourceInfo";
        public const string IonSourceOptParameters = "ionSourceOpt";
        public const string CVScanResult = "cvScanResult";
        /// <summary>
        /// The constant name and its value differ here; any comparison sees only the value,
        /// faimsSettings.
        /// </summary>
        public const string CVScanSettings = "faimsSettings";
        #endregion

        #region Mass Calibration
        /// <summary>
        /// These two values start with a capital letter, unlike the camel-case keys above. An
        /// ordinal comparison, the default for string equality and dictionary keys, treats
        /// "summary" as a different key.
        /// </summary>
        public const string MassCalibrationSummary = "Summary";
        public const string MassCalibrationDetailsResult = "Details";
        #endregion

        #region Common to all Details
        /// <summary>
        /// A single data key shared by every detail kind, rather than one per region.
        /// </summary>
        public const string Data = "data";
        #endregion

        #region EM Details
        /// <summary>
        /// The EM values come in previous/new pairs (A, B, FS volt, SRM volt). Each new key mirrors
        /// its prev key with only the prefix changed.
        /// </summary>
        public const string EM_CoarseCalValue           = "coarseCalValue";
        public const string EM_PrevA                    = "prevA";
        public const string EM_PrevB                    = "prevB";
        public const string EM_PrevEMVoltFS             = "prevEMVoltFS";
        public const string EM_PrevEMVoltSRM            = "prevEMVoltSRM";

        public const string EM_NewA                     = "newA";
        public const string EM_NewB                     = "newB";
        public const string EM_NewEMVoltFS              = "newEMVoltFS";
        public const string EM_NewEMVoltSRM             = "newEMVoltSRM";
        #endregion

        #region Calibration Info
        public const string CalInfo_PrevCalDateQ1       = "prevCalDateQ1";
        public const string CalInfo_PrevCalDateQ3       = "prevCalDateQ3";
        /// <summary>
        /// The value "polarity" also appears as IonSourceOpt_Polarity and CVScanSettings_Polarity,
        /// so these three constants are equal strings.
        /// </summary>
        public const string CalInfo_Polarity            = "polarity";
        public const string CalInfo_Quad                = "quads";
        public const string CalInfo_Option              = "option";
        #endregion

        #region Ion Source Parameters
        public const string IonSourceInfo_SourceType        = "sourceType";
        public const string IonSourceInfo_SprayVolt         = "sprayVoltage";
        public const string IonSourceInfo_SprayCurrent      = "sprayCurrent";
        public const string IonSourceInfo_SheathGas         = "sheathGas";
        public const string IonSourceInfo_AuxGas            = "auxGas";
        public const string IonSourceInfo_SweepGas          = "sweepGas";
        public const string IonSourceInfo_IonTransferTemp   = "ionTransferTubeTemp";
        public const string IonSourceInfo_VaporizerTemp     = "vaporizerTemp";
        #endregion

        #region Ion Source Optimization
        public const string IonSourceOpt_Polarity       = "polarity";
        public const string IonSourceOpt_SourceOpt      = "sourceOptimized";
        public const string IonSourceOpt_StartValue     = "startValue";
        public const string IonSourceOpt_StopValue      = "stopValue";
        public const string IonSourceOpt_StepSize       = "stepSize";
        public const string IonSourceOpt_SignalType     = "signalType";
        public const string IonSourceOpt_Mass           = "mass";
        public const string IonSourceOpt_TunedParam     = "tunedParam";
        public const string IonSourceOpt_MaxIntensity   = "maxIntensity";
        public const string IonSourceOpt_SDValue        = "sdValue";
        #endregion

        #region SysCheck Calibration
        public const string SysCheckCal_Quad             = "quad";
        /// <summary>
        /// The value "mass" is shared with IonSourceOpt_Mass and CVScanResult_Mass.
        /// </summary>
        public const string SysCheckCal_Mass             = "mass";
        public const string SysCheckCal_Device           = "device";
        public const string SysCheckCal_PrevSetting      = "prevSetting";
        public const string SysCheckCal_OptSetting       = "optSetting";
        public const string SysCheckCal_PercentageChange = "percentChange";
        public const string SysCheckCal_NewDeviceSetting = "newDeviceSetting";
        #endregion

        #region CV Scan Settings
        public const string CVScanSettings_ScanType         = "scanType";
        public const string CVScanSettings_Polarity         = "polarity";
        public const string CVScanSettings_Mode             = "mode";
        public const string CVScanSettings_GasFlow          = "gas";
        public const string CVScanSettings_OuterElectrodeTemp = "outerTemp";
        public const string CVScanSettings_InnerElectrodeTemp = "innerTemp";
        public const string CVScanSettings_CVStart          = "cvStart";
        /// <summary>
        /// The name says Stop but the value is "cvEnd", and only the value is matched.
        /// </summary>
        public const string CVScanSettings_CVStop           = "cvEnd";
        public const string CVScanSettings_CVStep           = "cvStep";
        #endregion

        #region CV Scan Result
        public const string CVScanResult_Result         = "result";
        public const string CVScanResult_Mass           = "mass";
        public const string CVScanResult_PeakCV         = "peakCV";
        /// <summary>
        /// Unlike its neighbours, this value is all upper case.
        /// </summary>
        public const string CVScanResult_FWHM           = "FWHM";
        public const string CVScanResult_PeakIntensity  = "peakIntensity";
        public const string CVScanResult_Comment        = "comment";
        public const string CVScanResult_Synced         = "synced";
        #endregion

        #region Mass Calibration Details
        public const string MassCalDetails_Calibrant            = "Calibrant";
        /// <summary>
        /// The mass calibration detail keys are readable phrases with spaces, parentheses and
        /// capitals. They must be matched exactly, including the units text.
        /// </summary>
        public const string MassCalDetails_PeakWidth            = "Peak width (Da.)";
        public const string MassCalDetails_MassPosition         = "Mass Position (Da.)";
        public const string MassCalDetails_Result               = "Result";
        public const string MassCalDetails_Comments             = "Comments";
        #endregion
    }
}
