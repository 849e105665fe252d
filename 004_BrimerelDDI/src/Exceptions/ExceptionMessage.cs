/*
 * Turns any exception into an error-severity message: an AggregateException is flattened and each
 * inner exception merged in, a BaseException contributes its stored messages, and anything else
 * becomes an unknown-id message with its text as an en-us translation. For a BaseException, the
 * first stored message supplies the id, category, recovery flag, translations and inner messages,
 * while the rest become inner messages.
 */
using System;
using System.Collections.Generic;
using Brimerel.DDI.Data;

namespace Brimerel.DDI.Exceptions
{
    public class ExceptionMessage : MessageData
    {
        public ExceptionMessage()
        {
        }

        public ExceptionMessage(MessageData messageData) : base(messageData)
        {
        }

        /// <summary>
        /// Marks messages built from exceptions that carry no ExceptionMessage of their own.
        /// </summary>
        private const string UnknownMessageId = "UnknownExceptionMessageId";
        public ExceptionMessage(Exception e)
        {
            Severity = EventSeverity.Error;

            switch (e)
            {
                case AggregateException aggregateException:
                    int index = 0;
                    // Filled by HandleBaseException for each base exception in the aggregate.
                    InnerMessages = new List<MessageData>();
                    foreach (var exception in aggregateException.Flatten().InnerExceptions)
                    {
                        if (exception is BaseException baseException)
                        {
                            HandleBaseException(baseException);
                        }
                        else
                        {
                            // Only the first inner exception sets the unknown id; later ones just
                            // add text, so a base exception anywhere in the aggregate overwrites
                            // the id. Example: for [InvalidOperationException,
                            // BadRequestException(m1, m2)], the id becomes the unknown id and then
                            // m1's id, translations hold the first exception's text and m1's
                            // translations, and m2 becomes an inner message.
                            if (index == 0)
                            {
                                MessageId = UnknownMessageId;
                            }

                            MessageTranslations.Add(new MessageTranslation{Locale = "en-us", Message = exception.Message});
                        }

                        index++;
                    }

                    break;
                case BaseException be:
                    HandleBaseException(be);
                    break;
                default:
                    MessageId = UnknownMessageId;
                    MessageTranslations.Add(new MessageTranslation { Locale = "en-us", Message = e.Message });
                    break;
            }
            
        }

        private void HandleBaseException(BaseException baseException)
        {
            if (baseException.ExceptionMessages == null)
                return;
            
            int index = 0;
            // In an aggregate the list is shared, so each base exception adds its inner messages.
            InnerMessages ??= new List<MessageData>(baseException.ExceptionMessages.Count);
            foreach (var exceptionMessage in baseException.ExceptionMessages)
            {
                if (index == 0)
                {
                    MessageTranslations.AddRange(exceptionMessage.MessageTranslations);
                    MessageId = exceptionMessage.MessageId;
                    Category = exceptionMessage.Category;
                    IsRecovered = exceptionMessage.IsRecovered;
                    if (exceptionMessage.InnerMessages != null)
                    {
                        foreach (var exception in exceptionMessage.InnerMessages)
                        {
                            InnerMessages.Add(new MessageData(exception));
                        }
                    }
                }
                else
                {
                    // Messages after the first are kept only as inner messages, not merged into
                    // the top-level fields.
                    InnerMessages.Add(new MessageData(exceptionMessage));
                }

                index++;
            }
        }
    }
}
