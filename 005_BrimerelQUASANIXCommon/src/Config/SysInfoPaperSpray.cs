#region Using Directives

using System;
using System.Xml.Serialization;

#endregion Using Directives

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// Sysinfo paper spray configuration
    /// </summary>
    [Serializable]
    public class SysInfoPaperSpray
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether to [connect to URSA simulator].
        /// </summary>
        /// <value><c>true</c> if [connect to URSA simulator]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool ConnectToUrsaSimulator { get; set; }

        /// <summary>
        /// Gets or sets the URSA sample rewetting volume.
        /// </summary>
        /// <value>The sample rewetting volume.</value>
        [XmlElement]
        public int SampleRewettingVolume { get; set; }

        /// <summary>
        /// Gets or sets the URSA spray solvent volume.
        /// </summary>
        /// <value>The spray solvent volume.</value>
        [XmlElement]
        public int SpraySolventVolume { get; set; }

        #endregion properties

        #region Construction

        /// <summary>
        /// Constructs the SysInfo paper spray.
        /// </summary>
        public void ConstructSysInfoPaperSpray()
        {
            // This is an ordinary method, not a constructor, so the serializer never calls it;
            // without a call, ConnectToUrsaSimulator keeps bool's default of false anyway.
            ConnectToUrsaSimulator = false;
        }

        #endregion Construction
    }
}
