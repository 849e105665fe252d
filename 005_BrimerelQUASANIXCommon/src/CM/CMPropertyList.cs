using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.CM
{
    /// <summary>
    /// Property List
    /// </summary>
    [Serializable]
    [XmlRootAttribute("Properties", Namespace = "", IsNullable = false)]
    [DataContract]
    public class CMPropertyList
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CMPropertyList"/> class.
        /// </summary>
        public CMPropertyList()
        {
            // Both lists start empty, not null, so code can enumerate them before any data is
            // assigned.
            Property = new List<CMPropertyType>();
            Group = new List<CMPropertyListGroup>();
        }

        /// <summary>
        /// List of properties for this component.  The list is optional but if provided
        /// it can contain one or more property definitions.
        /// </summary>
        [XmlElement("Property")]
        [DataMember]
        public List<CMPropertyType> Property;

        /// <summary>
        /// List of categories defined for this component.  This list is optional but
        /// if it is provided then it can contain one or more categories.  Each
        /// category must have a unique name.
        /// </summary>
        [XmlElement("Group")]
        [DataMember]
        public List<CMPropertyListGroup> Group;
    }

    /// <summary>
    /// Property definition
    /// </summary>
    [Serializable]
    [DataContract]
    public class CMPropertyType
    {
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [XmlElement]
        [DataMember]
        public string Description;

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [XmlElement]
        [DataMember]
        public CMPropertyTypeType Type;

        /// <summary>
        /// Gets or sets the decimal places.
        /// </summary>
        /// <value>The decimal places.</value>
        [XmlElement]
        [DataMember]
        public byte DecimalPlaces;
        
        /// <summary>
        /// Gets or sets the units.
        /// </summary>
        /// <value>The units.</value>
        [XmlElement]
        [DataMember]
        public string Units;
        
        /// <summary>
        /// Gets or sets the UserLevel.
        /// </summary>
        /// <value>The UserLevel.</value>
        [XmlElement]
        [DataMember]
        public CMPropertyTypeUserLevel UserLevel;
        
        /// <summary>
        /// Gets or sets the Category.
        /// </summary>
        /// <value>The Category.</value>
        [XmlElement]
        [DataMember]
        public CMPropertyTypeCategory Category;

        /// <summary>
        /// Gets or sets the poll cycle duration in seconds.
        /// </summary>
        /// <value>
        /// The poll cycle duration in seconds.
        /// </value>
        [XmlElement]
        [DataMember]
        public byte PollCycleDurationInSec;

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlAttribute]
        [DataMember]
        public string Name;

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        [XmlAttribute]
        [DataMember]
        public long ID;
    }
    
    /// <summary>
    /// Category of properties
    /// </summary>
    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [DataContract]
    public class CMPropertyListGroup
    {
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [XmlElement]
        [DataMember]
        public string Description;

        /// <summary>
        /// The user level of this category of properties.
        /// </summary>
        [XmlElement]
        [DataMember]
        public string UserLevel;

        /// <summary>
        /// Gets or sets the property.
        /// </summary>
        /// <value>The property.</value>
        [XmlElement("Property")]
        [DataMember]
        public List<CMPropertyType> Property;

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlAttribute]
        [DataMember]
        public string Name;

        /// <summary>
        /// Initializes a new instance of the <see cref="CMPropertyListGroup"/> class.
        /// </summary>
        public CMPropertyListGroup()
        {
            // Property starts as an empty list, so an empty group still enumerates without a null
            // check.
            Property = new List<CMPropertyType>();
        }
    }
}
