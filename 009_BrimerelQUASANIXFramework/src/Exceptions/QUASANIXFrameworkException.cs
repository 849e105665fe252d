/*
 * Base exception for the framework. The two exceptions above and MEFFactory's missing-assembly
 * error derive from it, so catching this type covers all of them.
 */
using System;

namespace Brimerel.QUASANIX.Framework.Exceptions
{
	[Serializable]
	public class QUASANIXFrameworkException : Exception
    {
		public QUASANIXFrameworkException()
		{
		}

        public QUASANIXFrameworkException(string message)
            : base(message)
		{
        }

        public QUASANIXFrameworkException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor that the derived types' own serialization constructors chain
        /// to.
        /// </summary>
        public QUASANIXFrameworkException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
		{
		}

        /// <summary>
        /// Only forwards to Exception, because this type stores no extra state to serialize.
        /// </summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
    }
}
