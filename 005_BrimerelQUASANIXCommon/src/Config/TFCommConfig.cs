#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Brimerel.QUASANIX.Common.Encryption;
using Brimerel.QUASANIX.Common.Log;

#endregion Using Directives

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// Configuration class for the Brimerel.QUASANIX.Common.TFComm.Config type.
    /// </summary>
    [Serializable]
    public class TFCommConfig<TConfig> : QUASANIXConfigBase<TConfig> where TConfig : TFCommConfig<TConfig>, new()
    {
        #region Properties

        /// <summary>
        /// Gets or sets the modules to be updated.
        /// </summary>
        [XmlArrayItem("Module", typeof(TFCommModuleConfig))]
        public List<TFCommModuleConfig> Modules { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to force update.
        /// </summary>
        /// <value><c>true</c> if [force update]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool ForceUpdate { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// Configuration class for the Brimerel.QUASANIX.Common.TFComm.Config type.
    /// </summary>
    [Serializable]
    public class TFCommModuleConfig
    {
        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the processors.
        /// </summary>
        [XmlArrayItem("Processor", typeof(TFCommProcessorConfig))]
        public List<TFCommProcessorConfig> Processors { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// Configuration class for the Brimerel.QUASANIX.Common.TFComm.Config type.
    /// </summary>
    [Serializable]
    public class TFCommProcessorConfig
    {
        #region Properties

        /// <summary>
        /// Gets or sets the image name of the application/process in the Static folder.
        /// </summary>
        [XmlElement]
        public string ImageName { get; set; }

        /// <summary>
        /// Gets or sets the update file.
        /// </summary>
        [XmlElement]
        public string BinaryFile { get; set; }

        /// <summary>
        /// Gets or sets the major version.
        /// </summary>
        [XmlElement]
        public short Major { get; set; }

        /// <summary>
        /// Gets or sets the minor version.
        /// </summary>
        [XmlElement]
        public short Minor { get; set; }

        /// <summary>
        /// Gets or sets the branch version.
        /// </summary>
        [XmlElement]
        public short Branch { get; set; }

        /// <summary>
        /// Gets or sets the build version.
        /// </summary>
        [XmlElement]
        public short Build { get; set; }

        /// <summary>
        /// Gets or sets the id/type (as in PCB_ID or just ID for processors).
        /// </summary>
        [XmlAttribute]
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets the type (as in PBC or CCB for logicboards).
        /// </summary>
        [XmlAttribute]
        public string Type { get; set; }
        #endregion Properties
    }
}
