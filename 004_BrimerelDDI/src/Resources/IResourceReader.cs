using Brimerel.DDI.Data;
using Brimerel.DDI.Exceptions;

namespace Brimerel.DDI.Resources
{
    /// <summary>
    /// Provides resources by ID.
    /// </summary>
    /// <remarks>Implementers of the service contract need to provides the resource. With this service, clients
    /// can use the same resource data.</remarks>
    public interface IResourceReader
    {
        /// <summary>
        /// Gets the ExceptionMessage having the given ID from the specified resource.
        /// </summary>
        /// <param name="messageId">the ID of the message in the specified resource</param>
        /// <param name="resourceId">the resource ID</param>
        /// <param name="fallback">fallback text if the message could not be resolved</param>
        /// <param name="args">arguments to be applied to place holders in the message text</param>
        /// <returns>the ExceptionMessage</returns>
        ExceptionMessage GetExceptionMessage(string messageId, string resourceId, string fallback, params object[] args);

        /// <summary>
        /// Gets the ExceptionMessage having the given ID from the specified resource.
        /// </summary>
        /// <param name="messageAndResourceId">a single combined message and resource ID, ie. something like "<code>action.not.running@ActionErrorMessages</code>"</param>
        /// <param name="fallback">fallback text if the message could not be resolved</param>
        /// <param name="args">arguments to be applied to place holders in the message text</param>
        /// <returns>the ExceptionMessage</returns>
        ExceptionMessage GetExceptionMessageEx(string messageAndResourceId, string fallback, params object[] args);

        /// <summary>
        /// Gets the MessageData having the given ID from the specified resource.
        /// </summary>
        /// <param name="messageId">the ID of the message in the specified resource</param>
        /// <param name="resourceId">the resource ID</param>
        /// <param name="fallback">fallback text if the message could not be resolved</param>
        /// <param name="args">arguments to be applied to place holders in the message text</param>
        /// <returns>the MessageData</returns>
        MessageData GetMessageData(string messageId, string resourceId, string fallback, params object[] args);

        /// <summary>
        ///  Gets the MessageData having the given ID from the specified resource.
        /// </summary>
        /// <param name="messageAndResourceId">a single combined message and resource ID, ie. something like "<code>action.not.running@ActionErrorMessages</code>"</param>
        /// <param name="fallback">fallback text if the message could not be resolved</param>
        /// <param name="args">arguments to be applied to place holders in the message text</param>
        /// <returns>the MessageData</returns>
        MessageData GetMessageDataEx(string messageAndResourceId, string fallback, params object[] args);
    }
}
