/*
 * Pairs two float arrays; as a struct, a copy shares both arrays with the original.
 */
namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public struct MassesIntensities
    {
        public float[] Masses { get; set; }
        public float[] Intensities { get; set; }
    }
}
