using System.ComponentModel;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// Values count up from 0 in declaration order, so reordering changes the number each state
    /// stands for. NUM_ANALYSIS_STATES stays last so its value (10) equals the number of states
    /// before it. Add new states above it.
    /// </summary>
    public enum AnalysisState
    {
        /// <summary>
        /// Idling state
        /// </summary>
        IS_IDLING = 0,

        /// <summary>
        /// Downloading state
        /// </summary>
        IS_DOWNLOADING,

        /// <summary>
        /// Acquiring state
        /// </summary>
        IS_ACQUIRING,

        /// <summary>
        /// Waiting for contact closure state
        /// </summary>
        IS_WAITING_FOR_CONTACT_CLOSURE,

        /// <summary>
        /// Waiting for inlet state
        /// </summary>
        IS_WAITING_FOR_INLET,

        /// <summary>
        /// Preparing for run state
        /// </summary>
        IS_PREPARING_FOR_RUN,

        /// <summary>
        /// Ready for run state
        /// </summary>
        IS_READY_FOR_RUN,

        /// <summary>
        /// Session start state
        /// </summary>
        IS_SESSION_START,

        /// <summary>
        /// Post Run State
        /// </summary>
        IS_POST_RUN,

        /// <summary>
        /// Session end state
        /// </summary>
        IS_SESSION_END,

        /// <summary>
        /// Number of analysis states.  The value is for internal use.
        /// </summary>
        NUM_ANALYSIS_STATES,
    };

    /// <summary>
    /// Numbering starts at 3, so default(ApplicationCategories) is 0 and matches no named member.
    /// GetDescription returns the Description text, for example "Standard (default)".
    /// </summary>
    public enum ApplicationCategories
    {
        /// <summary>
        /// Category for Standard LC-MS User
        /// </summary>
        [Description("Standard (default)")]
        StandardDefault = 3,

        /// <summary>
        /// Category for Environmental Analysis LC-MS User
        /// </summary>
        [Description("Environmental Analysis")]
        EnvironmentalAnalysis = 4,

        /// <summary>
        /// Category for Food Safety User
        /// </summary>
        [Description("Food Safety Analysis")]
        FoodSafetyAnalysis = 5,

        /// <summary>
        /// Category for Pharmaceutical User
        /// </summary>
        [Description("Pharmaceuticals")]
        Pharmaceuticals = 6,

        /// <summary>
        /// Category for Clinical Research
        /// </summary>
        [Description("Clinical Research")]
        ClinicalResearch = 7,

        /// <summary>
        /// Catgory of Drugs of Abuse User
        /// </summary>
        [Description("Drugs of Abuse")]
        DrugsofAbuse = 8,

        /// <summary>
        /// Catgory of Sports Anti Doping User
        /// </summary>
        [Description("Sports Anti-Doping")]
        SportsAntiDoping = 9,

        /// <summary>
        /// Catgory of Forensic Toxicology User
        /// </summary>
        [Description("Forensic Toxicology")]
        ForensicToxicology = 10,

        /// <summary>
        /// Catgory of metabolomics
        /// </summary>
        [Description("Metabolomics")]
        Metabolomics = 11
    };

    /// <summary>
    /// The member named Default is 3. The zero value, and so default(ApplicationMode), is Peptide.
    /// </summary>
    public enum ApplicationMode
    {
        /// <summary>
        /// Peptide Mode
        /// </summary>
        [Description("Peptide")] Peptide = 0,

        /// <summary>
        /// Intact Protein Mode
        /// </summary>
        [Description("Intact Protein")] IntactProtein = 1,

        /// <summary>
        /// Small Molecule Mode
        /// </summary>
        [Description("Small Molecule")] SmallMolecule = 2,

        /// <summary>
        /// Standard mode
        /// </summary>
        [Description("Default")] Default = 3,

        /// <summary>
        /// SCS mode
        /// </summary>
        [Description("Single Cell Sensitivity")] SingleCellSensitivity = 4,

        /// <summary>
        /// Isotope mode
        /// </summary>
        [Description("Isotope Ratio")] IsotopeRatio = 5,
    };

    /// <summary>
    /// Explicit values keep each status number fixed if members are reordered. The zero default is
    /// Idle.
    /// </summary>
    public enum CMAcquisitionControllerStatus
    {
        /// <summary>
        /// CM idle status.
        /// </summary>
        [Description("Idle")] Idle = 0,

        /// <summary>
        /// MonitoringBaseline status.
        /// </summary>
        [Description("MonitoringBaseline")] MonitoringBaseline = 1,

        /// <summary>
        /// RunningQueue status.
        /// </summary>
        [Description("RunningQueue")] RunningQueue = 2,

        /// <summary>
        /// RunningManualSmartX status.
        /// </summary>
        [Description("RunningManualSmartX")] RunningManualSmartX = 3,

        /// <summary>
        /// RunningDiagnosticTest status.
        /// </summary>
        [Description("RunningDiagnosticTest")] RunningDiagnosticTest = 4
    };

    // Capillary type is determined by the part number that starts with E_, Q_,  L_, F_
    public enum CapillaryType { Unknown = 0, Endura = 1, Quantiva = 2, Lumos = 3, Fortis = 4, Capillary = 5, CapillaryFlex = 6, ReducedCapillary = 7, ReducedCapillaryFlex = 8 };

    /// <summary>
    /// With DataContract and EnumMember the serializer writes members by name, so renaming a member
    /// breaks reading data already written under the old name.
    /// </summary>
    [DataContract]
    public enum ComponentState
    {
        /// <summary>
        /// Current component state
        /// </summary>
        [EnumMember]
        [Description("Current")]
        Current = 0,

        /// <summary>
        /// Component is newly added.
        /// </summary>
        [EnumMember]
        [Description("Added")]
        Added = 1,

        /// <summary>
        /// Component is removed.
        /// </summary>
        [EnumMember]
        [Description("Removed")]
        Removed = 2,

        /// <summary>
        /// Component is disconnected.
        /// </summary>
        [EnumMember]
        [Description("Disconnected")]
        Disconnected = 3,
    };

    /// <summary>
    /// CycleTime is 0 and therefore the default mode.
    /// </summary>
    public enum DataDependentMode
    {
        /// <summary>
        /// Cycle time setting
        /// </summary>
        [Description("Cycle Time")]
        CycleTime = 0,

        /// <summary>
        /// Repeat count(shared) setting
        /// </summary>
        [Description("Number of Dependent Scans")]
        TopN_Shared = 1,

        /// <summary>
        /// Repeat count(pet outcome) setting
        /// </summary>
        [Description("Number of Dependent Scans Per Outcome")]
        TopN_PerOutcome = 2,
    }

    public enum FAIMSVoltagesCV
    {
        /// <summary>
        /// Voltages Off
        /// </summary>
        [Description("Off")]
        Off = 0,

        /// <summary>
        /// Defined CVs
        /// </summary>
        [Description("Defined CVs")]
        DefinedCVs = 1,

        /// <summary>
        /// Scanning
        /// </summary>
        [Description("Scanning")]
        Scanning = 2,
    }

    /// <summary>
    /// NotInstalled is -1, so the zero default is StandardResolution, not NotInstalled.
    /// </summary>
    public enum FAIMS_Mode
    {
        /// <summary>
        /// Not Installed
        /// </summary>
        [EnumMember]
        [Description("Not Installed")]
        NotInstalled = -1,

        /// <summary>
        /// Standard resolution
        /// </summary>
        [EnumMember]
        [Description("Standard Resolution")]
        StandardResolution = 0,

        /// <summary>
        /// High resolution
        /// </summary>
        [EnumMember]
        [Description("High Resolution")]
        HighResolution = 1,

        /// <summary>
        /// User defined parameters
        /// </summary>
        [EnumMember]
        [Description("User Defined")]
        UserDefined = 2,
    }

    public enum FAIMS_Voltages
    {
        /// <summary>
        /// Voltages off
        /// </summary>
        Off = 0,

        /// <summary>
        /// Voltages on
        /// </summary>
        On = 1
    }

    /// <summary>
    /// None stands for no selected source. The zero default is TIC.
    /// </summary>
    public enum GraphPlotSource
    {
        TIC = 0,
        MassAccuracy = 1,

        //To be used for a case when none of the options are selected
        None = 2
    }

    /// <summary>
    /// The zero default is Stopped.
    /// </summary>
    public enum GraphPlotState
    {
        Stopped = 0,
        Started = 1,
    }

    /// <summary>
    /// There are no explicit values: RunStart is 0, ScanToScan 1 and Timed 2 by declaration order,
    /// so inserting a member shifts the later numbers.
    /// </summary>
    public enum InternalCalibrationMode
    {
        /// <summary>
        /// Calibration starts at start of run.
        /// </summary>
        [Description("RunStart")]
        RunStart,

        /// <summary>
        /// Calibration to happen every scan.
        /// </summary>
        [Description("Scan-to-Scan")]
        ScanToScan,

        /// <summary>
        /// Calibration to start at scan interval entered in options dialog.
        /// </summary>
        [Description("Timed")]
        Timed,
    }

    /// <summary>
    /// Declaration order differs from numeric order. Off is 2, and
    /// default(InternalCalibrationOptions) is StandardEasyIC (0), not Off. Sorted by value, the
    /// order is StandardEasyIC, UserDefinedLockMass, Off, RunStartEasyIC.
    /// </summary>
    public enum InternalCalibrationOptions
    {
        /// <summary>
        /// Internal calibration is turned off
        /// </summary>
        [Description("Off")]
        Off = 2,

        /// <summary>
        /// Mode to use standard lock mass from NIST reference materials
        /// </summary>
        [Description("EASY-IC™")]
        StandardEasyIC = 0,

        /// <summary>
        /// Mode to use a user defined lock mass i.e. a sample ion or lab standard
        /// </summary>
        [Description("User-defined Lock Mass")]
        UserDefinedLockMass = 1,

        /// <summary>
        /// Mode to use Runstart EASY-IC, where the first precursor in a data dependent experiment
        /// is used for internal calibration
        /// </summary>
        [Description("RunStart EASY-IC™")]
        RunStartEasyIC = 3
    }

    public enum PressureMode
    {
        [Description("Standard")]
        Standard = 0,

        /// <summary>
        /// This member is named IntactProtein but carries the "Low Pressure" description, so
        /// GetDescription shows "Low Pressure" for it.
        /// </summary>
        [Description("Low Pressure")]
        IntactProtein = 1,

        [Description("High Pressure")]
        High = 2,
        [Description("Off")]
        Off,
        [Description("On")]
        On,
        [Description("Sleep")]
        Sleep
    }

    /// <summary>
    /// Both is its own value 2, not a bit combination of Q1MS and Q3MS, and Q1MS is 0.
    /// </summary>
    public enum Quad
    {
        Q1MS = 0,
        Q3MS = 1,
        Both = 2
    }

    /// <summary>
    /// DidNotStart is 0, so an unset result reads as DidNotStart. Members serialize by name.
    /// </summary>
    [DataContract]
    public enum SelfCheckProcessResult
    {
        /// <summary>
        /// Diagnostic run didn't completly start
        /// </summary>
        [EnumMember]
        DidNotStart = 0,

        /// <summary>
        /// Diagnostic run is successfully completed
        /// </summary>
        [EnumMember]
        Completed = 1,

        /// <summary>
        /// Diagnostic run didn't pass the test
        /// </summary>
        [EnumMember]
        Failed = 2
    };

    /// <summary>
    /// Off is 0, so an unset readback reads as Off.
    /// </summary>
    public enum ReadbackState
    {
        /// <summary>
        /// Component is turned off
        /// </summary>
        Off = 0,

        /// <summary>
        /// Component is in normal state                                
        /// </summary>
        Normal = 1,

        /// <summary>
        /// Component is in warning state
        /// </summary>
        Warning = 2,

        /// <summary>
        /// Component is in error state
        /// </summary>
        Error = 3,

        /// <summary>
        /// Ion source component needs a calibration
        /// </summary>
        CalibrationDue = 4,

        /// <summary>
        /// Ion source component calibration process failed
        /// </summary>
        CalibrationFailed = 5
    }
}
