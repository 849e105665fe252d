using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Brimerel.QUASANIX.Common.Log;
using Brimerel.QUASANIX.Common.Log.LoggerFacade;

namespace QUASANIXUtils.ExceptionBase
{
    /// <summary>
    /// Serializable, with GetObjectData and the serialization constructor sharing the "Source" and
    /// "LogLevel" keys.
    /// </summary>
    [Serializable]
    public abstract class QUASANIXExceptionBase : ApplicationException
    {
        /// <summary>
        /// Only the serialization constructor changes this; every other instance keeps Trace.
        /// </summary>
        private readonly FilterLevels logLevel = FilterLevels.Trace;

        protected QUASANIXExceptionBase()
        {
        }

        /// <summary>
        /// Pins this call to the overload taking a plain msg with no format args.
        /// </summary>
        protected QUASANIXExceptionBase(string thrownFrom, int errorCode, string message)
            : this(thrownFrom, errorCode, null, message)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="QUASANIXExceptionBase"/> class.
        /// </summary>
        /// <param name="thrownFrom">QUASANIX class name</param>
        /// <param name="message">exception message</param>
        /// <param name="innerEx">inner exception</param>
        protected QUASANIXExceptionBase(string thrownFrom, string message, Exception innerEx)
            : this(thrownFrom, -1, innerEx, "{0}", message) {}

        /// <summary>
        /// Protected constructor
        /// </summary>
        /// <param name="thrownFrom"></param>
        /// <param name="errorId">Unique Error</param>
        /// <param name="innerException">Base Exception</param>
        /// <param name="msg"> Message that should be logged</param>
        protected QUASANIXExceptionBase(string thrownFrom, int errorId, Exception innerException, string msg)
            : base(msg, innerException)
        {
            Source = thrownFrom;
            // Logged on construction, so every instance built this way is logged even if it is
            // never thrown.
            Logger.LogError(innerException, "{0}, ID {1}, {2}", thrownFrom, errorId, msg);
        }

        /// <summary>
        /// Constructor for the base class
        /// </summary>
        /// <param name="fmt">Message format that should be logged</param>
        /// <param name="args">Message arguments</param>
        protected QUASANIXExceptionBase(string thrownFrom, int errorId, Exception innerException, string fmt, params object[] args)
            : base(string.Format(fmt, args), innerException)
        {
            // Source is set to the caller-supplied name; Exception.Source otherwise defaults to
            // the name of the throwing assembly.
            Source = thrownFrom;
            // Logs the raw format and args, so the logged text matches Message; errorId appears in
            // neither.
            Logger.LogError(innerException, fmt, args);
        }

        protected QUASANIXExceptionBase(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Names must match the keys written in GetObjectData, or deserialization throws.
            Source = info.GetString("Source");
            logLevel = (FilterLevels)info.GetInt32("LogLevel");
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base already writes "Source" (and the message and stack trace).
            base.GetObjectData(info, context);
            // Stored as int and cast back on read, so the enum values must stay stable across
            // serialization.
            info.AddValue("LogLevel", (int)logLevel);
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        /// 
        public override string ToString()
        {
            return string.Format("{0},{1},{2}", Source, logLevel, base.ToString());
        }
    }
}
