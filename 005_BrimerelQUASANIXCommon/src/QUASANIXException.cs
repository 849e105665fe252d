/*
 * Exception type with the usual message and inner-exception constructors, plus the serialization
 * constructor, which rebuilds an instance from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common
{
    [Serializable]
    public class QUASANIXException : Exception, ISerializable
    {        
        public QUASANIXException()
        {
        }

        public QUASANIXException(string message) : base(message)
        {
        }

        public QUASANIXException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public QUASANIXException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Adds nothing beyond the base; a field added to this class would need writing here
            // and reading back in the serialization constructor.
            base.GetObjectData(info, context);
        }
    }
}
