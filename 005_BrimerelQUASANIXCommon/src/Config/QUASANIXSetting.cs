#region Using Directives

using System;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using Brimerel.QUASANIX.Common.Encryption;
using Brimerel.QUASANIX.Common.Log;

#endregion Using Directives

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// Main configuration class for QUASANIX Setting.
    /// </summary>
    [XmlRoot("QUASANIXSetting")]
    public class QUASANIXSetting : QUASANIXConfigBase<QUASANIXSetting>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the instrument setting.
        /// </summary>
        [XmlElement("Instrument"), NotNull]
        public InstrumentSetting Instrument { get; set; }

        /// <summary>
        /// Gets or sets the version setting.
        /// </summary>
        [XmlElement("Version"), NotNull]
        public VersionSetting Version { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="QUASANIXSetting"/> class.
        /// </summary>
        public QUASANIXSetting()
        {
            // These defaults cover a file that omits Instrument or Version, and also the new
            // QUASANIXSetting() fallback when a load fails.
            Instrument = new InstrumentSetting();            
            Version = new VersionSetting();
        }

        /// <summary>
        /// Handler method that's called when unknown XML element is found while deserialization. Called from
        /// base LoadConfigFromStream method.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">XmlElementEventArgs.</param>
        public override void OnUnknownXmlElement(object sender, XmlElementEventArgs e)
        {
            // Trailer definition elements are expected in these files and have no matching
            // property, so they are skipped without the debug message given for other unknown
            // elements.
            if (e.Element.Name == "TrailerExtraHeaderDefs" || e.Element.Name == "TrailerExtraHeaderDef")
                return;

            base.OnUnknownXmlElement(sender, e);
        }


        #endregion Methods
    }
}
