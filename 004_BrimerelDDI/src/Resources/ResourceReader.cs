using System.Globalization;
using System.Resources;
using Brimerel.DDI.Data;
using Brimerel.DDI.Exceptions;

namespace Brimerel.DDI.Resources
{
    /// <summary>
    /// Reads message texts from one resource set in one culture. The text is looked up by the
    /// message id and carried as the only translation; the arguments become message parameters, so
    /// GetMessage fills the text's placeholders with them.
    /// </summary>
    public class ResourceReader : IResourceReader
    {
        private readonly ResourceManager _resourceManager;
        private readonly CultureInfo _culture;

        public ResourceReader(ResourceManager resourceManager, CultureInfo culture)
        {
            _resourceManager = resourceManager;
            _culture = culture;
        }

        public ExceptionMessage GetExceptionMessage(string messageId, string resourceId, string fallback, params object[] args)
        {
            return new ExceptionMessage(GetMessageData(messageId, resourceId, fallback, args));
        }

        public ExceptionMessage GetExceptionMessageEx(string messageAndResourceId, string fallback, params object[] args)
        {
            return new ExceptionMessage(GetMessageDataEx(messageAndResourceId, fallback, args));
        }

        /// <summary>
        /// The fallback is taken when the resource set or the message is missing.
        /// </summary>
        public MessageData GetMessageData(string messageId, string resourceId, string fallback, params object[] args)
        {
            string text = null;
            try
            {
                text = _resourceManager.GetString(messageId, _culture);
            }
            catch (MissingManifestResourceException)
            {
            }

            var messageData = new MessageData { MessageId = messageId };
            messageData.MessageTranslations.Add(new MessageTranslation { Locale = _culture.Name.ToLowerInvariant(), Message = text ?? fallback });
            return messageData.AddParams(args);
        }

        /// <summary>
        /// Splits "message.id@ResourceId" at the '@'.
        /// </summary>
        public MessageData GetMessageDataEx(string messageAndResourceId, string fallback, params object[] args)
        {
            var ids = messageAndResourceId.Split('@');
            return GetMessageData(ids[0], ids.Length > 1 ? ids[1] : null, fallback, args);
        }
    }
}
