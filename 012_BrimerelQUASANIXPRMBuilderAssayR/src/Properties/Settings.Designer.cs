namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement.Properties {
    
    /// <summary>
    /// The user settings that RefinementParams reads and saves, with their first-run values.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double MinAbsArea {
            get {
                return ((double)(this["MinAbsArea"]));
            }
            set {
                this["MinAbsArea"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double MinSignalToBackground {
            get {
                return ((double)(this["MinSignalToBackground"]));
            }
            set {
                this["MinSignalToBackground"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double MinRelativeArea {
            get {
                return ((double)(this["MinRelativeArea"]));
            }
            set {
                this["MinRelativeArea"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double MinTimeCorrelation {
            get {
                return ((double)(this["MinTimeCorrelation"]));
            }
            set {
                this["MinTimeCorrelation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0-60")]
        public string RangeLCPeakWidthSec {
            get {
                return ((string)(this["RangeLCPeakWidthSec"]));
            }
            set {
                this["RangeLCPeakWidthSec"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0-60")]
        public string RangeRetentionTimeMin {
            get {
                return ((string)(this["RangeRetentionTimeMin"]));
            }
            set {
                this["RangeRetentionTimeMin"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int MinGoodTransitions {
            get {
                return ((int)(this["MinGoodTransitions"]));
            }
            set {
                this["MinGoodTransitions"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public double LCPeakWidthSec {
            get {
                return ((double)(this["LCPeakWidthSec"]));
            }
            set {
                this["LCPeakWidthSec"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int ScanRate {
            get {
                return ((int)(this["ScanRate"]));
            }
            set {
                this["ScanRate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Analyzer {
            get {
                return ((int)(this["Analyzer"]));
            }
            set {
                this["Analyzer"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Resolution {
            get {
                return ((int)(this["Resolution"]));
            }
            set {
                this["Resolution"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AcquisitionType {
            get {
                return ((int)(this["AcquisitionType"]));
            }
            set {
                this["AcquisitionType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public double PointsPerPeak {
            get {
                return ((double)(this["PointsPerPeak"]));
            }
            set {
                this["PointsPerPeak"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public double AcquisitionWindowMin {
            get {
                return ((double)(this["AcquisitionWindowMin"]));
            }
            set {
                this["AcquisitionWindowMin"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200-1500")]
        public string AnalysisScanRange {
            get {
                return ((string)(this["AnalysisScanRange"]));
            }
            set {
                this["AnalysisScanRange"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int MaxPepsPerProt {
            get {
                return ((int)(this["MaxPepsPerProt"]));
            }
            set {
                this["MaxPepsPerProt"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsLoadBalanced {
            get {
                return ((bool)(this["IsLoadBalanced"]));
            }
            set {
                this["IsLoadBalanced"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsSingleChargePerPeptide {
            get {
                return ((bool)(this["IsSingleChargePerPeptide"]));
            }
            set {
                this["IsSingleChargePerPeptide"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsOptimizedScanRange {
            get {
                return ((bool)(this["IsOptimizedScanRange"]));
            }
            set {
                this["IsOptimizedScanRange"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double MinDwellTimeMsec {
            get {
                return ((double)(this["MinDwellTimeMsec"]));
            }
            set {
                this["MinDwellTimeMsec"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int MaxNumberOfTransitions {
            get {
                return ((int)(this["MaxNumberOfTransitions"]));
            }
            set {
                this["MaxNumberOfTransitions"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CombineSmallDIAWindows {
            get {
                return ((bool)(this["CombineSmallDIAWindows"]));
            }
            set {
                this["CombineSmallDIAWindows"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsAcceptAllPrecursors {
            get {
                return ((bool)(this["IsAcceptAllPrecursors"]));
            }
            set {
                this["IsAcceptAllPrecursors"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsAbsoluteQuan {
            get {
                return ((bool)(this["IsAbsoluteQuan"]));
            }
            set {
                this["IsAbsoluteQuan"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsOptimizeAcquisitionWidths {
            get {
                return ((bool)(this["IsOptimizeAcquisitionWidths"]));
            }
            set {
                this["IsOptimizeAcquisitionWidths"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReportName {
            get {
                return ((string)(this["ReportName"]));
            }
            set {
                this["ReportName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MethodTemplateName {
            get {
                return ((string)(this["MethodTemplateName"]));
            }
            set {
                this["MethodTemplateName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OutputName {
            get {
                return ((string)(this["OutputName"]));
            }
            set {
                this["OutputName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProteinPriorityFile {
            get {
                return ((string)(this["ProteinPriorityFile"]));
            }
            set {
                this["ProteinPriorityFile"] = value;
            }
        }
    }
}
