/*
 * Base for typed message parameters, each of which formats its value and optional unit for
 * MessageData.GetMessage.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
	/// <summary>
	/// Lists the five MessageParam&lt;T&gt; forms that MessageData builds, so data contract
	/// serialization can resolve them through this base type.
	/// </summary>
	[System.Serializable]
	[DataContract]
	[KnownType(typeof(MessageParam<int>))]
	[KnownType(typeof(MessageParam<string>))]
	[KnownType(typeof(MessageParam<bool>))]
	[KnownType(typeof(MessageParam<double>))]
	[KnownType(typeof(MessageParam<DateTimeOffset>))]
	[JsonConverter(typeof(MessageParamConverter))]
	public abstract class MessageParam
	{
		[DataMember]
		[System.ComponentModel.DataAnnotations.Required]
		public MessageParamDataType Type { get; set; }

		[DataMember]
		public string Unit { get; set; }

		public abstract object GetValue();

		internal string GetFormattedString(CultureInfo cultureInfo = null)
        {
			// A null culture falls back to invariant formatting, so 1.5 becomes "1.5"; a unit of
			// "mL" then gives "1.5 mL".
			var message = Convert.ToString(GetValue(), cultureInfo ?? CultureInfo.InvariantCulture);

			if (!string.IsNullOrWhiteSpace(this.Unit)) message += " " + this.Unit;
			
            return message;
        }
	}
}
