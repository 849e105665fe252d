using System.Linq;
using System.ComponentModel;

namespace Brimerel.QUASANIX.Common.Gateshead
{
    /// <summary>
    /// Codes are grouped in blocks of one hundred: 0 to 99 are command results, 100s source and
    /// enclosure, 200s warnings, 300 to 599 motors, 600s the left cartridge, 700s the right, 800s a
    /// single cartridge, and 900s diagnostics. The underlying type is ushort, so every value must
    /// stay between 0 and 65535, and the TEST codes sit at the top of that range, well clear of the
    /// blocks below. Values travel as plain numbers, so renumbering any member changes what a
    /// received code means. NO_ERROR is 0, so a zero code reads as "Cartridge Ready".
    /// </summary>
    public enum GatesheadSystemErrorCodes : ushort
    {
        /// <summary>
        ///     No error (gateshead_systems_monitor.h)
        /// </summary>
        [Description("Cartridge Ready")]
        NO_ERROR = 0,


		/// <summary>
		///     Command timeout (gateshead_system_monitor.h)
		/// </summary>
		[Description("Unable to perform action - timeout")]
		ERROR_TIMEOUT = 1,

		/// <summary>
		///     Command failure (gateshead_system_monitor.h)
		/// </summary>
		[Description("Unable to perform action - failure")]
		ERROR_FAILURE = 2,

		/// <summary>
		///     Command invalid value (gateshead_system_monitor.h)
		/// </summary>
		[Description("Invalid value")]
		ERROR_INVALID_VALUE = 3,

		/// <summary>
		/// Command abort (gateshead_system_monitor.h)
		/// </summary>
		[Description("User abort")]
		ERROR_ABORT = 4,

		/// <summary>
		/// Command invalid command parameters (gateshead_system_monitor.h)
		/// </summary>
		[Description("Invalid command parameters")]
		ERROR_INVALID_COMMAND_PARAMETERS = 5,

		/// <summary>
		///     Command abort system errors (gateshead_system_monitor.h)
		/// </summary>
		[Description("System error occurred during command execution")]
		ERROR_ABORT_SYSTEM_ERRORS = 6,

		/// <summary>
		/// Source not mounted
		/// </summary>
		[Description("Source not mounted")]
        ERROR_SOURCE_NOT_MOUNTED = 100,

        /// <summary>
        /// Enclosure opened
        /// </summary>
        [Description("Enclosure opened")]
        ERROR_ENCLOSURE_OPENED = 101,

        #region System warnings
        /// <summary>
        ///     Low flow inactive left card (warning)
        /// </summary>
        [Description("Low-flow on inactive left cartridge, turning off emitter voltage")]
        WARNING_LEFT_CARD_INACTIVE_LOW_FLOW = 200,

        /// <summary>
        ///     Low flow inactive right card (warning)
        /// </summary>
        [Description("Low-flow on inactive right cartridge, turning off emitter voltage")]
        WARNING_RIGHT_CARD_INACTIVE_LOW_FLOW = 201,

        /// <summary>
        ///     Low flow active left card (warning)
        /// </summary>
        [Description("Low-flow on active left cartridge")]
        WARNING_LEFT_CARD_ACTIVE_LOW_FLOW = 202,

        /// <summary>
        ///     Low flow active right card (warning)
        /// </summary>
        [Description("Low-flow on active right cartridge")]
        WARNING_RIGHT_CARD_ACTIVE_LOW_FLOW = 203,

        /// <summary>
        ///     Unknown System State (Warning)
        /// </summary>
        [Description("System may be in an unknown state. Please power cycle the device.")]
        WARNING_UNKNOWN_SYSTEM_STATE = 204,

        /// <summary>
        ///     Low flow inactive single card (warning)
        /// </summary>
        [Description("Low-flow on inactive cartridge")]
        WARNING_CARD_INACTIVE_LOW_FLOW = 205,

        /// <summary>
        ///     Low flow active single card (warning)
        /// </summary>
        [Description("Low-flow on active cartridge")]
        WARNING_CARD_ACTIVE_LOW_FLOW = 206,

		/// <summary>
		/// Sweep cone warning (for best results, Optispray sweep cone required)
		/// </summary>
		[Description("For best results, please use OptiSpray sweep cone.")]
		WARNING_OPTISPRAY_SWEEP_CONE_NOT_PRESENT = 207,

        /// <summary>
        /// Sweep cone warning (verification of sweep cone fail)
        /// </summary>
        [Description("Your sweep cone may be installed incorrectly. Remove source and verify sweep cone alignment.")]
        WARNING_SWEEP_CAP_CONFIG_UNKNOWN = 208,
        #endregion

        #region Motor errors
        /// <summary>
        ///     X-Axis motor busy
        /// </summary>
        [Description("X axis motor busy")]
        ERROR_MOTOR_X_BUSY = 300,

        /// <summary>
        ///     X-Axis motor cannot perform command
        /// </summary>
        [Description("X axis motor cannot perform command")]
        ERROR_MOTOR_X_CANNOT_PERFORM_COMMAND = 301,

        /// <summary>
        ///     X-Axis motor action timeout
        /// </summary>
        [Description("X axis motor action timeout")]
        ERROR_MOTOR_X_ACTION_TIMEOUT = 302,

        /// <summary>
        ///     X-Axis motor home position not found
        /// </summary>
        [Description("X axis motor home position not found")]
        ERROR_MOTOR_X_HOME_NOT_FOUND = 303,

        /// <summary>
        ///     X-Axis motor limit position not found
        /// </summary>
        [Description("X axis motor limit position not found")]
        ERROR_MOTOR_X_LIMIT_NOT_FOUND = 304,

        /// <summary>
        ///     X-Axis motor invalid position (abs)
        /// </summary>
        [Description("X axis motor invalid position")]
        ERROR_MOTOR_X_ABS_POS_INVALID = 305,

        /// <summary>
        ///     Y-Axis motor busy
        /// </summary>
        [Description("Y axis motor busy")]
        ERROR_MOTOR_Y_BUSY = 400,

        /// <summary>
        ///     Y-Axis motor cannot perform command
        /// </summary>
        [Description("Y axis motor cannot perform command")]
        ERROR_MOTOR_Y_CANNOT_PERFORM_COMMAND = 401,

        /// <summary>
        ///     Y-Axis motor action timeout
        /// </summary>
        [Description("Y axis motor action timeout")]
        ERROR_MOTOR_Y_ACTION_TIMEOUT = 402,

        /// <summary>
        ///     Y-Axis motor home position not found
        /// </summary>
        [Description("Y axis motor home position not found")]
        ERROR_MOTOR_Y_HOME_NOT_FOUND = 403,

        /// <summary>
        ///     Y-Axis motor limit position not found
        /// </summary>
        [Description("Y axis motor limit position not found")]
        ERROR_MOTOR_Y_LIMIT_NOT_FOUND = 404,

        /// <summary>
        ///     Y-Axis motor invalid position (abs)
        /// </summary>
        [Description("Y axis motor invalid position")]
        ERROR_MOTOR_Y_ABS_POS_INVALID = 405,

        /// <summary>
        ///     Z-Axis motor busy
        /// </summary>
        [Description("Z axis motor busy")]
        ERROR_MOTOR_Z_BUSY = 500,

        /// <summary>
        ///     Z-Axis motor cannot perform command
        /// </summary>
        [Description("Z axis motor cannot perform command")]
        ERROR_MOTOR_Z_CANNOT_PERFORM_COMMAND = 501,

        /// <summary>
        ///     Z-Axis motor action timeout
        /// </summary>
        [Description("Z axis motor action timeout")]
        ERROR_MOTOR_Z_ACTION_TIMEOUT = 502,

        /// <summary>
        ///     Z-Axis motor home position not found
        /// </summary>
        [Description("Z axis motor home position not found")]
        ERROR_MOTOR_Z_HOME_NOT_FOUND = 503,

        /// <summary>
        ///     Z-Axis motor limit position not found
        /// </summary>
        [Description("Z axis motor limit position not found")]
        ERROR_MOTOR_Z_LIMIT_NOT_FOUND = 504,

        /// <summary>
        ///     Z-Axis motor invalid position (abs)
        /// </summary>
        [Description("Z axis motor invalid position")]
        ERROR_MOTOR_Z_ABS_POS_INVALID = 505,

        /// <summary>
        /// Error destination is within stay-out-zone (would run into obstacle)
        /// </summary>
        [Description("Movement may cause emitter running into obstacle")]
        ERROR_DESTINATION_IN_STAY_OUT_ZONE = 550,
        #endregion
        

        /// <summary>
        /// This marker carries no Description and names no fault. It closes the source and motor
        /// blocks, so a code from 100 to 599 compares at or below it. New source or motor codes
        /// must stay under 600, or range checks against this bound will place them in the left
        /// cartridge block.
        /// </summary>
        MAX_CODE_SOURCE_ERROR = 599,

        #region Left Card
        /// <summary>
        ///     Left card not inserted
        /// </summary>
        [Description( "Left cartridge not inserted" )]
        ERROR_LEFT_CARD_NOT_INSERTED = 600,

        /// <summary>
        ///     Left card handle is not down
        /// </summary>
        [Description( "Left cartridge handle is not down" )]
        ERROR_LEFT_CARD_HANDLE_UP = 601,

        /// <summary>
        ///     Left card failed to connect USB memory
        /// </summary>
        [Description( "Left cartridge failed to enable USB memory" )]
        ERROR_LEFT_CARD_USB_CONNECT = 602,

        /// <summary>
        ///     Left card failed to mount to USB driver
        /// </summary>
        [Description( "Left cartridge failed to mount to USB drive" )]
        ERROR_LEFT_CARD_USB_MOUNT = 603,

        /// <summary>
        ///     Left card failed to unmount to USB driver
        /// </summary>
        [Description( "Left cartridge failed to unmount to USB drive" )]
        ERROR_LEFT_CARD_USB_UNMOUNT = 604,

        /// <summary>
        ///     Left card failed to disconnect USB memory
        /// </summary>
        [Description( "Left cartridge failed to disable to USB memory" )]
        ERROR_LEFT_CARD_USB_DISCONNECT = 605,

        /// <summary>
        /// Left card failed to send file to PC
        /// </summary>
        [Description("Left cartridge failed to send file to PC")]
        ERROR_LEFT_CARD_USB_SEND_FILE = 606,

        /// <summary>
        /// Left card failed to receive file from PC
        /// </summary>
        [Description("Left cartridge failed to receive file from PC")]
        ERROR_LEFT_CARD_USB_RECV_FILE = 607,

        /// <summary>
        ///     Left card failed to read file
        /// </summary>
        [Description( "Left cartridge failed to read file" )]
        ERROR_LEFT_CARD_USB_READ_FILE = 608,

        /// <summary>
        ///     Left card failed to write file
        /// </summary>
        [Description( "Left cartridge failed to write file" )]
        ERROR_LEFT_CARD_USB_WRITE_FILE = 609,

        /// <summary>
        ///     Left card USB temperature instable
        /// </summary>
        [Description( "Left cartridge temperature unstable" )]
        ERROR_LEFT_CARD_TEMPERATURE_UNSTABLE = 610,

        /// <summary>
        ///     Left card not ready to use
        /// </summary>
        [Description( "Left cartridge not ready to use" )]
        ERROR_LEFT_CARD_NOT_READY_TO_USE = 611,

        /// <summary>
        ///     Left card USB temperature out of range
        /// </summary>
        [Description( "Left cartridge temperature out of range" )]
        ERROR_LEFT_CARD_TEMP_OUT_OF_RANGE = 612,

        /// <summary>
        ///     Left card USB temperature sensor error
        /// </summary>
        [Description( "Left cartridge temperature sensor error" )]
        ERROR_LEFT_CARD_RTD_NOT_DETECTED = 613,

        /// <summary>
        ///     Left card USB share dir cannot create
        /// </summary>
        [Description( "Left cartridge share directory could not be created" )]
        ERROR_LEFT_CARD_NFS_MOUNT_CREATE = 614,

        /// <summary>
        ///     Left card USB error over current
        /// </summary>
        [Description( "Left cartridge heater over current" )]
        ERROR_LEFT_CARD_HEATER_OVER_CURRENT = 615,
        
        /// <summary>
        /// Left card optimization not applicable
        /// </summary>
        [Description("Left cartridge optimization not applicable")]
        ERROR_LEFT_CARD_OPTIMZATION_NA = 616,

        /// <summary>
        /// Left card temperature control not applicable
        /// </summary>
        [Description("Left cartridge temperature control not applicable")]
        ERROR_LEFT_CARD_TEMP_CTRL_NA = 617,


        /// <summary>
        /// Left card type is invalid
        /// </summary>
        [Description( "Left cartridge type is invalid" )]
        ERROR_LEFT_CARD_TYPE_INVALID = 618,

		/// <summary>
		/// Left card does not have optimized position to restore
		/// </summary>
		[Description( "Left cartridge does not have optimized position to restore" )]
		ERROR_LEFT_CARD_NO_ROUTINE_OPTIMIZED_POSITION = 619,

		/// <summary>
		/// Left card reached manual optimization range limit
		/// </summary>
		[Description( "Left cartridge reached manual optimization range limit" )]
		ERROR_LEFT_CARD_OUT_OF_MANUAL_OPTIMIZATION_RANGE = 620,

		/// <summary>
		/// Left card is not activated to perform manual optimization
		/// </summary>
		[Description("Left cartridge is not activated, unable to perform manual optimization")]
		ERROR_LEFT_CARD_NOT_ACTIVATED = 621,

        /// <summary>
        /// This is the upper bound of the left cartridge block, 600 to 699. The left, right and
        /// single cartridge blocks keep the same offset for each fault: HANDLE_UP is 601, 701 and
        /// 801, so a code minus its block base gives the same fault on either side. Adding a fault
        /// to one block without the same offset in the other two breaks that pattern.
        /// </summary>
        MAX_CODE_LEFT_CARD_ERROR = 699,
        #endregion

        #region Right Card
        /// <summary>
        ///     Right Card not inserted
        /// </summary>
        [Description( "Right cartridge not inserted" )]
        ERROR_RIGHT_CARD_NOT_INSERTED = 700,

        /// <summary>
        ///     Right Card handle is not down
        /// </summary>
        [Description( "Right cartridge handle is not down" )]
        ERROR_RIGHT_CARD_HANDLE_UP = 701,

        /// <summary>
        ///     Right Card failed to connect USB memory
        /// </summary>
        [Description( "Right cartridge failed to enable USB memory" )]
        ERROR_RIGHT_CARD_USB_CONNECT = 702,

        /// <summary>
        ///     Right Card failed to mount USB
        /// </summary>
        [Description( "Right cartridge failed to mount to USB drive" )]
        ERROR_RIGHT_CARD_USB_MOUNT = 703,

        /// <summary>
        ///     Right Card failed to unmount USB
        /// </summary>
        [Description( "Right cartridge failed to unmount to USB drive" )]
        ERROR_RIGHT_CARD_USB_UNMOUNT = 704,

        /// <summary>
        ///     Right Card failed to disconnect USB memory
        /// </summary>
        [Description( "Right cartridge failed to disable to USB memory" )]
        ERROR_RIGHT_CARD_USB_DISCONNECT = 705,

        /// <summary>
        /// Right card failed to send file to PC
        /// </summary>
        [Description("Right cartridge failed to send file to PC")]
        ERROR_RIGHT_CARD_USB_SEND_FILE = 706,

        /// <summary>
        /// Right card failed to receive file from PC
        /// </summary>
        [Description("Right cartridge failed to receive file from PC")]
        ERROR_RIGHT_CARD_USB_RECV_FILE = 707,

        /// <summary>
        ///     Right Card failed to read file
        /// </summary>
        [Description( "Right cartridge failed to read file" )]
        ERROR_RIGHT_CARD_USB_READ_FILE = 708,

        /// <summary>
        ///     Right Card failed to write file
        /// </summary>
        [Description( "Right cartridge failed to write file" )]
        ERROR_RIGHT_CARD_USB_WRITE_FILE = 709,

        /// <summary>
        ///     Instable temperature of Right Card USB
        /// </summary>
        [Description( "Right cartridge temperature unstable" )]
        ERROR_RIGHT_CARD_TEMPERATURE_UNSTABLE = 710,

        /// <summary>
        ///     Right Card not ready to use
        /// </summary>
        [Description( "Right cartridge not ready to use" )]
        ERROR_RIGHT_CARD_NOT_READY_TO_USE = 711,

        /// <summary>
        ///     Right Card Temperature control out of range
        /// </summary>
        [Description( "Right cartridge temperature out of range" )]
        ERROR_RIGHT_CARD_TEMP_OUT_OF_RANGE = 712,

        /// <summary>
        ///     Right Card Temperature sensor error
        /// </summary>
        [Description( "Right cartridge temperature sensor error" )]
        ERROR_RIGHT_CARD_RTD_NOT_DETECTED = 713,

        /// <summary>
        ///     Right Card USB share dir cannot create
        /// </summary>
        [Description( "Right cartridge share directory could not be created" )]
        ERROR_RIGHT_CARD_NFS_MOUNT_CREATE = 714,

        /// <summary>
        ///     right card heater over current
        /// </summary>
        [Description( "Right cartridge heater over current" )]
        ERROR_RIGHT_CARD_HEATER_OVER_CURRENT = 715,

        /// <summary>
        /// Right card optimization not applicable
        /// </summary>
        [Description("Right cartridge optimization not applicable")]
        ERROR_RIGHT_CARD_OPTIMZATION_NA = 716,

        /// <summary>
        /// Right card temperature control not applicable
        /// </summary>
        [Description("Right cartridge temperature control not applicable")]
        ERROR_RIGHT_CARD_TEMP_CTRL_NA = 717,

        /// <summary>
        /// Right card type is invalid
        /// </summary>
        [Description("Right cartridge type is invalid")]
        ERROR_RIGHT_CARD_TYPE_INVALID = 718,

		/// <summary>
		/// Right card does not have optimized position to restore
		/// </summary>
		[Description( "Right cartridge does not have optimized position to restore." )]
		ERROR_RIGHT_CARD_NO_ROUTINE_OPTIMIZED_POSITION = 719,

		/// <summary>
		/// Right card reached manual optimization range limit
		/// </summary>
		[Description( "Right cartridge reached manual optimization range limit" )]
		ERROR_RIGHT_CARD_OUT_OF_MANUAL_OPTIMIZATION_RANGE = 720,

		/// <summary>
		/// Right card is not activated to perform manual optimization
		/// </summary>
		[Description("Right cartridge is not activated, unable to perform manual optimization")]
		ERROR_RIGHT_CARD_NOT_ACTIVATED = 721,

        /// <summary>
        /// This is the upper bound of the right cartridge block, 700 to 799. Each member uses the
        /// left block's offset plus 100, for example 710 is the same temperature fault as 610.
        /// </summary>
        MAX_CODE_RIGHT_CARD_ERROR = 799,
        #endregion

        #region Card
        /// <summary>
        ///     Card not inserted
        /// </summary>
        [Description( "No Cartridge Inserted" )]
        ERROR_CARD_NOT_INSERTED = 800,

        /// <summary>
        /// Card handle is not down
        /// </summary>
        [Description( "Cartridge handle is not down" )]
        ERROR_CARD_HANDLE_UP = 801,


        /// <summary>
        ///     Card failed to connect USB memory
        /// </summary>
        [Description( "Cartridge failed to enable USB memory" )]
        ERROR_CARD_USB_CONNECT = 802,

        /// <summary>
        ///     Card failed to mount USB
        /// </summary>
        [Description( "Cartridge failed to mount to USB drive" )]
        ERROR_CARD_USB_MOUNT = 803,

        /// <summary>
        ///     Card failed to unmount USB
        /// </summary>
        [Description( "Cartridge failed to unmount USB drive" )]
        ERROR_CARD_USB_UNMOUNT = 804,

        /// <summary>
        ///     Card failed to disconnect USB memory
        /// </summary>
        [Description( "Cartridge failed to disable to USB memory" )]
        ERROR_CARD_USB_DISCONNECT = 805,

        /// <summary>
        /// Card failed to send file to PC
        /// </summary>
        [Description("Cartridge failed to send file to PC")]
        ERROR_CARD_USB_SEND_FILE = 806,

        /// <summary>
        /// Card failed to receive file from PC
        /// </summary>
        [Description("Cartridge failed to receive file from PC")]
        ERROR_CARD_USB_RECV_FILE = 807,

        /// <summary>
        ///     Card failed to read file
        /// </summary>
        [Description( "Cartridge failed to read file" )]
        ERROR_CARD_USB_READ_FILE = 808,

        /// <summary>
        ///     Card failed to write file
        /// </summary>
        [Description( "Cartridge failed to write file" )]
        ERROR_CARD_USB_WRITE_FILE = 809,

        /// <summary>
        ///     Unstable temperature control
        /// </summary>
        [Description( "Cartridge temperature unstable" )]
        ERROR_CARD_TEMPERATURE_UNSTABLE = 810,

        /// <summary>
        ///     Card not ready to use
        /// </summary>
        [Description( "Cartridge not ready to use" )]
        ERROR_CARD_NOT_READY_TO_USE = 811,

        /// <summary>
        ///     Temperature control out of range
        /// </summary>
        [Description( "Cartridge temperature out of range" )]
        ERROR_CARD_TEMP_OUT_OF_RANGE = 812,

        /// <summary>
        ///     Temperature sensor error
        /// </summary>
        [Description( "Cartridge temperature sensor error" )]
        ERROR_CARD_RTD_NOT_DETECTED = 813,

        /// <summary>
        ///     USB share dir cannot create
        /// </summary>
        [Description( "Cartridge share directory could not be created" )]
        ERROR_CARD_NFS_MOUNT_CREATE = 814,

        /// <summary>
        ///     card heater over current
        /// </summary>
        [Description( "Cartridge heater over current" )]
        ERROR_CARD_HEATER_OVER_CURRENT = 815,

        /// <summary>
        /// Card optimization not applicable
        /// </summary>
        [Description("Cartridge optimization not applicable")]
        ERROR_CARD_OPTIMZATION_NA = 816,

        /// <summary>
        /// Card temperature control not applicable
        /// </summary>
        [Description("Cartridge temperature control not applicable")]
        ERROR_CARD_TEMP_CTRL_NA = 817,

        /// <summary>
        /// Card type is invalid
        /// </summary>
        [Description("Cartridge type is invalid")]
        ERROR_CARD_TYPE_INVALID = 818,

		/// <summary>
		/// Card does not have optimized position to restore
		/// </summary>
		[Description( "Cartridge does not have optimized position to restore." )]
		ERROR_CARD_NO_ROUTINE_OPTIMIZED_POSITION = 819,

		/// <summary>
		/// Card reached manual optimization range limit
		/// </summary>
		[Description( "Cartridge reached manual optimization range limit" )]
		ERROR_CARD_OUT_OF_MANUAL_OPTIMIZATION_RANGE = 820,

		/// <summary>
		/// Card is not activated to perform manual optimization
		/// </summary>
		[Description("Cartridge is not activated, unable to perform manual optimization")]
		ERROR_CARD_NOT_ACTIVATED = 821,

        /// <summary>
        /// This is the upper bound of the single cartridge block, 800 to 899. Its offsets match
        /// those of the left and right blocks.
        /// </summary>
        MAX_CODE_CARD_ERROR = 899,
        #endregion

        /// <summary>
        ///     Stable power diagnostics error (returned when Get Diagnostics is done as a last step of a specific activation sequence)
        /// </summary>
        [Description( "Stable power diagnostics error" )]
        ERROR_STABLE_POWER_DIAGNOSTICS = 900,

        /// <summary>
        ///     Max code (diagnostics)
        /// </summary>
        MAX_CODE_DIAGNOSTICS_ERROR = 999,

        #region TEST error codes
        /// <summary>
        /// This member and the ones after it are test codes at the top of the ushort range. Only
        /// 65535 is still free above them. They stay far from the numbered blocks, so no range
        /// check against a MAX_CODE bound will take them for real faults.
        /// </summary>
        [Description("TEST Cartridge Not Inserted")]
        TEST_CARD_NOT_INSERTED = 65531,

        /// <summary>
        /// This is a test code. It fails any check against an upper bound of 999 or less.
        /// </summary>
        [Description("TEST Inactivate Cartridge Failed")]
        TEST_INACTIVATE_CARD_ERROR = 65532,

        /// <summary>
        /// This is a test code, one above the inactivate test code.
        /// </summary>
        [Description("TEST Activate Cartridge Failed")]
        TEST_ACTIVATE_CARD_ERROR = 65533,

        /// <summary>
        /// This is the last test code, one below the ushort maximum of 65535.
        /// </summary>
        [Description("TEST Settling of Temperature Failed")]
        TEST_SETTLE_TEMP_ERROR = 65534,
        #endregion

        [Description("Unknown")]
        Unknown = 65535,
    }
}
