#region Using Directives

using System;
using System.Xml.Serialization;

#endregion Using Directives

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// SysInfo Calibration configuration.
    /// </summary>
    [Serializable]
    public class SysInfoCalibration
    {
        /// <summary>
        /// Gets or sets the current calibration mix.
        /// </summary>
        /// <value>The current calibration mix.</value>
        [XmlElement]
        public string CurrentCalMix { get; set; }

        /// <summary>
        /// Gets or sets the current calibration source.
        /// </summary>
        /// <value>The current calibration source.</value>
        [XmlElement]
        public string CurrentCalSource { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SysInfoCalibration"/> class.
        /// </summary>
        public SysInfoCalibration()
        {
            // These defaults remain when the XML has no CurrentCalMix or CurrentCalSource element.
            CurrentCalMix = "Universal";
            CurrentCalSource = "Calvin";
        }
    }
}
