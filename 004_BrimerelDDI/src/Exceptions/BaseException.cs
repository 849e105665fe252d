using System;
using System.Collections.Generic;

namespace Brimerel.DDI.Exceptions
{
    ///<summary>
    /// Base class for all DDI services specific exceptions
    /// As base class it contains all the messages added to handled exceptions by the different 
    /// exceptions that derive from this class. Note that when this exception is thrown manually
    /// one can add messages to it, but other exceptions that implement directly from Exception
    /// will not contain the information added.
    /// Example: If a DataValidationException was thrown with to messages in Enlish and Spanish 
    /// and the Exceptionhell caught a FileNotFoundException, the details of the 
    /// DataValidationException will not be available for the exceptionShell to report.
    ///</summary>
    public class BaseException : Exception
    {
        /// <summary>
        /// Get the messages added to the exception. One Exception may contain
        /// multiple messages, for example with different translations.
        /// </summary>
        public IReadOnlyList<ExceptionMessage> ExceptionMessages
        {
            // Exposes the list read-only; messages are added only through AddMessage and
            // AddMessages.
            get
            {
                return _exceptionMessages;
            }
        }

        /// <summary>
        /// Get the first exception message. There can be more messages available.
        /// </summary>
        public ExceptionMessage ExceptionMessage
        {
            get
            {
                // Throws ArgumentOutOfRangeException when the exception holds no messages.
                return _exceptionMessages[0];
            }
        }

        #region Private

        /// <summary>
        /// Created with the object so it is never null, even before a constructor adds to it.
        /// </summary>
        private readonly List<ExceptionMessage> _exceptionMessages = new List<ExceptionMessage>();

        #endregion Private

        /// <summary>
        /// Create an Base exception
        /// </summary>
        /// <param name="message">The exception message</param>
        public BaseException(ExceptionMessage message) : base(message?.GetMessage())
        {
            AddMessage(message);
        }

        /// <summary>
        /// The base text is taken from the first message. An empty list makes indexing throw, and a
        /// null list gives a null text.
        /// </summary>
        public BaseException(IList<ExceptionMessage> messages) : base(messages?[0].GetMessage())
        {
            AddMessages(messages);
        }

        /// <summary>
        /// Appended at the end; the message at index 0 stays the one returned by ExceptionMessage.
        /// </summary>
        public void AddMessage(ExceptionMessage message)
        {
            _exceptionMessages.Add(message);
        }

        public void AddMessages(IEnumerable<ExceptionMessage> messages)
        {
            // A null collection is ignored rather than raising an error.
            if(messages != null)
                _exceptionMessages.AddRange(messages);
        }
    }

}
