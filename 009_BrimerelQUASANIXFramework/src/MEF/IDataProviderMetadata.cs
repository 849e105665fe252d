using System;

namespace Brimerel.QUASANIX.Framework.MEF
{
    /// <summary>
    /// DataProvider metadata.
    /// </summary>
    public interface IDataProviderMetadata
    {
        /// <summary>
        /// Type of the DataProvider.
        /// </summary>
        Type Type { get; }
    }
}
