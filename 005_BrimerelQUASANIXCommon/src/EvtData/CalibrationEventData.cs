namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;
    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>The calibration event data.</summary>
    [Serializable]
    [DataContract]
    public class CalibrationEventData : QUASANIXEventData
    {
        /// <summary>Gets or sets the event ID.</summary>
        [DataMember]
        public ushort EventID { get; set; }

        /// <summary>Gets or sets the calibration procedure.</summary>
        [DataMember]
        public int CalibrationProcedure { get; set; }

        /// <summary>Gets or sets a value indicating whether failed.</summary>
        [DataMember]
        public bool Failed { get; set; }

        /// <summary>Gets or sets a value indicating whether aborted.</summary>
        [DataMember]
        public bool Aborted { get; set; }

        /// <summary>Gets or sets a value indicating whether success.</summary>
        [DataMember]
        public bool Success { get; set; }

        /// <summary>Sets the pass/fail/abort value.</summary>
        public double PassFailAbort
        {
            // Clears all three flags first, so only one flag can be set afterwards.
            set
            {
                this.Failed = false;
                this.Aborted = false;
                this.Success = false;

                // 0 means failed, 1 means success, and -1 means aborted. Any other value, such as
                // 0.5, leaves all three flags false.
                if (value == 0)
                {
                    this.Failed = true;
                }
                else if (value == 1)
                {
                    this.Success = true;
                }

                if (value == -1)
                {
                    this.Aborted = true;
                }
            }
        }
    }
}
