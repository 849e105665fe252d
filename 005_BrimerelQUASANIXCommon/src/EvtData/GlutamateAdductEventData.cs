/*
 * Describes one adduct by formula, mass, multimer count, charge and a separate default charge; the
 * empty constructor leaves the formula null and the numbers zero.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [DataContract]
    [Serializable]
    public class GlutamateAdductEventData : QUASANIXEventData
    {
        [DataMember]
        public string Formula { get; set; }

        [DataMember]
        public double Mass { get; set; }

        [DataMember]
        public int Multimer { get; set; }

        [DataMember]
        public int Charge { get; set; }

        [DataMember]
        public int DefaultCharge { get; set; }

        public GlutamateAdductEventData()
        {
        }

        /// <summary>
        /// Copies the five arguments into the properties one to one, without validation.
        /// </summary>
        public GlutamateAdductEventData(string formula, double mass, int multimer, int charge, int defaultcharge)
        {
            Formula = formula;
            Mass = mass;
            Multimer = multimer;
            Charge = charge;
            DefaultCharge = defaultcharge;
        }
    }
}
