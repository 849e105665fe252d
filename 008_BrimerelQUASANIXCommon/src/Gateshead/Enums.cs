/*
 * Enums for a device with a left and a right card slot. They cover card kind and slot,
 * high-voltage supply, emitter, camera LEDs, PID status, optimization moves and modes, device
 * states and error codes. GatesheadCardType and GatesheadEmitterType are backed by byte and
 * ushort, so their values must fit those widths.
 */
using System.ComponentModel;

namespace Brimerel.QUASANIX.Common.Gateshead
{
	public enum GatesheadCardType : byte
	{
		Analytical,
		Infusion,
		Diagnostic
	}

	public enum GatesheadHVPowerSupply
	{
		HV8KV,
		HV2KV,
		NotSupplied
	}

	public enum GatesheadEmitterType : ushort
	{
		NotPresent,
		TaperedTip_15um
	}

	/// <summary>
	/// RightSpray is 1 and the rest follow up to LeftEmitter at 4; no member is 0, the default of
	/// an unset field.
	/// </summary>
	public enum GatesheadCameraLed
	{
		RightSpray = 1,
		RightEmitter,
		LeftSpray,
		LeftEmitter
	}

	public enum GatesheadCardLocation
	{
		Left,
		Right
	}

	public enum GatesheadPIDStatus
	{
		Settling,
		Stable,
		NotStable,
		Off,
		Changing
	}

	public enum GatesheadOptimizationMoveAxis
	{
		X_Axis,
		Y_Axis,
		Z_Axis,
		Diagonal
	}

	public enum EmitterOptimizationMode
	{
		Quick,
		Manual,
		Full
	}

	public enum EmitterOptimizationManualMovementMode
	{
		Diagonal,
		XYZ
	}

	public enum GatesheadStates
	{
		/// <summary>
		/// Each Description is the member name behind a GatesheadStates_ prefix, sometimes
		/// shortened: WaitingForCardInsertion carries GatesheadStates_WaitingCardInsertion, so the
		/// text can't be derived from the name.
		/// </summary>
		[Description("GatesheadStates_Init")]
		Init,
		[Description("GatesheadStates_WaitingCardInsertion")]
		WaitingForCardInsertion,
		[Description("GatesheadStates_WaitingCardRemoval")]
		WaitingForCardRemoval,
		[Description("GatesheadStates_FindingHomePosition")]
		FindingHomePosition,
		[Description("GatesheadStates_MovingDefaultPosition")]
		MovingToDefaultPosition,
		[Description("GatesheadStates_Ready")]
		Ready,
		[Description("GatesheadStates_ActivatingLeftCard")]
		ActivatingLeftCard,
		[Description("GatesheadStates_ActivatingRightCard")]
		ActivatingRightCard,
		[Description("GatesheadStates_InactivatingLeftCard")]
		InactivatingLeftCard,
		[Description("GatesheadStates_InactivatingRightCard")]
		InactivatingRightCard,
		[Description("GatesheadStates_OptimizingLeftCard")]
		OptimizingLeftCard,
		[Description("GatesheadStates_OptimizingRightCard")]
		OptimizingRightCard,
		[Description("GatesheadStates_EjectingLeftCard")]
		EjectingLeftCard,
		[Description("GatesheadStates_EjectingRightCard")]
		EjectingRightCard,
		[Description("GatesheadStates_EjectingBothCards")]
		EjectingBothCards,
		[Description("GatesheadStates_Switching8KvLeftCard")]
		Switching8KvToLeftCard,
		[Description("GatesheadStates_Switching8KvRightCard")]
		Switching8KvToRightCard,
		[Description("GatesheadStates_Error")]
		Error,
		[Description("GatesheadStates_Unknown")]
		Unknown
	}

	public enum GatesheadErrorCodes
	{
		/// <summary>
		/// NO_ERROR is 0 and the codes after it run 1 to 9, ending with OptimizationCancelled.
		/// </summary>
		[Description("No error")]
		NO_ERROR = 0,
		[Description("OptiSpray System error")]
		SystemError,
		[Description("OptiSpray is not connected")]
		SystemDisconnected,
		[Description("OptiSpray timed out")]
		SystemTimedOut,
		[Description("OptiSpray operation cancelled")]
		Cancelled,
		[Description("OptiSpray TFComm communication error")]
		TFCommCommunicationError,
		[Description("OptiSpray is not ready to run command")]
		SystemNotReady,
		[Description("OptiSpray LC Error")]
		LCError,
		[Description("Optimization error")]
		OptimizationError,
		[Description("Optimization cancelled")]
		OptimizationCancelled
	}
}
