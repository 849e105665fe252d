using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Gateshead
{
    /// <summary>
    /// This class represents the High Voltage power supply on the card
    /// </summary>
    [Serializable]
    [DataContract]
    public class GatesheadHVStatus
    {
        #region Properties

        /// <summary>
        /// Gets or sets the emitter current at 8kV
        /// </summary>
        [DataMember]
        public float EmitterCurrent8k { get; set; } = 0f;

        /// <summary>
        /// Gets or sets the voltage at 8kV
        /// </summary>
        [DataMember]
        public float Voltage8k { get; set; } = 0f;

        /// <summary>
        /// Gets or sets the emitter current at 2kV
        /// </summary>
        [DataMember]
        public float EmitterCurrent2k { get; set; } = 0f;

        /// <summary>
        /// Gets or sets the voltage at 2kV
        /// </summary>
        [DataMember]
        public float Voltage2k { get; set; } = 0f;

        #endregion // End of Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GatesheadHVStatus" /> class .
        /// </summary>
        public GatesheadHVStatus()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GatesheadHVStatus" /> class .
        /// </summary>
        /// <param name="emitterCurrent8k">emitter current at 8 KV</param>
        /// <param name="voltage8k">voltage at 8 Kv</param>
        /// <param name="emitterCurrent2k">emitter current at 2 KV</param>
        /// <param name="voltage2k">voltage at 2 Kv</param>
        public GatesheadHVStatus(float emitterCurrent8k, float voltage8k,
                                        float emitterCurrent2k, float voltage2k)
        {
            // Values are stored as given; the 8k and 2k pairs are separate readings and no rule
            // links one pair to the other.
            EmitterCurrent8k = emitterCurrent8k;
            Voltage8k = voltage8k;
            EmitterCurrent2k = emitterCurrent2k;
            Voltage2k = voltage2k;
        }

        /// <summary>
        /// Function to compare the cardHV to another cardHV (used to look for changes)
        /// </summary>
        /// <param name="hv">cardHV to status</param>
        /// <returns>true if the objects are equal</returns>
        public bool IsEqual(GatesheadHVStatus hv)
        {
            // Exact float comparison, so any tiny drift in a reading counts as a change; NaN never
            // matches itself, and a null hv argument throws NullReferenceException.
            return (EmitterCurrent8k == hv.EmitterCurrent8k &&
                    Voltage8k == hv.Voltage8k &&
                    EmitterCurrent2k == hv.EmitterCurrent2k &&
                    Voltage2k == hv.Voltage2k);
        }

        #endregion // End of Constructors
    }
}
