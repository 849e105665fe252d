/*
 * Root object of the tune/diagnostics UI configuration XML: a Version attribute and a list of
 * TuneDiagConfig entries, one per TuneDiagConfig element, each with its own item tree. Its
 * ITNGSerialization hooks are empty, so nothing is adjusted after loading and unknown elements are
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.TuneDiagConfigData
{
    /// <summary>
    /// Defines the structure of TuneDiagUIConfig.xml
    /// </summary>
    [XmlRoot("TuneDiagUIConfig")]
    [DataContract]
    [Serializable]
    public class TuneDiagUIConfig : ITNGSerialization
    {
        #region Constructor

        public TuneDiagUIConfig()
        {
            // Starts empty so a new instance has no configurations rather than a null list.
            DiagConfig = new List<TuneDiagConfig>();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Tune/Diagnostic Configurations defined in TuneDiagUIConfig.xml
        /// </summary>
        [XmlElement("TuneDiagConfig")]
        [DataMember]
        public List<TuneDiagConfig> DiagConfig { get; set; } 

        /// <summary>
        /// Version attribute of TuneDiagUIConfig.xml
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public string Version { get; set; }

        #endregion Properties

        #region ITNGSerialization implementation
        public void OnPostDeserialization()
        {
            
        } 

        public void OnUnknownXmlElement(object sender, XmlElementEventArgs e)
        {
            
        }

        #endregion ITNGSerialization implementation

    }
}
