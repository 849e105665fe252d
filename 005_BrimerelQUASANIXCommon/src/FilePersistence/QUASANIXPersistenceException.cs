/*
 * Sealed exception for persistence failures that carries a message and an optional inner
 * exception, and can be rebuilt from serialized data through the SerializationInfo constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.FilePersistence
{
    [Serializable]
    public sealed class QUASANIXPersistenceException : QUASANIXException
    {

        /// <summary>
        /// The inner exception defaults to null, so a caller can raise this exception with only a
        /// message.
        /// </summary>
        public QUASANIXPersistenceException(string message, Exception innerEx = null)
          : base(message, innerEx)
        {
        }

        // Constructs a new exception with serialized data.
        public QUASANIXPersistenceException(SerializationInfo info,
           StreamingContext context) : base(info, context)
        {
            // Nothing to do 
        }
    }
}
