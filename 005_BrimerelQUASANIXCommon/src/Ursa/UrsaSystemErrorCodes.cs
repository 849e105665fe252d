using System.ComponentModel;

namespace Brimerel.QUASANIX.Common.Ursa;

public enum UrsaSystemErrorCodes : ushort
{
    /// <summary>
    /// no error
    /// </summary>
    [Description("No error.")]
    NO_ERROR = 0,

    /// <summary>
    /// warning: fluid is low
    /// </summary>
    [Description("The fluid is low!")]
    WARNING_FLUID_LOW = 0x0A,

    /// <summary>
    /// warning: interlock open
    /// </summary>
    [Description("Interlock is open!")]
    WARNING_INTERLOCK_OPEN = 0x014,

    /// <summary>
    /// Warning: priming needed
    /// </summary>
    [Description("Priming is needed!")]
    WARNING_PRIMING_NEEDED = 0x15,

    /// <summary>
    /// invalid data
    /// </summary>
    [Description("Invalid data has been passed.")]
    INVAILD_DATA = 0x1E,

    /// <summary>
    /// invalid calibration data
    /// </summary>
    [Description("Invalid calibration data. Calibrate the system!")]
    INVALID_CAL_DATA = 0x23,

    /// <summary>
    /// Y-axis magazine transport module position error
    /// </summary>
    [Description("Plate Loader vertical drive position error.")]
    YAXISMAGAZINETRANSPORT_ERROR_POSITION_ERROR = 0x81,

    /// <summary>
    /// Y-axis transport module position error
    /// </summary>
    [Description("Solvent Module Y-axis position error.")]
    YAXISTRANSPORT_ERROR_POSITION_ERROR = 0x82,

    /// <summary>
    /// Z-axis cartridge actuator position error
    /// </summary>
    [Description("Actuator position error.")]
    ZAXISCARTRIDGEACTUATOR_ERROR_POSITION_ERROR = 0x83,

    /// <summary>
    /// pump position error
    /// </summary>
    [Description("Stepper pump rotation error.")]
    PUMP_ERROR_POSITION_ERROR = 0x84,

    /// <summary>
    /// X-axis cassette transport module position error
    /// </summary>
    [Description("Plate Transport position error.")]
    XAXISCASSETTETRANSPORT_ERROR_POSITION_ERROR = 0x85,

    /// <summary>
    /// carousel position error
    /// </summary>
    [Description("Plate Loader carousel position error.")]
    CAROUSEL_ERROR_POSITION_ERROR = 0x86,

    /// <summary>
    /// send message error
    /// </summary>
    [Description("Send message error.")]
    SEND_MSG_ERROR = 0x8C,

    /// <summary>
    /// cassette transport motor error
    /// </summary>
    [Description("Plate Transport motor error.")]
    CT_XAXIS_MOTOR_ERROR = 0x8D,

    /// <summary>
    /// cassette transport home sensor error
    /// </summary>
    [Description("Plate Transport home sensor error.")]
    CT_HOME_SENSOR_ERROR = 0x8E,

    /// <summary>
    /// cassette transport prox sensor error
    /// </summary>
    [Description("Plate Transport limit sensor error.")]
    CT_LIMIT_SENSOR_ERROR = 0x8F,

    /// <summary>
    /// magazine transport yaxis motor error
    /// </summary>
    [Description("Plate Loader vertical drive motor error.")]
    EM_YAXIS_MOTOR_ERROR = 0x90,

    /// <summary>
    /// carousel drive motor error
    /// </summary>
    [Description("Plate Loader carousel motor error.")]
    EM_THETA_MOTOR_ERROR = 0x91,

    /// <summary>
    /// magazine transport home sensor error
    /// </summary>
    [Description("Plate Loader home sensor error.")]
    EM_HOME_SENSOR_ERROR = 0x92,

    /// <summary>
    /// magazine transport bridge sensor error
    /// </summary>
    [Description("Plate Loader bridge sensor error.")]
    EM_BRIDGE_SENSOR_ERROR = 0x93,

    /// <summary>
    /// magazine transport thetha sensor error
    /// </summary>
    [Description("Plate Loader carousel rotation sensor error.")]
    EM_THETA_SENSOR_ERROR = 0x94,

    /// <summary>
    /// magazine transport theta exceeded retries error
    /// </summary>
    [Description("Plate Loader carousel has exceeded retries.")]
    EM_THETA_EXCEED_RETRIES = 0x95,

    /// <summary>
    /// solvent module motor error
    /// </summary>
    [Description("Solvent Module motor error.")]
    SM_MOTOR_ERROR = 0x96,

    /// <summary>
    /// solvent module sensor error
    /// </summary>
    [Description("Solvent Module sensor error.")]
    SM_SENSOR_ERROR = 0x97,

    /// <summary>
    /// Sensor array Yaxis calib error
    /// </summary>
    [Description("Sensor array Y-axis calibration error.")]
    SA_YAXIS_CALIB_ERROR = 0x98,

    /// <summary>
    /// Sensor array Yaxis move error
    /// </summary>
    [Description("Sensor array Y-axis move error.")]
    SA_YAXIS_MOVE_ERROR = 0x99,

    /// <summary>
    /// Sensor array R-axis calib error
    /// </summary>
    [Description("Sensor array carousel calibration error.")]
    SA_THETA_CALIB_ERROR = 0x9A,

    /// <summary>
    /// Sensor array R-axis move error
    /// </summary>
    [Description("Sensor array carousel move error.")]
    SA_THETA_MOVE_ERROR = 0x9B,

    /// <summary>
    /// Sensor array prox sensor reading error - i2c clock stopped
    /// </summary>
    [Description("Sensor array proximity reading error - i2c clock stopped.")]
    SA_PROX_I2C_READ_ERROR = 0x9C,

    /// <summary>
    /// Sensor array prox adjustment error
    /// </summary>
    [Description("Sensor array proximity adjustment failure.")]
    SA_PROX_ADJ_ERROR = 0x9D,

    /// <summary>
    /// Y-axis transport module not calibrated error
    /// </summary>
    [Description("Solvent Module needs calibration.")]
    YAXISTRANSPORT_ERROR_NOT_CALIBRATED = 0xA0,

    /// <summary>
    /// Y-axis transport module homing motor error
    /// </summary>
    [Description("HV electrode failed to return home. Clear path if possible.")]
    YAXISTRANSPORT_ERROR_HOME_FAILURE = 0xAA,

    /// <summary>
    /// Y-axis transport module error moving
    /// </summary>
    [Description("HV electrode failed to move. Clear path if possible.")]
    YAXISTRANSPORT_ERROR_MOVE_FAILURE = 0xAC,

    /// <summary>
    /// Y-axis transport module calibration error
    /// </summary>
    [Description("HV electrode calibration failure.")]
    YAXISTRANSPORT_ERROR_CAL_FAILURE = 0xAF,

    /// <summary>
    /// Z-axis cartridge actuator homing module
    /// </summary>
    [Description("Actuator failed to return home. Clear path if possible.")]
    ZAXISCARTRIDGEACTUATOR_ERROR_HOME_FAILURE = 0xBE,

    /// <summary>
    /// Z-Axis cartridge actuator move module
    /// </summary>
    [Description("Actuator failed to move. Clear path if possible.")]
    ZAXISCARTRIDGEACTUATOR_ERROR_MOVE_FAILURE = 0xC0,

    /// <summary>
    /// Z-axis cartridge actuator locked cartridge
    /// </summary>
    [Description("Sample is locked due to prior use or is too tight to take out.")]
    ZAXISCARTRIDGEACTUATOR_ERROR_LOCKED_CARTRIDGE = 0xC5,

    /// <summary>
    /// X-axis cassette transport not calibrated error
    /// </summary>
    [Description("Plate Transport Module needs calibration.")]
    XAXISCASSETTETRANSPORT_ERROR_NOT_CALIBRATED = 0xC8,

    /// <summary>
    /// X-axis cassette transport homing motor error
    /// </summary>
    [Description("Plate Transport Module failed to return home. Clear path if possible.")]
    XAXISCASSETTETRANSPORT_ERROR_HOME_FAILURE = 0xD2,

    /// <summary>
    /// X-axis cassette transport error moving
    /// </summary>
    [Description("Plate Transport Module failed to move. Clear path if possible.")]
    XAXISCASSETTETRANSPORT_ERROR_MOVE_FAILURE = 0xD4,

    /// <summary>
    /// X-Axis cassette transport module calibration error
    /// </summary>
    [Description("Plate Transport Module calibration failure.")]
    XAXISCASSETTETRANSPORT_ERROR_CAL_FAILURE = 0xD7,

    /// <summary>
    /// dispense pump motor
    /// </summary>
    [Description("Dispenser pump rotation home failure.")]
    PUMP_ERROR_HOME_FAILURE = 0xDC,

    /// <summary>
    /// barcode reader read timeout
    /// </summary>
    [Description("Barcode reader can't detect barcode. Timeout.")]
    BARCODEREADER_ERROR_READ_TIMEOUT = 0xE6,

    /// <summary>
    /// BLDC motor prematured stop
    /// </summary>
    [Description("Plate Loader motor has stopped unexpectedly.")]
    BLDC_ERROR_PREMATURE_STOP = 0xF0,

    /// <summary>
    /// BLDC motor speed error
    /// </summary>
    [Description("Plate Loader motor can't move.")]
    BLDC_ERROR_SPEED_ERROR = 0xF1,

    /// <summary>
    /// carousel has not been calibrated
    /// </summary>
    [Description("Plate Loader carousel needs calibration.")]
    CAROUSEL_ERROR_NOT_CALIBRATED = 0xFA,

    /// <summary>
    /// no response in idle state
    /// </summary>
    [Description("Plate Loader carousel failed to respond.")]
    CAROUSEL_ERROR_IDLE_STATE_TIMEOUT = 0xFB,

    /// <summary>
    /// carousel error homing
    /// </summary>
    [Description("Plate Loader carousel failed to return home.")]
    CAROUSEL_ERROR_HOME_FAILURE = 0x104,

    /// <summary>
    /// carousel error moving
    /// </summary>
    [Description("Plate Loader carousel failed to move.")]
    CAROUSEL_ERROR_MOVE_FAILURE = 0x106,

    /// <summary>
    /// carousel calibration error
    /// </summary>
    [Description("Plate Loader carousel calibration failure.")]
    CAROUSEL_ERROR_CAL_FAILURE = 0x109,

    /// <summary>
    /// Y-axis magazine transport module not calibrated error
    /// </summary>
    [Description("Plate Loader needs calibration.")]
    YAXISMAGAZINETRANSPORT_ERROR_NOT_CALIBRATED = 0x10E,

    /// <summary>
    /// no response in idle state
    /// </summary>
    [Description("Plate Loader failed to respond.")]
    YAXISMAGAZINETRANSPORT_ERROR_IDLE_STATE_TIMEOUT = 0x10F,

    /// <summary>
    /// Y-Axis magazine transport module homing error
    /// </summary>
    [Description("Plate Loader failed to return home.")]
    YAXISMAGAZINETRANSPORT_ERROR_HOME_FAILURE = 0x118,

    /// <summary>
    /// Y-Axis magazine transport module error moving
    /// </summary>
    [Description("Plate Loader failed to move.")]
    YAXISMAGAZINETRANSPORT_ERROR_MOVE_FAILURE = 0x11A,

    /// <summary>
    /// LC calibration error
    /// </summary>
    [Description("Plate Loader calibration failure.")]
    ENTIRE_ELEVATOR_ERROR_CAL_FAILURE = 0x11E,

    /// <summary>
    /// Y-Axis magazine transport module calibration error
    /// </summary>
    [Description("Plate Loader vertical drive calibration failure.")]
    YAXISMAGAZINETRANSPORT_ERROR_CAL_FAILURE = 0x11D,

    /// <summary>
    /// Elevator Module is not ready
    /// </summary>
    [Description("Plate Loader is not ready to be used.")]
    ERROR_ELEVATOR_MODULE_RMB_START_NOT_READY = 0x12C,

    /// <summary>
    /// Barcode read up
    /// </summary>
    [Description("Barcode read-up error.")]
    ERROR_ELEVATOR_MODULE_RMB_TRIGGER_BARCODE_UP = 0x12D,

    /// <summary>
    /// Terminate barcode read up
    /// </summary>
    [Description("Terminate barcode read-up operation.")]
    ERROR_ELEVATOR_MODULE_RMB_TERMINATE_BARCODE_READ_UP = 0x12E,

    /// <summary>
    /// Barcode read down
    /// </summary>
    [Description("Barcode read-down error.")]
    ERROR_ELEVATOR_MODULE_RMB_TRIGGER_BARCODE_DOWN = 0x12F,

    /// <summary>
    /// Move magazine transport module home
    /// </summary>
    [Description("Plate Loader failed to return home.")]
    ERROR_ELEVATOR_MODULE_RMB_MOVE_MAGAZINE_HOME = 0x130,

    /// <summary>
    /// Terminate barcode read down
    /// </summary>
    [Description("Terminate barcode read-down operation.")]
    ERROR_ELEVATOR_MODULE_RMB_TERMINATE_BARCODE_READ_DOWN = 0x131,

    /// <summary>
    /// Error Initialize Yaxis transport module
    /// </summary>
    [Description("Solvent Module HV electrode failed to initialize.")]
    ERROR_PAPERSPRAY_SYSTEM_INIT_YAXIS = 0x3E8,

    /// <summary>
    /// Error Initialize Zaxis cartridge actuator
    /// </summary>
    [Description("Actuator failed to initialize.")]
    ERROR_PAPERSPRAY_SYSTEM_INIT_ZAXIS = 0x3E9,

    /// <summary>
    /// Error Initialize Zaxis cartridge actuator (not in the home position)
    /// </summary>
    [Description("Actuator failed to return home at initialization.")]
    ERROR_PAPERSPRAY_SYSTEM_INIT_ZAXIS_2 = 0x3EA,

    /// <summary>
    /// Error Initialize Xaxis cassette transport module
    /// </summary>
    [Description("Plate Transport failed to initialize.")]
    ERROR_PAPERSPRAY_SYSTEM_INIT_XAXIS = 0x3EB,

    /// <summary>
    /// Error Initialize pump #1 solvent pump
    /// </summary>
    [Description("Rewet pump failed to initialize.")]
    ERROR_PAPERSPRAY_SYSTEM_INIT_PUMP1 = 0x3EC,

    /// <summary>
    /// Error Initialize pump #2 solvent pump
    /// </summary>
    [Description("Solvent pump failed to initialize.")]
    ERROR_PAPERSPRAY_SYSTEM_INIT_PUMP2 = 0x3ED,

    /// <summary>
    /// Move out sample cartridge error in initialize
    /// </summary>
    [Description("Actuator failed to move out sample.")]
    ERROR_PAPERSPRAY_SYSTEM_INIT_ZAXIS_SEND_OUT_POSITION = 0x3EE,

    /// <summary>
    /// Move in sample cartridge error in initialize
    /// </summary>
    [Description("Actuator failed to move in sample.")]
    ERROR_PAPERSPRAY_SYSTEM_INIT_ZAXIS_SEND_IN_POSITION = 0x3EF,

    /// <summary>
    /// Initialize carousel error - carousel home failure
    /// </summary>
    [Description("Plate Loader carousel failed to return home.")]
    ERROR_PAPERSPRAY_SYSTEM_INIT_CAROUSEL = 0x3F0,

    /// <summary>
    /// Error Initialize Yaxis magazine transport module
    /// </summary>
    [Description("Plate Loader vertical drive failed to initialize.")]
    ERROR_PAPERSPRAY_SYSTEM_INIT_YAXISMAGAZINE = 0x3F1,

    /// <summary>
    /// Cannot initialize the entire system
    /// </summary>
    [Description("The system failed to initialize.")]
    ERROR_PAPERSPRAY_SYSTEM_INIT = 0x3F2,

    /// <summary>
    /// Cannot read the product identification from EEPROM in initialize
    /// </summary>
    [Description("The system failed to read product information from EEPROM.")]
    ERROR_PAPERSPRAY_SYSTEM_INIT_READ_1WIRE = 0x3F3,

    /// <summary>
    /// Cannot auto-detect the product information
    /// </summary>
    [Description("The system failed to auto read product information.")]
    ERROR_PAPERSPRAY_SYSTEM_AUTO_DERECT_ONE_WIRE = 0x3F4,

    /// <summary>
    /// Initialize error with cassette on transport module
    /// </summary>
    [Description("The system failed to initialize because of an exising plate on Plate Transport. Remove it.")]
    ERROR_PAPERSPRAY_SYSTEM_INIT_CASSETTE_ON_TRANSPORT = 0x3F5,

    /// <summary>
    /// Busy solvent pump (priming failure)
    /// </summary>
    [Description("Priming operation failed due to busy solvent pump.")]
    ERROR_PAPERSPRAY_SYSTEM_PRIME_PUMPS = 0x44C,

    /// <summary>
    /// Cassette not in the parked position (priming failure)
    /// </summary>
    [Description("Priming operation failed due to plate not being in the parked position.")]
    ERROR_PAPERSPRAY_SYSTEM_PRIME_MOVE_TO_PARK = 0x44D,

    /// <summary>
    /// Busy Solvent Module (priming failure)
    /// </summary>
    [Description("Priming operation failed due to busy Solvent Module.")]
    ERROR_PAPERSPRAY_SYSTEM_PRIME_SM_MOVE_DOWN_BUSY = 0x44E,

    /// <summary>
    /// Busy Solvent Module (priming failure)
    /// </summary>
    [Description("Priming operation failed due to busy Solvent Module.")]
    ERROR_PAPERSPRAY_SYSTEM_PRIME_SM_MOVE_UP_BUSY = 0x44F,

    /// <summary>
    /// Priming failure due to the occupied cassette in place
    /// </summary>
    [Description("Priming operation failed due to occupied plate in place. Remove plate from stage.")]
    ERROR_PAPERSPRAY_SYSTEM_PRIME_CASETTEE_NOT_CLEAR = 0x450,

    /// <summary>
    /// Priming failure due to Y-axis transport module move error
    /// </summary>
    [Description("Priming operation failed due to Y-axis unable to move to its position.")]
    ERROR_PAPERSPRAY_SYSTEM_PRIME_SM_Y_AXIS_MOVE = 0x451,

    /// <summary>
    /// Priming failure with rewet pump error
    /// </summary>
    [Description("Priming operation failed due to rewet pump operation issue.")]
    ERROR_PAPERSPRAY_SYSTEM_PRIME_PUMP_0 = 0x452,

    /// <summary>
    /// Priming failure with solvent pump error
    /// </summary>
    [Description("Priming operation failed due to solvent pump operation issue.")]
    ERROR_PAPERSPRAY_SYSTEM_PRIME_PUMP_1 = 0x453,

    /// <summary>
    /// Priming failure due to empty fluid
    /// </summary>
    [Description("Priming operation failed due to empty bottle.")]
    ERROR_PAPERSPRAY_SYSTEM_PRIME_PUMP_FLUID_EMPTY = 0x454,

    /// <summary>
    /// Priming in proceeds
    /// </summary>
    [Description("Priming operation failed! Check console for details.")]
    ERROR_PAPERSPRAY_SYSTEM_PRIME_IN_PROCESS = 0x455,

    /// <summary>
    /// Move Ctm error in the routine load A
    /// </summary>
    [Description("Plate Transport can't move. Reboot the system.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_CASSETTE_TRANSPORT_MOVE = 0x478,

    /// <summary>
    /// Move Zaxis module error in routine load A
    /// </summary>
    [Description("Actuator can't move. Reboot the system.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_ACTUATOR_MOVE = 0x479,

    /// <summary>
    /// The sample has been used before (routine load A)
    /// </summary>
    [Description("This sample was used before.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_SAMPLE_BEING_USED = 0x47A,

    /// <summary>
    /// Pump 1 failed to dispense in routine load A
    /// </summary>
    [Description("Load plate failed because rewet pump can't dispense.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_PUMP0_DISPENSE = 0x47B,

    /// <summary>
    /// Pump 2 failed to dispense at routine load A
    /// </summary>
    [Description("Load plate failed because solvent pump can't dispense.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_PUMP1_DISPENSE = 0x47C,

    /// <summary>
    /// HV electrode not moving (routine load A)
    /// </summary>
    [Description("Load plate failed because Solvent Module HV electrode can't move.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_MOVE_NEEDLE = 0x47D,

    /// <summary>
    /// Cannot perform in routine load A
    /// </summary>
    [Description("The loading failed due to no plate, no magazine, or because an interlock is open.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_ENSURE_READY = 0x47E,

    /// <summary>
    /// Failed to find a sample at given slot in routine load A
    /// </summary>
    [Description("No plate is found at given slot.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_CASSETTE_NOT_FOUND = 0x47F,

    /// <summary>
    /// Unknown cartridge side in routine load A
    /// </summary>
    [Description("Invalid plate side.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_CASSETTE_SIDE_UNKNOWN = 0x480,

    /// <summary>
    /// Failed to detect cartridge in routine load A
    /// </summary>
    [Description("Plate is not loaded properly. Make sure no plate is stuck in between Plate Loader and Plate Transport before rebooting.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_NO_CASSETTE_DETECTED = 0x481,

    /// <summary>
    /// Wrong cartridge barcode in routine load A
    /// </summary>
    [Description("The entered barcode doesn't match.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_WRONG_CASSETTE_BARCODE = 0x482,

    /// <summary>
    /// Wrong side cartridge in routine load A
    /// </summary>
    [Description("The entered barcode side doesnt match.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_WRONG_SIDE_CASSETTE = 0x483,

    /// <summary>
    /// Wrong cartridge type in routine load A
    /// </summary>
    [Description("The entered barcode type doesn't match.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_WRONG_TYPE_CASSETTE = 0x484,

    /// <summary>
    /// No barcode was read in routine load A
    /// </summary>
    [Description("Barcode reader failed to read barcode.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_NO_BARCODE_READ = 0x485,

    /// <summary>
    /// Load failed in routine load A
    /// </summary>
    [Description("Plate is not loaded properly.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_LOAD_CASSETTE = 0x486,

    /// <summary>
    /// Failed to move cassette to the rewet position at routine load A
    /// </summary>
    [Description("Can't move plate to rewet position. Take out plate and clear the path before rebooting.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_MOVE_TO_REWET = 0x487,

    /// <summary>
    /// Failed to move cassette to the solvent position at routine load A
    /// </summary>
    [Description("Can't move plate to solvent position.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_MOVE_TO_SOLVENT = 0x488,

    /// <summary>
    /// HV electrode not going down in routine load A
    /// </summary>
    [Description("The HV electrode can't move down. Take out plate and clear the path before rebooting.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_LOWER_NEEDLE = 0x489,

    /// <summary>
    /// HV electrode not moving up in routine load A
    /// </summary>
    [Description("The HV electrode can't move up.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_RAISE_NEEDLE = 0x48A,

    /// <summary>
    /// The sample has been used before (routine load A)
    /// </summary>
    [Description("Can't extract the sample. The sample has been used.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_MOVE_OUT_SAMPLE = 0x48B,

    /// <summary>
    /// Failed to move in sample in routine load A
    /// </summary>
    [Description("Can't move sample in.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_MOVE_IN_SAMPLE = 0x48C,

    /// <summary>
    /// Failed to move cartridge actuator home in routine load A
    /// </summary>
    [Description("Can't move actuator home.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_MOVE_ACTUATOR_HOME = 0x48D,

    /// <summary>
    /// Error promote barcode info
    /// </summary>
    [Description("Can't promote processed plate barcode info.")]
    ERROR_PAPERSPRAY_SYSTEM_PROMOTE_BARCODE_INFO = 0x48E,

    /// <summary>
    /// Error demote barcode info
    /// </summary>
    [Description("Can't demote processed plate barcode info.")]
    ERROR_PAPERSPRAY_SYSTEM_DEMOTE_BARCODE_INFO = 0x48F,

    /// <summary>
    /// Rotate carousel error (unload cassette)
    /// </summary>
    [Description("Carousel can't turn.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_TURN_CAROUSEL = 0x490,

    /// <summary>
    /// Move carousel error (unload cassette)
    /// </summary>
    [Description("Plate Loader vertical drive can't move.")]
    ERROR_PAPERSPRAY_SYSTEM_RLC_L0_MOVE_CAROUSEL = 0x491,

    /// <summary>
    /// Cassette still detected after unload
    /// </summary>
    [Description("Unload plate has failed. Plate is still detected on Plate Transport Module.")]
    ERROR_PAPERSPRAY_SYSTEM_RUC_L0_CASSETTE_DETECTED = 0x492,

    /// <summary>
    /// Failed to find an empty slot in the magazine
    /// </summary>
    [Description("Magazine slot is not empty. Check the magazine.")]
    ERROR_PAPERSPRAY_SYSTEM_RUC_L0_EMPTY_MAGAZINE_SLOT_NOT_FOUND = 0x493,

    /// <summary>
    /// Failed to unload cassette from Ctm to magazine
    /// </summary>
    [Description("Unload plate operation failed.")]
    ERROR_PAPERSPRAY_SYSTEM_RUC_L0_UNLOAD_CASSETTE = 0x494,

    /// <summary>
    /// Cannot rotate carousel due to cassette on transport
    /// </summary>
    [Description("Can't rotate carousel due to plate detected on Plate Transport Module.")]
    ERROR_PAPERSPRAY_SYSTEM_RRC_L0_CASSETTE_DETECTED = 0x4B0,

    /// <summary>
    /// Cannot rotate carousel
    /// </summary>
    [Description("Plate Loader carousel is not ready to rotate.")]
    ERROR_PAPERSPRAY_SYSTEM_RRC_L0_ENSURE_READY = 0x4B1,

    /// <summary>
    /// Failed to find an empty slot in the magazine
    /// </summary>
    [Description("Can't rotate carousel due to no empty slot in the magazine.")]
    ERROR_PAPERSPRAY_SYSTEM_RRC_L0_EMPTY_MAGAZINE_SLOT_NOT_FOUND = 0x4B2,

    /// <summary>
    /// Busy Solvent Module (dispense, set delay, or set cycle failure)
    /// </summary>
    [Description("Solvent Module is busy.")]
    ERROR_PAPERSPRAY_SYSTEM_SOVLENT_BUSY = 0x4C4,

    /// <summary>
    /// Error setting dispense cycle count
    /// </summary>
    [Description("Setting dispense cycle failure.")]
    ERROR_PAPERSPRAY_SYSTEM_SOVLENT_SET_CYCLE = 0x4C5,

    /// <summary>
    /// Error setting dispense delay time parameter
    /// </summary>
    [Description("Setting dispense delay failure.")]
    ERROR_PAPERSPRAY_SYSTEM_SOVLENT_SET_DELAY = 0x4C6,

    /// <summary>
    /// Error dispensing
    /// </summary>
    [Description("Solvent dispense failure.")]
    ERROR_PAPERSPRAY_SYSTEM_SOVLENT_DISPENSE = 0x4C7,

    /// <summary>
    /// Error calling dispensing rewet fluid function
    /// </summary>
    [Description("Failed to dispense rewet fluid.")]
    ERROR_PAPERSPRAY_SYSTEM_SOVLENT_START_REWET = 0x4C8,

    /// <summary>
    /// Error calling dispensing solvent fluid function
    /// </summary>
    [Description("Failed to dispense solvent fluid.")]
    ERROR_PAPERSPRAY_SYSTEM_SOVLENT_START_SOLVENT = 0x4C9,

    /// <summary>
    /// Error calling dispensing re-wet fluid function
    /// </summary>
    [Description("Rewet dispense failure.")]
    ERROR_PAPERSPRAY_SYSTEM_REWET_DISPENSE = 0x4CA,

    /// <summary>
    /// Error reading the cassette barcode in the elevator module
    /// </summary>
    [Description("Read magazine plate barcodes failure.")]
    ERROR_PAPERSPRAY_SYSTEM_RD_L0_READ_MAGAZINE_BARCODES = 0x4CE,

    /// <summary>
    /// Demo Failed due to Missing Eleveator Module
    /// </summary>
    [Description("Demo error due to no plate loader module.")]
    ERROR_PAPERSPRAY_SYSTEM_RD_L0_NO_ELEVATOR_MODULE = 0x4CF,

    /// <summary>
    /// Run demo error
    /// </summary>
    [Description("Run Demo Error.")]
    ERROR_PAPERSPRAY_SYSTEM_DEMO = 0x4D8,

    /// <summary>
    /// Failed to read master cartridge barcodes
    /// </summary>
    [Description("Master read barcode failure.")]
    ERROR_PAPERSPRAY_SYSTEM_MASTER_READ_BARCODE = 0x4D9,

    /// <summary>
    /// Failed to perform master load operation
    /// </summary>
    [Description("Master load operation failure.")]
    ERROR_PAPERSPRAY_SYSTEM_MASTER_LOAD = 0x4DA,

    /// <summary>
    /// Failed to perform master unload operation
    /// </summary>
    [Description("Master unload operation failure.")]
    ERROR_PAPERSPRAY_SYSTEM_MASTER_UNLOAD = 0x4DB,

    /// <summary>
    /// Failed to perform master autodetect operation
    /// </summary>
    [Description("Master auto detection operation failure.")]
    ERROR_PAPERSPRAY_SYSTEM_MASTER_AUTODETECT = 0x4DC,

    /// <summary>
    /// Failed to move Yaxis transport module positions
    /// </summary>
    [Description("Set Solvent Module Y-axis position failure.")]
    ERROR_PAPERSPRAY_SYSTEM_COMMON_MYT_YAXIS_SEND_POSITION = 0x546,

    /// <summary>
    /// Failed to move Yaxis transport module positions
    /// </summary>
    [Description("Move Solvent Module Y-axis position failure. Reboot the system, if problems persist, call for service.")]
    ERROR_PAPERSPRAY_SYSTEM_COMMON_MYT_YAXIS_MOVE_TO_POSITION = 0x547,

    /// <summary>
    /// failed to move Yaxis transport module to home position - do not proceed with command
    /// </summary>
    [Description("HV electrode can't go back up. The system has halted. Reboot the system.")]
    ERROR_PAPERSPRAY_SYSTEM_COMMON_MYT_YAXIS_MOVE_TO_HOME = 0x548,

    /// <summary>
    /// Failed to move to Xaxis transport module positions
    /// </summary>
    [Description("Set Plate Transport Module position failure.")]
    ERROR_PAPERSPRAY_SYSTEM_COMMON_MXT_XAXIS_SEND_POSITION = 0x55A,

    /// <summary>
    /// Failed to move Xaxis transport module positions
    /// </summary>
    [Description("Move Plate Transport Module position failure.")]
    ERROR_PAPERSPRAY_SYSTEM_COMMON_MXT_XAXIS_MOVE_TO_POSITION = 0x55B,

    /// <summary>
    /// Failed to move Xaxis transport module because of invalid position - do not proceed with command
    /// </summary>
    [Description("Invalid plate position.")]
    ERROR_PAPERSPRAY_SYSTEM_COMMON_MXT_XAXIS_INVALID_POSITION  = 0x55C,

    /// <summary>
    /// Failed to move to Zaxis transport module position
    /// </summary>
    [Description("Set actuator position failure.")]
    ERROR_PAPERSPRAY_SYSTEM_COMMON_MZA_ZAXIS_SEND_POSITION = 0x56E,

    /// <summary>
    /// Failed to move Zaxis transport module positions
    /// </summary>
    [Description("Move actuator position failure.")]
    ERROR_PAPERSPRAY_SYSTEM_COMMON_MZA_ZAXIS_MOVE_TO_POSITION = 0x56F,

    /// <summary>
    /// Failed to move to Yaxis magazine transport module positions
    /// </summary>
    [Description("Set Plate Loader position failure.")]
    ERROR_ELEVATOR_MODULE_M3_COMMON_MYMT_YAXIS_MAGAZINE_SEND_POSITION = 0x5E6,

    /// <summary>
    /// Failed to move Yaxis magazine transport module positions
    /// </summary>
    [Description("Move Plate Loader position failure.")]
    ERROR_ELEVATOR_MODULE_M3_COMMON_MYMT_YAXIS_MAGAZINE_MOVE_TO_POSITION = 0x5E7,

    /// <summary>
    /// Failed to move to carousel positions
    /// </summary>
    [Description("Set Plate Loader carousel position failure.")]
    ERROR_ELEVATOR_MODULE_M3_COMMON_MC_CAROUSEL_SEND_POSITION = 0x5FA,

    /// <summary>
    /// Failed to move carousel positions
    /// </summary>
    [Description("Move Plate Loader carousel position failure.")]
    ERROR_ELEVATOR_MODULE_M3_COMMON_MC_CAROUSEL_MOVE_TO_POSITION = 0x5FB,

    /// <summary>
    /// SolventModule interlock open
    /// </summary>
    [Description("Solvent Module interlock is open.")]
    ERROR_PAPERSPRAY_SYSTEM_SM_INTERLOCK_OPEN = 0x76C,

    /// <summary>
    /// Cassette transport module interlock open
    /// </summary>
    [Description("Plate Transport Module interlock is open.")]
    ERROR_PAPERSPRAY_SYSTEM_CT_INTERLOCK_OPEN = 0x76D,

    /// <summary>
    /// Magazine transport module interlock open
    /// </summary>
    [Description("Plate Loader interlock is open.")]
    ERROR_PAPERSPRAY_SYSTEM_EM_INTERLOCK_OPEN = 0x76E,

    /// <summary>
    /// SolventModule interlock open
    /// </summary>
    [Description("Solvent Module interlock was opened while the motor was moving. The system has halted. Reboot the system.")]
    ERROR_PAPERSPRAY_SYSTEM_SM_INTERLOCK_OPEN_HALT_SYSTEM = 0x76F,

    /// <summary>
    /// cassette transport module interlock open
    /// </summary>
    [Description("Plate Transport Module interlock is open while the motor is moving. The system has halted. Reboot the system.")]
    ERROR_PAPERSPRAY_SYSTEM_CT_INTERLOCK_OPEN_HALT_SYSTEM = 0x770,

    /// <summary>
    /// magazine transport module interlock open
    /// </summary>
    [Description("Plate Loader interlock is open while the motor is moving. The system has halted. Reboot the system.")]
    ERROR_PAPERSPRAY_SYSTEM_EM_INTERLOCK_OPEN_HALT_SYSTEM = 0x771,

    /// <summary>
    /// system is not initialized
    /// </summary>
    [Description("The system is not initialized.")]
    ERROR_PAPERSPRAY_SYSTEM_NOT_INITIALIZED = 0x7D0,

    /// <summary>
    /// cassette transport in idle
    /// </summary>
    [Description("Plate Transport Module is busy.")]
    ERROR_PAPERSPRAY_SYSTEM_CT_STATE_IN_IDLE = 0x898,

    /// <summary>
    /// solvent module in idle
    /// </summary>
    [Description("Solvent Module is busy.")]
    ERROR_PAPERSPRAY_SYSTEM_SM_STATE_IN_IDLE = 0x899,

    /// <summary>
    /// magazine transport module in idle
    /// </summary>
    [Description("Plate Loader is busy.")]
    ERROR_PAPERSPRAY_SYSTEM_EM_STATE_IN_IDLE = 0x89A,

    /// <summary>
    /// sample transport module in idle
    /// </summary>
    [Description("Actuator is busy.")]
    ERROR_PAPERSPRAY_SYSTEM_ZAXIS_STATE_IN_IDLE = 0x89B,

    /// <summary>
    /// diagnostic voltage reading is faulty
    /// </summary>
    [Description("Diagnostic: Voltage reading indicates large error.")]
    ERROR_PAPERSPRAY_DIAGNOSTICS_READ_VOLTAGE = 0x8FC,

    /// <summary>
    /// diagnostic interlock reading is faulty
    /// </summary>
    [Description("Diagnostic: Interlock status reading is not correct, showing interlock is closed.")]
    ERROR_PAPERSPRAY_DIAGNOSTICS_INTERLOCK_CLOSED = 0x8FD,

    /// <summary>
    /// check solvent bottles failure
    /// </summary>
    [Description("Diagnostic: Fluid Bottles check failure.")]
    ERROR_PAPERSPRAY_DIAGNOSTICS_SOLVENT_LEVEL_CHECK = 0x906,

    /// <summary>
    /// scan barcode failure
    /// </summary>
    [Description("Diagnostic: Scan barcode failure.")]
    ERROR_PAPERSPRAY_DIAGNOSTICS_SCAN_BARCODE = 0x907,

    /// <summary>
    /// invalid input
    /// </summary>
    [Description("Diagnostic: Product Information: Invalid Input. Check report.")]
    ERROR_PAPERSPRAY_DIAGNOSTICS_ONEWIRE_WRITE_INVALID_DATA  = 0x908,

    /// <summary>
    /// product information EEPROM write fail
    /// </summary>
    [Description("Diagnostic: Product Information EEPROM Write fail.")]
    ERROR_PAPERSPRAY_DIAGNOSTICS_ONEWIRE_WRITE  = 0x909,

    /// <summary>
    /// product information EEPROM read fail
    /// </summary>
    [Description("Diagnostic: Product Information EEPROM read fail.")]
    ERROR_PAPERSPRAY_DIAGNOSTICS_ONEWIRE_READ = 0x90A,

    /// <summary>
    /// Recover Yaxis magazine transport module fail
    /// </summary>
    [Description("Plate Loader vertical drive can't recover. Make sure no foreign object is blocking the Plate Loader's vertical drive path. Reboot the system.")]
    ERROR_ELEVATOR_MODULE_YAXIS_RECOVER = 0x92E,

    /// <summary>
    /// Recover revolver module fail
    /// </summary>
    [Description("Carousel can't recover. Make sure no foreign object is blocking the carousel. Reboot the system.")]
    ERROR_ELEVATOR_MODULE_CAROUSEL_RECOVER = 0x92F,

    /// <summary>
    /// Recover cassette transport module failure
    /// </summary>
    [Description("Plate Transport can't recover. Clear the transport path between the Plate Loader and Plate Transport. Reboot the system.")]
    ERROR_XAXISCASSETTETRANSPORT_RECOVER = 0x930,

    /// <summary>
    /// Recover sample transport module fail
    /// </summary>
    [Description("Actuator can't move. Clear the transport path between the Plate Loader and Plate Transport. Reboot the system.")]
    ERROR_ZAXISCARTRIDGEACTUATOR_RECOVER = 0x931,

    /// <summary>
    /// Recover Xaxis transport module fail - no cassette picked up
    /// </summary>
    [Description("Plate Transport recovered but plate is not picked up. Clear the transport path between Plate Loader and Plate Transport. Reboot the system.")]
    ERROR_XAXISCASSETTETRANSPORT_RECOVER_NO_CASSETTE = 0x932,

    /// <summary>
    /// Unknown error
    /// </summary>
    [Description("Unknown error")]
    ERROR_UNKNOWN = 0xFFFF
}
