/*
 * Data-contract enums for a self-check: whether to start it now or abort, and the states it
 * reports while waiting, running or finished.
 */
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Config
{
	[DataContract]
	public enum SelfCheckSelection
	{
		[EnumMember]
		StartImmediately,
		[EnumMember]
		Abort
	}

	[DataContract]
	public enum SelfCheckStatus
	{
		[EnumMember]
		None,
		[EnumMember]
		RequestingUserInput,
		[EnumMember]
		Running,
		[EnumMember]
		Completed,
		[EnumMember]
		Skipped,
		[EnumMember]
		WaitingForSequenceIdle,
		[EnumMember]
		Failed
	}
}
