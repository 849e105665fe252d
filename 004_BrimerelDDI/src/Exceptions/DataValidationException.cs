using System.Collections.Generic;

namespace Brimerel.DDI.Exceptions
{
    /// <summary>
    /// This exception should be thrown if data does not comply to the data contract.
    /// </summary>
    public class DataValidationException : BaseException
    {
        /// <summary>
        /// Wraps a single validation message.
        /// </summary>
        public DataValidationException(ExceptionMessage message) : base(message) { }
        /// <summary>
        /// Keeps several validation messages; the first becomes the exception text.
        /// </summary>
        public DataValidationException(IList<ExceptionMessage> messages) : base(messages) { }
    }

}
