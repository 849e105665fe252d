namespace Brimerel.QUASANIX.Common.StateMachine
{
    using System;

    /// <summary>
    /// This is teh state machine state not allowed exception.
    /// </summary>
    public class StateNotAllowedException : Exception
    {
        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public StateNotAllowedException()
        {
        }

        /// <summary>
        /// Constructor which accept a custom message.
        /// </summary>
        /// <param name="message"> The exception message.</param>
        public StateNotAllowedException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor which accept a custom message and an inner exception.
        /// </summary>
        /// <param name="message"> The exception message.</param>
        /// <param name="innerException"> The inner exception.</param>
        public StateNotAllowedException(string message, Exception innerException) : base(message, innerException)
        {
        }

        #endregion Constructor
    }
}
