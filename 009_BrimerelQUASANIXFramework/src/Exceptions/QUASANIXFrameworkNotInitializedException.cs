/*
 * Framework exception that always carries the fixed message saying the framework is not
 * initialized; serialization is left entirely to the base class.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Framework.Exceptions
{
	[Serializable()]
    public class QUASANIXFrameworkNotInitializedException : QUASANIXFrameworkException, ISerializable
	{
		public QUASANIXFrameworkNotInitializedException() : base("QUASANIX Framework Not Initialized.")
		{
		}

        /// <summary>
        /// Needed so that a serialized instance can be rebuilt.
        /// </summary>
        public QUASANIXFrameworkNotInitializedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
		{
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
}
