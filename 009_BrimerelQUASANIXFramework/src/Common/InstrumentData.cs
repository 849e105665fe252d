using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Framework.Common
{
    /// <summary>
    /// Used by an Instrument client to wrap raw data. 
    /// This type does not make a lot of logical sense for the data, but is provided as a convenience if an Instrument requires this type.
    /// </summary>
    [Serializable()]
    [DataContract]
    public class InstrumentData : BaseData<InstrumentData>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentData"/> class.
        /// </summary>
        public InstrumentData()
        {

        }
    }
}
