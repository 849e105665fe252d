/*
 * Lists Ursa failure codes, each with readable Description text, numbered upward from zero in
 * declaration order.
 */
using System.ComponentModel;

namespace Brimerel.QUASANIX.Common.Ursa
{
	/// <summary>
	/// Errors in Ursa.
	/// </summary>
	public enum UrsaErrorCodes
	{
		/// <summary>
		/// Zero means success, and the later codes take 1 through 5.
		/// </summary>
		[Description("No error")]
		NO_ERROR = 0,
		[Description("System error")]
		SystemError,
		[Description("System is not connected")]
		SystemDisconnected,
		[Description("System timed out")]
		SystemTimedOut,
		[Description("TFComm communication error")]
		TFCommCommunicationError,
		[Description("System is not idle to run command")]
		SystemNotIdle,
	};
}
