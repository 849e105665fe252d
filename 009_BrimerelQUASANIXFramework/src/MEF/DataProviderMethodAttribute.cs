/*
 * Exports a method as Func<EventData>, the contract that MEFParts imports as data providers, and
 * records the given Type as its metadata.
 */
using System;
using System.ComponentModel.Composition;

using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.MEF
{
	[MetadataAttribute]
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public class DataProviderMethodAttribute : ExportAttribute, IDataProviderMetadata
	{
		public DataProviderMethodAttribute(Type type) : base(typeof(Func<EventData>))
		{
			// A null type throws as soon as the attribute is built.
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			Type = type;
		}
		public Type Type { get; private set; }
    }
}
