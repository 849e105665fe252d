#region Using Directives

using System;
using System.Xml.Serialization;

#endregion Using Directives

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// Sysinfo database configuration object.
    /// </summary>
    [Serializable]
    public class SysInfoDatabase
    {
        /// <summary>
        /// Gets or sets the data retention day.
        /// </summary>
        /// <value>The data retention day.</value>
        [XmlElement]
        public WeekDay DataRetentionDay { get; set; }

        /// <summary>
        /// Gets or sets the data retention time.
        /// </summary>
        /// <value>The data retention time.</value>
        [XmlElement]
        public DayTime DataRetentionTime { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SysInfoDatabase"/> class.
        /// </summary>
        public SysInfoDatabase()
        {
            // The retention schedule defaults to Sunday at PM11 when the XML has no value for it.
            DataRetentionDay = WeekDay.Sunday;
            DataRetentionTime = DayTime.PM11;
        }
    }
}
