/*
 * Object model for the command configuration, mapped both to XML and to data contracts. A Commands
 * root holds command groups and components; groups nest recursively and hold command items, each
 * with a list of parameters. CmdItem derives its two script function IDs from its ID. CmdItemParam
 * can copy itself, so callers can work on parameters apart from the configured ones.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.Commands
{
    [Serializable]
    [XmlRoot]
    [DataContract]
    public class Commands : ITNGSerialization
    {
        public Commands()
        {
            CmdGroups = new List<CmdGroup>();
            Components = new List<CmdComponent>();
        }

        /// <summary>
        /// XmlElement on a list means no wrapper: each CmdGroup element sits directly under the
        /// root, whereas Components below are wrapped in a Components element holding Component
        /// elements.
        /// </summary>
        [XmlElement("CmdGroup")]
        [DataMember]
        public List<CmdGroup> CmdGroups { get; set; }

        [XmlArray("Components")]
        [XmlArrayItem("Component")]
        [DataMember]
        public List<CmdComponent> Components { get; set; }

        /// <summary>
        /// Both serialization hooks are empty, so nothing runs after loading and any unknown
        /// element handed to OnUnknownXmlElement is dropped.
        /// </summary>
        public void OnPostDeserialization() { }

        public void OnUnknownXmlElement(object sender, XmlElementEventArgs e) { }
    }

    [Serializable]
    [DataContract]
    public class CmdGroup
    {
        public CmdGroup()
        {
            CmdItems = new List<CmdItem>();
            CmdGroups = new List<CmdGroup>();
        }

        [XmlAttribute("Name")]
        [DataMember]
        public string GroupID { get; set; }

        [XmlElement("CmdGroup")]
        [DataMember]
        public List<CmdGroup> CmdGroups { get; set; }
        
        [XmlElement("CmdItem")]
        [DataMember]
        public List<CmdItem> CmdItems { get; set; }

    }

    [Serializable]
    [DataContract]
    public class CmdItem
    {
        /// <summary>
        /// These defaults apply when the XmlSerializer or code creates the item; data contract
        /// deserialization skips constructors and leaves missing members at their type defaults.
        /// </summary>
        public CmdItem()
        {
            Params = new List<CmdItemParam>();
            CreateActivity = false;
            DaysValid = 0;
            Dest = CommandDestination.MS;
            BeamReqd = false;
        }

        [XmlAttribute]
        [DataMember]
        public bool BeamReqd { get; set; }

        [XmlAttribute]
        [DataMember]
        public bool DevModeReqd { get; set; }

		[XmlAttribute]
		[DataMember]
		public CommandDestination Dest { get; set; }

		[XmlElement]
		[DataMember]
		public string MessageBox { get; set; }

		[XmlElement]
		[DataMember]
		public string GetScript { get; set; }

		[XmlElement]
		[DataMember]
		public string GetScriptParams { get; set; }

		/// <summary>
		/// Derived and not serialized: an item with ID Calib yields Calib_GET here and Calib for
		/// RunScriptFuncID.
		/// </summary>
		public string ParamsScriptFuncID { get { return ID + "_GET"; } }

		[XmlElement]
		[DataMember]
		public string RunScript { get; set; }

		public string RunScriptFuncID { get { return ID; } }

		[XmlArray("Params")]
        [XmlArrayItem("Param")]
		[DataMember]
		public List<CmdItemParam> Params { get; set; }

		[XmlAttribute]
		[DataMember]
		public string ID { get; set; }

		[XmlAttribute]
		[DataMember]
		public string Name { get; set; }

		[XmlAttribute]
		[DataMember]
		public string ResourceID { get; set; }

		[XmlAttribute]
		[DataMember]
		public string HelpID { get; set; }

		[XmlAttribute]
		[DataMember]
		public CommandType Type { get; set; }

		[XmlAttribute]
		[DataMember]
		public bool CreateActivity { get; set; }

		[XmlAttribute]
		[DataMember]
		public string CalmixType { get; set; }

		[XmlAttribute]
		[DataMember]
		public int DaysValid { get; set; }
        
		/// <summary>
		/// XmlIgnore keeps this out of the XML form, while DataMember still carries it in data
		/// contract messages.
		/// </summary>
		[XmlIgnore]
		[DataMember]
		public string ComponentName { get; set; }

        [XmlAttribute]
        [DataMember]
        public string License { get; set; }

		[XmlAttribute]
		[DataMember]
		public bool ParamsAsStruct { get; set; }
	}

    [Serializable]
    [DataContract]
    public class CmdItemParam
    {
		[XmlAttribute]
		[DataMember]
		public string Name { get; set; }

        [XmlAttribute]
        [DataMember]
        public string ResourceID { get; set; }

		[XmlElement]
		[DataMember]
		public string Value { get; set; }

		[XmlElement]
		[DataMember]
		public string VarName { get; set; }

		[XmlElement]
		[DataMember]
		public double Min { get; set; }

		[XmlElement]
		[DataMember]
		public double Max { get; set; }

		[XmlElement]
		[DataMember]
		public int Precision { get; set; }

		[XmlElement]
		[DataMember]
		public string ToolTip { get; set; }

		[XmlAttribute]
		[DataMember]
		public string ToolTipResourceID { get; set; }

		[XmlElement]
		[DataMember]
		public string Type { get; set; }

		[XmlElement]
		[DataMember]
		public uint StringToByteArrayLength { get; set; }

        /// <summary>
        /// Precision defaults to 3 only when the constructor runs, as with XML loading or creation
        /// in code.
        /// </summary>
        public CmdItemParam()
        {
            Precision = 3;
        }

        /// <summary>
        /// Copies all eleven properties into a new instance; a property added to this class stays
        /// at its default in clones unless it is added here too.
        /// </summary>
        public CmdItemParam Clone()
        {
            return new CmdItemParam()
            {
                Name = Name,
                ResourceID = ResourceID,
                Value = Value,
                VarName = VarName,
                Min = Min,
                Max = Max,
                Precision = Precision,
                ToolTip = ToolTip,
                ToolTipResourceID = ToolTipResourceID,
                Type = Type,
                StringToByteArrayLength = StringToByteArrayLength
            };
        }
    }


    [Serializable]
    [DataContract]
    public class CmdComponent
    {
        public CmdComponent()
        {
            CmdGroups = new List<CmdGroup>();
        }

        [XmlAttribute]
        [DataMember]
        public string Name { get; set; }

        [XmlElement("CmdGroup")]
        [DataMember]
        public List<CmdGroup> CmdGroups { get; set; }
    }
}
