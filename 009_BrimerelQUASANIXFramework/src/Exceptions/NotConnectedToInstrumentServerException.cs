/*
 * Exception with a fixed "not connected to instrument server" message; it derives from the
 * framework base exception, so a catch of that base also catches it.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Framework.Exceptions
{
	[Serializable]
	public class NotConnectedToInstrumentServerException : QUASANIXFrameworkException, ISerializable
	{
		public NotConnectedToInstrumentServerException() : base("Not Connected To Instrument Server.")
		{
		}

        /// <summary>
        /// Serialization constructor that hands everything to the base, since this type adds no
        /// fields of its own.
        /// </summary>
        public NotConnectedToInstrumentServerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
		{
		}

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
}
