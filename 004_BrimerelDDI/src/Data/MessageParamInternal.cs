/*
 * A MessageParam without a value; calling GetValue on it always throws NotSupportedException.
 */
using System;

namespace Brimerel.DDI.Data
{
	internal sealed class MessageParamInternal : MessageParam
	{
		public override object GetValue()
		{
			throw new NotSupportedException();
		}
	}
}
