namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// Interface for all the data instances
    /// </summary>
    public interface ITNGDataPacket
    {
        /// <summary>
        /// Byte Array
        /// </summary>
        byte[] Data { set; }

        /// <summary>
        /// Copies data from this instance to the destination
        /// </summary>
        /// <param name="destination">Destination Array</param>
        void Copy(byte[] destination);
    }
}
