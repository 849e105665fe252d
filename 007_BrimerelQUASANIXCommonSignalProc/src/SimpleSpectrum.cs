namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    /// <summary>
    /// This is a value type, but Intensities is an array reference, so copies of the struct share
    /// the same array.
    /// </summary>
    public struct SimpleSpectrum
    {
        /// <summary>
        /// RT in Seconds
        /// </summary>
        public float RTSec { get; set; }
        public float[] Intensities { get; set; }
    }
}
