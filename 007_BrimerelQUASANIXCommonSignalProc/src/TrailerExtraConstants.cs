/*
 * Holds six settable integer positions that all start at -1, so any position reads -1 until a
 * caller assigns it.
 */
namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public class TrailerExtraConstants
    {
        public int PrecursorMzIndex { get; set; } = -1;
        public int PrecursorZIndex { get; set; } = -1;
        public int ElapsedTimeIndex { get; set; } = -1;
        public int InjectionTimeIndex { get; set; } = -1;
        public int IsolationOffsetIndex { get; set; } = -1;
        public int ActivationEnergyIndex { get; set; } = -1;
    }
}
