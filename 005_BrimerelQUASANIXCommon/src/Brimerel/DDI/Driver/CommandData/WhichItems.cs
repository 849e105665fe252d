using System;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Driver.CommandData
{
    /// <summary>
    /// Chooses which calibration items to report.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum WhichItems
    {
        [EnumMember]
        All,
    }
}
