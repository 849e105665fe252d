/*
 * Holds one heavy-label entry: the mass shift, the label text appended to names, and the residue
 * character it applies to.
 */
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public class HeavyModResult
    {
        public HeavyModResult(double modificationMass, string heavyModStr, char heavyModAA) {
            ModificationMass = modificationMass;
            HeavyModStr = heavyModStr;
            HeavyModAA = heavyModAA;
        }

        public double ModificationMass { get; }
        public string HeavyModStr { get; }
        public char HeavyModAA { get; }
    }
}
