using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// A localized message that carries its parameters, severity, and any nested messages.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class MessageData
    {
        /// <summary>
        /// Starts with an empty translation list so callers can add translations without a null
        /// check.
        /// </summary>
        public MessageData()
        {
            MessageTranslations = new List<MessageTranslation>();
        }

        /// <summary>
        /// Shallow copy: the lists are shared with the source, so changing a list through one
        /// object changes it in the other.
        /// </summary>
        public MessageData(MessageData messageData)
        {
            MessageId = messageData.MessageId;
            MessageTranslations = messageData.MessageTranslations;
            MessageParams = messageData.MessageParams;
            Severity = messageData.Severity;
            IsRecovered = messageData.IsRecovered;
            Category = messageData.Category;
            InnerMessages = messageData.InnerMessages;
        }

        /// <summary>
        /// Message ID as defined in the messages file for the language for which it exists.
        /// </summary>
        [DataMember]
        [Required]
        public string MessageId { get; set; }

        /// <summary>
        /// A list of translations for the defined message ID depending on the locale.
        /// </summary>
        [DataMember]
        [Required]
        public List<MessageTranslation> MessageTranslations { get; set; }

        /// <summary>
        /// List of parameters defined in the message of a given message ID.
        /// </summary>
        [DataMember]
        public List<MessageParam> MessageParams { get; set; }

        /// <summary>
        /// The severity of the message.
        /// </summary>
        [DataMember]
        [Required]
        public EventSeverity Severity { get; set; }

        /// <summary>
        /// Indicates if the message has been resolved or if details was provided (like the "Back to normal" message types)
        /// </summary>
        [DataMember]
        public bool? IsRecovered { get; set; }

        /// <summary>
        /// Optional parameter that can be used to classify this message
        /// </summary>
        [DataMember]
        public string Category { get; set; }

        /// <summary>
        /// Inner messages represent errors/warnings that cause the containing MessageData, and thus have a hierarchical relationship
        /// </summary>
        /// <example>
        /// May be used as the OnErrorSample implementation for validation errors;
        /// the Message property of the containing MessageData shall contain a general explanation of the error,
        /// while the inner messages shall each describe a specific error
        /// </example>
        [DataMember]
        public List<MessageData> InnerMessages { get; set; }

        /// <summary>
        /// Wraps value in a typed parameter, sets its unit, creates the parameter list if it is
        /// missing, and returns this so calls can be chained.
        /// </summary>
        public MessageData AddParam(object value, string unit)
        {
            var messageParam = this.GetMessageParam(value);
            messageParam.Unit = unit;

            if (this.MessageParams == null)
            {
                this.MessageParams = new List<MessageParam>();
            }

            this.MessageParams.Add(messageParam);

            return this;
        }

        /// <summary>
        /// Adds each argument without a unit; a null array adds nothing, and a null element becomes
        /// an empty string parameter.
        /// </summary>
        public MessageData AddParams(params object[] args)
        {
            if (args != null)
            {
                foreach (var arg in args)
                {
                    this.AddParam(arg, null);
                }
            }

            return this;
        }

        /// <summary>
        /// Formats only the first translation and ignores the culture when choosing it; the culture
        /// only affects how parameters are formatted. An empty translation list returns an empty
        /// string. Example: "Temp {0}" with 37 and unit "C" gives "Temp 37 C".
        /// </summary>
        public string GetMessage(CultureInfo cultureInfo = null)
        {
            if (this.MessageTranslations?.Count > 0)
            {
                var firstMessage = this.MessageTranslations[0].Message;

                // Skips string.Format when there are no parameters, so literal braces in a message
                // without parameters are not parsed as placeholders.
                if (this.MessageParams?.Count > 0)
                {
                    return string.Format(firstMessage, this.GetParams(cultureInfo));
                }

                return firstMessage;
            }

            return string.Empty;
        }

        /// <summary>
        /// Picks the parameter type from the runtime type of the value; any type not listed here is
        /// stored as a string from ToString().
        /// </summary>
        private MessageParam GetMessageParam(object o)
        {
            // A null value becomes an empty string parameter rather than a null value.
            if (o == null) return new MessageParam<string> { Type = MessageParamDataType.String, Value = string.Empty };

            if (o is string) { var str = (string)o; return new MessageParam<string> { Type = MessageParamDataType.String, Value = str }; }
            if (o is int) { var i = (int)o; return new MessageParam<int> { Type = MessageParamDataType.Integer, Value = i }; }
            if (o is bool) { var b = (bool)o; return new MessageParam<bool> { Type = MessageParamDataType.Boolean, Value = b }; }
            if (o is double) { var d = (double)o; return new MessageParam<double> { Type = MessageParamDataType.Double, Value = d }; }
            if (o is DateTimeOffset) { var d = (DateTimeOffset)o; return new MessageParam<DateTimeOffset>() { Type = MessageParamDataType.DateTimeOffset, Value = d }; }
            
            return new MessageParam<string> { Type = MessageParamDataType.String, Value = o.ToString() };
        }

        /// <summary>
        /// Each parameter is turned into text with its unit appended, so the placeholders receive
        /// strings, not raw values.
        /// </summary>
        private object[] GetParams(CultureInfo cultureInfo = null)
        {
            var result = new List<object>();
            this.MessageParams?.ForEach(o => result.Add(o.GetFormattedString(cultureInfo)));

            return result.ToArray();
        }
    }
}
