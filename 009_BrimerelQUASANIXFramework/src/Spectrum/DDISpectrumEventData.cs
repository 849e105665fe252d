/*
 * Holds the same header, trailer, XY parts and filter string as SpectrumEventData, but as plain
 * properties, without serialization attributes and without the EventData base.
 */
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Framework.Spectrum
{
    public class DDISpectrumEventData
    {
        public SpectrumHeader Header { get; set; } = null;
        public SpectrumTrailer Trailer { get; set; } = null;
        public List<SpectrumXYDataParts> Data { get; set; } = new List<SpectrumXYDataParts>();
        public string FilterString { get; set; } = null;
    }
}
