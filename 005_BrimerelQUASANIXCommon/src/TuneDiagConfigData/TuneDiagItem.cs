using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brimerel.QUASANIX.Common.TuneDiagConfigData
{
    /// <summary>
    /// define the default structure of a tune diagnostic item
    /// </summary>
    /// <remarks>add attributes DataContract and DataMember so this class can be
    /// serialized to a configuration file that can be deserialized in a low trust environment
    /// </remarks>
    [Serializable]
    [DataContract]
    public class TuneDiagItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TuneDiagItem()
        {
            // Each item starts with an empty child list, so callers can add sub items without a
            // null check.
            DiagItems = new List<TuneDiagItem>();
            // These three selection flags default to true, so an item whose attributes are missing
            // from the file behaves as auto-selecting.
            AutoChildSelection = true;
            AutoSelection = true;
            SelectWhenParentSelected = true;
            // The two option flags default to false; a value read from configuration overrides
            // these defaults.
            InvalidateCurrentCalDate = false;
            CheckOnlyOption = false;
        }

        /// <summary>
        /// Gets or sets the sub diagnostic items belonging to this item.
        /// </summary>
        [XmlElement("TuneDiagItem")]
        [DataMember]
        public List<TuneDiagItem> DiagItems { get; set; }

        /// <summary>
        /// Gets or sets name of the diagnostic item (human readable string)
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets numerical id of the diagnostic item
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets simple bit mask indicating instrument model instances.
        /// (ex: Element - 0x1, Igniter - 0x2, Both - 0x3. 
        /// Element X, Element XR, Element HR, Orbitrap. 
        /// 1 << ((int)InstModel - 1);)
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public string InstModel { get; set; }

        /// <summary>
        /// Gets or sets indicating instrument polarity to run Calibration for
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public string DiagPolarity { get; set; }
        
        /// <summary>
        /// Gets or sets indicating Cal Mix to fetch the current Cal Date when it is not available from Post CalMix step
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public string CurrentCalMix { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether check/uncheck of parent it automatically checks/unchecks all 
        /// its child item.
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public bool AutoChildSelection {get;set;}

        /// <summary>
        /// Gets or sets a value indicating whether when the parent item is updated the child items are also updated to reflext
        /// the same state. By default the value will be true. Some sub configs like Element and GCIS we do not want to do this.
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public bool AutoSelection {get;set;}

        /// <summary>
        /// Gets or sets a value indicating whether we are able to select the child against to the parent. When AutoSelection
        /// is set to true, we can't select[by default] the child items.
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public bool SelectWhenParentSelected {get;set;}

        /// <summary>
        /// Gets or sets a value indicating whether this diagnostics is not really diagnostics instead an option to check 
        /// instead of list of other diagnostics. Will be used to implement UI feature where option can be checked either 
        /// from main(sub menu will be disabled) or from submenu(main one will be disabled) but not from both.
        /// Examples: 'Force Open Lenses to 70%', 'Force Open Lenses to 85%', 'Set Ion Lens Based on Calibration'
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public bool CheckOnlyOption { get; set; }

        /// <summary>
        /// Gets or sets an optional user provided parameter string that can provide any
        /// additional information to conversation terminal to inform the task processor
        /// for the needs to shortcut some diagnostics items like to invalidate calibration
        /// only on target polarity for source optimization on a given channel in scanning
        /// with one polarity only, instrument
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public string DevModeParam { get; set; }
        
        /// <summary>
        /// Gets or sets the user or Dev facing MessageBox string. 
        /// When supplied, it takes precedence over the Name or the MessageBoxString
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public string DevModeName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if this diagnostics item has greyed out nested
        /// list of registry values as its optional parameters.
        /// inline to the main diagnostics item
        /// </summary>
        [XmlIgnore]
        [DataMember]
        public bool HasParameters { get; set; }
        
        /// <summary>
        /// Gets or sets an optional user-friendly string to prompt the user during this diag item execution. 
        /// It should ask the user to do something manually related to the Diagnostics item like flipping an external switch etc.
        /// </summary>
        [XmlIgnore]
        [DataMember]
        public string MessageBoxString { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if a report should be generated for this diagnostics item
        /// </summary>
        [XmlIgnore]
        [DataMember]
        public bool GenerateReport { get; set; }

        /// <summary>
        /// Gets or sets Calibration mix label associated with this diagnostics item, MU for Mercury and Thorium, and Cal Mix 2 for MAT and Orbitrap
        /// </summary>
        [XmlIgnore]
        [DataMember]
        public string  CalmixType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if calibration status should be set to 'Cal Required' for this diagnostics item
        /// </summary>
        [XmlIgnore]
        [DataMember]
        public bool InvalidateCurrentCalDate { get; set; }


        /// <summary>
        /// Gets or sets Legacy component to assess the diagnostics status
        /// For PositionScalesHomed - target CalClass determination key
        /// </summary>
        [XmlIgnore]
        [DataMember]
        public string ComponentName { get; set; }

        /// <summary>
        /// Gets or sets UI flag indicating which diagnostics component is still
        /// requesting a beam and should not be interrupted with additional Diagnostics functions
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public bool BeamReqd { get; set; }

        /// <summary>
        /// Gets or sets Short diagnostics item description for the infoIcon tool tip
        /// </summary>
        [XmlIgnore]
        [DataMember]
        public string Tooltip { get; set; }

        /// <summary>
        /// Gets or sets Extended diagnostics item description for the infoIcon tool tip
        /// </summary>
        [XmlIgnore]
        [DataMember]
        public string ExtendedTooltip { get; set; }

        /// <summary>
        /// Gets or sets the list of properties to enable.
        /// Customer configuration can be used to selectively hide
        /// specific menu structures and also prevent them
        /// from being run in case the user still selects
        /// one. Example: Shortcuts, Automation etc.
        /// </summary>
        [XmlAttribute("Enable")]
        [DataMember]
        public string EnableProperties { get; set; }

        /// <summary>
        /// Gets or sets the list of properties to disable.
        /// Customer configuration can be used to selectively hide
        /// specific menu structures and also prevent them
        /// from being run in case the user still selects
        /// one. Example: Shortcuts, Automation etc.
        /// </summary>
        [XmlAttribute("Disable")]
        [DataMember]
        public string DisableProperties { get; set; }


        /// <summary>
        /// Gets or sets the list of general properties to enable or disable.
        /// </summary>
        [XmlAttribute("Properties")]
        [DataMember]
        public string GeneralProperties { get; set; }
    }
}
