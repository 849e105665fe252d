/*
 * Stores one typed parameter value; GetValue boxes it so the base class can format it.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
	[System.Serializable]
	[DataContract]
	public class MessageParam<T> : MessageParam
	{
		[DataMember]
		[Required]
		public T Value { get; set; }

		public override object GetValue()
		{
			return Value;
		}
	}
}
