/*
 * Holds one tune or diagnostics configuration read from XML or a data contract: a tree of
 * TuneDiagItem nodes plus version, role, type, build and instrument attributes.
 * GetFullyQualifiedName fetches the command item list from the communication client and then
 * searches each top-level item depth-first. It names each node from the matching command item or,
 * when none matches, from a resource lookup, and builds a slash-separated path to the requested
 * ID. Small helpers test Type and pad a three-part build number with a fourth part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Brimerel.QUASANIX.Common.CmdData;
using Brimerel.QUASANIX.Common.Commands;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.EvtData;
using Brimerel.QUASANIX.Common.ResourceAccess;
using Brimerel.QUASANIX.Framework;

namespace Brimerel.QUASANIX.Common.TuneDiagConfigData
{
    /// <summary>
    /// Defines a Tune or Diagnostics configuration.
    /// </summary>
    [XmlRoot("TuneDiagConfig")]
    [DataContract]
    [Serializable]    
    public class TuneDiagConfig : ITNGSerialization
    {
        #region Constructor

        public TuneDiagConfig()
        {
            // Starts empty so a freshly built configuration can be iterated without a null check.
            DiagItems = new List<TuneDiagItem>();            
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Each TuneDiagItem element becomes one entry, and items can hold their own DiagItems,
        /// forming the tree that GetFullyQualifiedName searches.
        /// </summary>
        [XmlElement("TuneDiagItem")]
        [DataMember]
        public List<TuneDiagItem> DiagItems { get; set; }

        /// <summary>
        /// Version representing version of the schema for TuneDiagConfig.xml
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public string Version { get; set; }

        /// <summary>
        /// Role attribute of TuneDiagConfig.xml 
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public string Role { get; set; }

        /// <summary>
        /// Type attribute of TuneDiagConfig.xml
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public string Type { get; set; }

        /// <summary>
        /// BuildNumber attribute of TuneDiagConfig.xml
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public string BuildNumber { get; set; }

        /// <summary>
        /// InstrumentType attribute of TuneDiagConfig.xml
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public string InstrumentType { get; set; }

        #endregion Properties

        #region ITNGSerialization implementation
        /// <summary>
        /// Empty, so nothing is adjusted after deserialization.
        /// </summary>
        public void OnPostDeserialization()
        {
            
        } 

        /// <summary>
        /// Empty, so unknown XML elements are ignored.
        /// </summary>
        public void OnUnknownXmlElement(object sender, XmlElementEventArgs e)
        {
            
        }
        #endregion ITNGSerialization implementation

        public bool IsServiceType()
        {
            // The comparison is exact and case-sensitive, so "service" or a null Type gives false.
            return Type == "Service";
        }

        public bool IsDevelopmentType()
        {
            return Type == "Development";
        }

        /// <summary>
        /// Obtains the fully qualified name for the specified tune/diag ID.
        /// 
        /// Returns the full path of the tune/diag ID in the form of Item/children1/children2
        /// </summary>
        public string GetFullyQualifiedName(string diagId)
        {

            
            // The command item list is fetched once per call and then shared by every recursive
            // step below.
            CommandItemsEventData evtData = QUASANIXClient.Instance.QUASANIXCommClient.ProcessCommand<GetCommandItemsEventData>(new GetCommandItemsCmdData(), 15000);
            var commandItemsList = evtData.CommandItems;

            foreach (var item in DiagItems)
            {
                // Each search starts with an empty path. The first top-level item whose subtree
                // holds diagId decides the result, and null means no item matched.
                string fullName = GetFullyQualifiedName(diagId, "", item, commandItemsList);
                if (fullName != null)
                    return fullName;
            }

            return null;
        }

        /// <summary>
        /// Resolves this item's display name, returns path plus that name on an ID match, and
        /// otherwise recurses into the children with the extended path, returning the first hit or
        /// null.
        /// </summary>
        private string GetFullyQualifiedName(string diagId, string path, TuneDiagItem diagItem, List<CmdItemsInfo> commandItems)
        {
            const ResourceFileNames rEnum = ResourceFileNames.TuneDiagnosticCmdRes;
            string cmdItemName = null;        // command item name
            // A matching command item's name takes precedence over the resource string.
            foreach (var cmdItem in commandItems)
            {
                if (cmdItem.ID == diagItem.ID)
                {
                    cmdItemName = cmdItem.Name;
                    break;
                }
            }

            if (cmdItemName == null)
            {
                // Fallback name from the tune/diagnostic resource file, keyed by the item's ID and
                // also passing the item's Name.
                cmdItemName = ResourceReader.GetString(rEnum, diagItem.ID, diagItem.Name);
            }

            // The name is resolved before this check, so a match ends the path with the matching
            // item's own name.
            if (diagItem.ID == diagId)
            {
                return (path + cmdItemName);
            }

            if (diagItem.DiagItems != null)
            {
                // Example: root A whose child B has the wanted ID yields "A/B". Only this call's
                // copy of path changes, so each child starts from the same prefix.
                path = path + cmdItemName + "/";
                foreach (var item in diagItem.DiagItems)
                {
                    string fullName = GetFullyQualifiedName(diagId, path, item, commandItems);
                    if (fullName != null)
                        return fullName;
                }
            }
            return null;
        }

        public string GetBuildNUmberWithRevision()
        {
            if (!string.IsNullOrEmpty(BuildNumber))
            {
                string[] buildNumberSplitted = BuildNumber.Split('.');
                if (buildNumberSplitted.Count() == 3)
                {
                    return this.BuildNumber + ".0";
                }

            }
            return this.BuildNumber;
        }

    }
}
