namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;

    using System.Runtime.Serialization;
    using Brimerel.QUASANIX.Common.Devices;
    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>The system state event data.</summary>
    [Serializable]
    [DataContract]
    public class SystemStateEventData : DataStoreEventData
    {
        /// <summary>The no error.</summary>
        public const int NoError = 0;

        /// <summary>Initializes a new instance of the <see cref="SystemStateEventData"/> class.</summary>
        public SystemStateEventData()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="SystemStateEventData"/> class.</summary>
        /// <param name="ssed">The SystemStateEventData object.</param>
        public SystemStateEventData(SystemStateEventData ssed)
        {
            // A null source leaves every field at its default value.
            if (ssed != null)
            {
                this.SysState = ssed.SysState;
                this.Error = ssed.Error;
                this.InstConnected = ssed.InstConnected;
                this.ETDSrcState = ssed.ETDSrcState;
                this.InTransition = ssed.InTransition;
                this.IsBooting = ssed.IsBooting;
            }
        }

        /// <summary>Initializes a new instance of the <see cref="SystemStateEventData"/> class.</summary>
        /// <param name="ss">The system state.</param>
        /// <param name="error">The error.</param>
        /// <param name="isInstConnected">The connected status.</param>
        /// <param name="etdSrcSt">The etd source state.</param>
        /// <param name="inTransition">Inter state transition</param>
        /// <param name="isBooting">Is Booting flag.</param>
        public SystemStateEventData(SystemState ss, uint error, bool isInstConnected, SystemState etdSrcSt, bool inTransition, bool isBooting)
        {
           // The ETD source state is kept separately from the main system state.
           this.SysState = ss;
           this.Error = error;
           this.InstConnected = isInstConnected;
           this.ETDSrcState = etdSrcSt;
            this.InTransition = inTransition;
            this.IsBooting = isBooting;
        }

        /// <summary>The system state.</summary>
        [DataMember]
        public SystemState SysState;

        /// <summary>Gets or sets the error.</summary>
        [DataMember]
        public uint Error;

        /// <summary>The instrument connecting status flag.</summary>
        [DataMember]
        public bool InstConnected;

        /// <summary>Indicates whether inter state transition is happening or not.</summary>
        [DataMember]
        public bool InTransition;

        /// <summary>A flag indicating that the instrument is still booting.</summary>
        [DataMember]
        public bool IsBooting;

        /// <summary>The ETD Source system state.</summary>
        [DataMember]
        public SystemState ETDSrcState;

        /// <summary>Gets IsError.</summary>
        public bool IsError => this.Error != NoError;

        /// <summary>The is data equal.</summary>
        /// <param name="data">The data.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public override bool IsDataEqual(EventData data)
        {
            // All six fields must match for equality. Other event types go to the base comparison.
            SystemStateEventData sSt = data as SystemStateEventData;
            if (sSt != null)
            {
                return this.SysState == sSt.SysState && this.Error == sSt.Error && InstConnected == sSt.InstConnected && this.ETDSrcState == sSt.ETDSrcState && InTransition == sSt.InTransition && IsBooting == sSt.IsBooting;
            }

            return base.IsDataEqual(data);
        }
    }
}
