/*
 * Defines status, mode and type codes for the instrument's pumps, valves, APPI lamp and FAIMS
 * unit. Several devices have both a status enum, whose members carry a Description label, and a
 * shorter run-state or mode enum with its own numbering; the two match by number only in places,
 * as noted on each. Where an enum is marked DataContract, every member has EnumMember, so data
 * contract serialization writes it by member name. Any member left unnumbered takes the previous
 * value plus one, and each enum's zero member is its default value.
 */
namespace Brimerel.QUASANIX.Common.SystemData
{
    /// <summary>
    /// Calibrant Pump (GFG) Run/Idle State
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1602:EnumerationItemsMustBeDocumented", Justification = "No here" )]
    public enum eCalPump_Task
    {
        /// <summary>
        /// Task codes run 0 to 4 in declaration order; task_none at 0 is what an unassigned field
        /// of this type holds.
        /// </summary>
        task_none = 0,
        task_dispense = 1,
        task_aspirate = 2,
        task_prime = 3,
        task_homing = 4
    }

    /// <summary>
    /// These five modes reappear in eCalibrantPumpStatus from CP_NO_CONTROL onward, each shifted up
    /// by five.
    /// </summary>
    public enum eCalibrantControlMode
    {
        calibrantPump_noControl = 0,  // not yet set mode
        calibrantPump_pressure = 1,
        calibrantPump_flow = 2,
        calibrantPump_vent = 3,
        calibrantPump_isolate = 4
    }

    /// <summary>
    /// Two-state switch; calibrantPump_disabled is 0, so a default-initialized field reads as
    /// disabled.
    /// </summary>
    public enum eCalibrantStopMode
    {
        calibrantPump_disabled = 0,
        calibrantPump_enabled = 1
    }

    /// <summary>
    /// Defines the type of a turbo pump.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1602:EnumerationItemsMustBeDocumented", Justification = "No here" )]
    [System.Runtime.Serialization.DataContract]
    public enum eTurboPumpType
    {
        /// <summary>
        /// EnumMember is given no explicit Value, so data contract serialization writes the member
        /// name itself; renaming a member changes the stored or transmitted text.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        eTurboType_Unknown = 0,
        [System.Runtime.Serialization.EnumMember]
        eTurboType_Leybold = 1,
        [System.Runtime.Serialization.EnumMember]
        eTurboType_Pfeiffer = 2,
        [System.Runtime.Serialization.EnumMember]
        eTurboType_Edwards = 3,
        /// <summary>
        /// eTurboType_NumItems equals the count of the four members declared before it, 0 through
        /// 3; a new pump type added above it keeps that equality only if this value is raised too.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        eTurboType_NumItems = 4
    }

    /// <summary>
    /// Defines the type of a divert valve.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum eDivertValveType
    {
        [System.Runtime.Serialization.EnumMember]
        eDivertValve_Unknown = 0,
        [System.Runtime.Serialization.EnumMember]
        eDivertValve_QUASANIX = 1,
        [System.Runtime.Serialization.EnumMember]
        eDivertValve_Rheodyne = 2,
        /// <summary>
        /// eDivertValve_NumItems is 3, the count of members 0 through 2 before it; inserting a
        /// valve type above it needs this value raised to stay a count.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        eDivertValve_NumItems = 3
    }

    /// <summary>
    /// Defines different states of Syringe Pump.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1602:EnumerationItemsMustBeDocumented", Justification = "No here" )]
    [System.Runtime.Serialization.DataContract]
    public enum eSyringePumpStatus
    {
        /// <summary>
        /// SP_READY is 0, so a syringe pump status field that was never assigned reads as Ready.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Ready")]
        SP_READY = 0,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Running")]
        SP_RUNNING = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Pause")]
        SP_PAUSE = 2,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Not Ready")]
        SP_NOT_READY = 3,
        /// <summary>
        /// Value 4 carries the label Out of Syringe; eSP_runState.eHitHardStop uses the same
        /// number.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Out of Syringe")]
        SP_HIT_HARDSTOP_STALL = 4,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Purge")]
        SP_PURGE = 5,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Not Connected")]
        SP_NOT_CONNECTED = 6,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Error")]
        SP_ERROR = 7,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Connected")]
        SP_CONNECTED = 8,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Communication Error")]
        SP_COMM_ERROR = 9,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Standby")]
        SP_STANDBY = 10,
        /// <summary>
        /// SP_STANDBY (10) and SP_PROGRAMMED (11) do not share numbers with eSP_runState's eStandby
        /// (0) and eSysProgrammed (3).
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Programmed")]
        SP_PROGRAMMED = 11,
        /// <summary>
        /// NotConfigured has no explicit value and takes 12, one past SP_PROGRAMMED; inserting a
        /// member before it would shift it.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Not Configured")]
        NotConfigured
    }

    /// <summary>
    /// defines the syringe connectivity
    /// </summary>
    public enum eConnection
    {
        /// <summary>
        /// the pump is disconnected
        /// </summary>
        eNotConnected = 0,
        /// <summary>
        /// the pump is connected
        /// </summary>
        eConnected = 1,
        /// <summary>
        /// there is a connection error
        /// </summary>
        eConnectError = 2,
    }

    /// <summary>
    /// The FAIMS status.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1602:EnumerationItemsMustBeDocumented", Justification = "No here" )]
    [System.Runtime.Serialization.DataContract]
    public enum eFAIMSStatus
    {
        /// <summary>
        /// Value 0 is named FAIMS_UNKNOWN but labelled Not connected, and as the zero member it is
        /// the default.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Not connected")]
        FAIMS_UNKNOWN = 0,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Ready")]
        FAIMS_READY = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Error")]
        FAIMS_ERROR = 2,
        /// <summary>
        /// Normal takes the implicit value 3, following FAIMS_ERROR.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Normal")]
        Normal
    }

    /// <summary>
    /// Defines the status of a turbo pump.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1602:EnumerationItemsMustBeDocumented", Justification = "No here" )]
    [System.Runtime.Serialization.DataContract]
    public enum eTurboPumpStatus
    {
        /// <summary>
        /// TP_NOT_CONNECTED at 0 is the default. Numbers differ from eTP_runState: 1 is
        /// TP_NOT_READY here but ePumpReady there, and 2 is TP_READY here but ePumpUnknown there.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Not Connected")]
        TP_NOT_CONNECTED = 0,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Not Ready")]
        TP_NOT_READY = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Ready")]
        TP_READY = 2,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Running")]
        TP_RUNNING = 3,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Connected")]
        TP_CONNECTED = 4,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Faulted")]
        TP_PUMPFAULTED = 5,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Communication Error")]
        TP_COMM_ERROR = 6,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Error")]
        TP_ERROR = 7
    }

    /// <summary>
    /// Determines the state of the APPI Lamp.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1602:EnumerationItemsMustBeDocumented", Justification = "No here" )]
    [System.Runtime.Serialization.DataContract]
    public enum eAPPIStatus
    {
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Not Connected")]
        APPI_NOT_CONNECTED = 0,
        /// <summary>
        /// APPI_LAMP_On (1) shares its number with eAPPI_runState.eAPPI_Running, but 2 is
        /// APPI_LAMP_OFF here and eAPPI_LAMP_Error there.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Lamp On")]
        APPI_LAMP_On = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Lamp Off")]
        APPI_LAMP_OFF = 2,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Connected")]
        APPI_CONNECTED = 3,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Lamp Error")]
        APPI_ERROR = 4,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Communication Error")]
        APPI_COMM_ERROR = 5,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Temperature Error")]
        APPI_TEMP_ERROR = 6,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Not Ready")]
        APPI_NOT_READY = 7,
        /// <summary>
        /// Ready has no explicit value and takes 8, one past APPI_NOT_READY.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Ready")]
        Ready
    }

    /// <summary>
    /// Determines the status of the rotary valve.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1602:EnumerationItemsMustBeDocumented", Justification = "No here" )]
    [System.Runtime.Serialization.DataContract]
    public enum eDivertValvePosition
    {
        /// <summary>
        /// DV_UNKNOWN is 0 and so the default until a Load (1) or Inject (2) position is assigned.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Unknown")]
        DV_UNKNOWN = 0,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Load")]
        DV_LOAD = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Inject")]
        DV_INJECT = 2
    }

    /// <summary>
    /// Determines the status of the rotary valve.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1602:EnumerationItemsMustBeDocumented", Justification = "No here" )]
    [System.Runtime.Serialization.DataContract]
    public enum eDivertValveStatus
    {
        /// <summary>
        /// Codes 0 to 5 are explicit; DV_LOCAL_MODE (5) has a run-state counterpart in
        /// eDV_runState.eLocalMode, which is numbered 1 there.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Not Connected")]
        DV_NOT_CONNECTED = 0,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Connected")]
        DV_CONNECTED = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Ready")]
        DV_READY = 2,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Error")]
        DV_ERROR = 3,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Communication Error")]
        DV_COMM_ERROR = 4,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Local Mode")]
        DV_LOCAL_MODE = 5,
        /// <summary>
        /// UnKnown takes the implicit value 6, after DV_LOCAL_MODE.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Unknown")]
        UnKnown
    }

    /// <summary>
    /// Determines the status of the calibrant pump.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1602:EnumerationItemsMustBeDocumented", Justification = "No here" )]
    [System.Runtime.Serialization.DataContract]
    public enum eCalibrantPumpStatus
    {
        /// <summary>
        /// Codes 0 to 4 report connection and readiness; codes 5 to 9 track the control mode.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Not connected")]
        CP_NOT_CONNECTED = 0,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Connected")]
        CP_CONNECTED = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Connection Error")]
        CP_CONNECTION_ERROR = 2,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Error")]
        CP_ERROR = 3,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Ready")]
        CP_READY = 4,
        /// <summary>
        /// CP_NO_CONTROL through CP_ISOLATE equal eCalibrantControlMode plus five; for example
        /// calibrantPump_pressure (1) plus five gives CP_PRESSURE (6), and calibrantPump_isolate
        /// (4) gives CP_ISOLATE (9).
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("No Control")]
        CP_NO_CONTROL = 5,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Pressure")]
        CP_PRESSURE = 6,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Flow")]
        CP_FLOW = 7,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Vent")]
        CP_VENT = 8,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Isolate")]
        CP_ISOLATE = 9
    }

    /// <summary>
    /// Determines the status of the dry pump.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1602:EnumerationItemsMustBeDocumented", Justification = "No here" )]
    [System.Runtime.Serialization.DataContract]
    public enum eDryPumpStatus
    {
        /// <summary>
        /// DP_NOT_CONNECTED at 0 is the default.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Not connected")]
        DP_NOT_CONNECTED = 0,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Connected")]
        DP_CONNECTED = 1,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Connection Error")]
        DP_CONNECTION_ERROR = 2,
        /// <summary>
        /// DP_IDLE is labelled Stopped. eDryPumpRunState runs three lower for its first four
        /// members: ePumpIdle 0 matches DP_IDLE 3, ePumpRunning 1 matches DP_RUNNING 4, up to
        /// ePumpError 3 and DP_ERROR 6.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Stopped")]
        DP_IDLE = 3,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Running")]
        DP_RUNNING = 4,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Accelerating")]
        DP_ACCELERATING = 5,
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Error")]
        DP_ERROR = 6,
        /// <summary>
        /// Normal takes the implicit value 7, after DP_ERROR; eDryPumpRunState.ePumpUnknown (4)
        /// plus three also gives 7.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        [System.ComponentModel.Description("Normal")]
        Normal
    }
    /// <summary>
    /// eError is 0, so an unassigned eErrState reads as an error until set to eReady.
    /// </summary>
    public enum eErrState
    {
        eError = 0,
        eReady = 1
    }

    /// <summary>
    /// A and B take the implicit values 0 and 1, so A is the default.
    /// </summary>
    public enum DivertValeInstance
    {
        A,
        B,
    }

    /// <summary>
    /// APPI lamp run/idle modes
    /// </summary>
    public enum eAPPI_runState
    {
        /// <summary>
        /// Lamp run states 0 to 4; eAPPI_Off at 0 is the default.
        /// </summary>
        eAPPI_Off = 0,
        eAPPI_Running = 1,
        eAPPI_LAMP_Error = 2,
        eAPPI_TEMP_Error = 3,
        eAPPI_Not_Ready = 4
    }

    /// <summary>
    /// Turbo pump run/idle modes
    /// </summary>
    public enum eTP_runState
    {
        /// <summary>
        /// ePumpNotReady at 0 is the default; ePumpRunning (3) equals TP_RUNNING (3) in
        /// eTurboPumpStatus, while values 0, 1, 2 and 4 name different states there.
        /// </summary>
        ePumpNotReady = 0,
        ePumpReady = 1,
        ePumpUnknown = 2,
        ePumpRunning = 3,
        ePumpFault = 4
    }

    /// <summary>
    /// Syringe pump run/idle modes
    /// </summary>
    public enum eSP_runState
    {
        /// <summary>
        /// Members are declared out of numeric order; by value they run eStandby 0, eRunning 1,
        /// ePause 2, eSysProgrammed 3, eHitHardStop 4, ePurge 5. Values 1, 2, 4 and 5 equal the
        /// matching eSyringePumpStatus codes, while 0 and 3 there are SP_READY and SP_NOT_READY.
        /// </summary>
        eStandby = 0,
        eRunning = 1,
        ePurge = 5,
        eSysProgrammed = 3,
        ePause = 2,
        eHitHardStop = 4
    }

    /// <summary>
    /// DeTech pump run/idle modes
    /// </summary>
    public enum eDeTech_runState
    {
        /// <summary>
        /// eDeTechReady is 0 and the default; values 1 to 8 cover busy and the other conditions in
        /// declaration order.
        /// </summary>
        eDeTechReady = 0,
        eDeTechBusy = 1,
        eDeTechInitError = 2,
        eDeTechBadCommand = 3,
        eDeTechBadOperand = 4,
        eDeTechCommError = 5,
        eDeTechNotInit = 6,
        eDeTechMoveNotAllowed = 7,
        eDeTechCommandOverflow = 8
    }

    /// <summary>
    /// Dry Pump run/idle modes
    /// </summary>
    public enum eDryPumpRunState
    {
        /// <summary>
        /// ePumpIdle at 0 is the default; ePumpUnknown is 4, the highest value.
        /// </summary>
        ePumpIdle = 0,
        ePumpRunning = 1,
        ePumpAccelerating = 2,
        ePumpError = 3,
        ePumpUnknown = 4
    }

    /// <summary>
    /// Divert Valve run/idle modes
    /// </summary>
    public enum eDV_runState
    {
        /// <summary>
        /// eRemoteMode is 0 and so the default; eLocalMode is 1.
        /// </summary>
        eRemoteMode = 0,
        eLocalMode = 1,
    }

    /// <summary>
    /// The syringe pump flow rate unit
    /// </summary>
    enum eSP_unit
    {
        /// <summary>
        /// With no access modifier this top-level enum is internal, usable only within its own
        /// assembly. Values run 0 to 3 in declaration order.
        /// </summary>
        e_unit_MLM = 0,
        e_unit_MLH = 1,
        e_unit_ULM = 2,
        e_unit_ULH = 3,
    }
}
