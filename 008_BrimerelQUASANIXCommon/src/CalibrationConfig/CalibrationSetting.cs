#region Using Directives

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;

#endregion

namespace Brimerel.QUASANIX.Common.CalibrationConfig
{
    /// <summary>
    /// Base class of a single calibration setting
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(LinkTableCalSetting))]
    [KnownType(typeof(ScalarCalSetting))]
    [KnownType(typeof(MDArrayCalSetting))]
    public abstract class CalibrationSetting
    {
        /// <summary>
        /// The value of the setting
        /// </summary>
        [IgnoreDataMember]
        public abstract object Value { get; }

        /// <summary>
        /// Subclasses are serialized through this base type only when listed in a KnownType
        /// attribute on the class, so a new subclass must be added there.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int SubID { get; set; }

        /// <summary>
        /// Kind of the setting (LinkTable, Scalar or MDArray)
        /// </summary>
        [DataMember]
        public string CalSettingType { get; protected set; }

        /// <summary>
        /// Nullable: null means no cal mix type is set.
        /// </summary>
        [DataMember]
        public eCalMixType? CalMix { get; set; }

        [DataMember]
        public ePolarity Polarity { get; set; }
    }

    /// <summary>
    /// A single mass / value pair of a link table
    /// </summary>
    [DataContract]
    public class LinkTableSettingEntry
    {
        /// <summary>
        /// There is no parameterless constructor, so every entry is created with both mass and
        /// value.
        /// </summary>
        public LinkTableSettingEntry(double mass, double value)
        {
            Mass = mass;
            Value = value;
        }

        [DataMember]
        public double Mass { get; set; }

        [DataMember]
        public double Value { get; set; }
    }

    /// <summary>
    /// Calibration setting holding a link table
    /// </summary>
    [DataContract]
    public class LinkTableCalSetting : CalibrationSetting
    {
        /// <summary>
        /// Value is IgnoreDataMember, so each subclass serializes only its typed member. Here Value
        /// hands out the same list object as LinkTable.
        /// </summary>
        public override object Value => LinkTable;

        public LinkTableCalSetting()
        {
            // CalSettingType is set only in the subclass constructors. It is also a DataMember, so
            // deserialized objects carry the stored text.
            CalSettingType = "LinkTable";
        }

        [DataMember]
        public List<LinkTableSettingEntry> LinkTable { get; set; }
    }

    /// <summary>
    /// Calibration setting holding a single value
    /// </summary>
    [DataContract]
    public class ScalarCalSetting : CalibrationSetting
    {
        /// <summary>
        /// Each read of Value boxes ScalarValue into a new object.
        /// </summary>
        public override object Value => ScalarValue;

        public ScalarCalSetting()
        {
            CalSettingType = "Scalar";
        }

        [DataMember]
        public double ScalarValue { get; set; }
    }

    /// <summary>
    /// Calibration setting holding a multi-dimensional array
    /// </summary>
    [DataContract]
    public class MDArrayCalSetting : CalibrationSetting
    {
        public override object Value => MDArray;

        public MDArrayCalSetting()
        {
            CalSettingType = "MDArray";
        }

        /// <summary>
        /// Elements are double?, so a cell can hold null.
        /// </summary>
        [DataMember]
        public MDArray<double?> MDArray { get; set; }
    }
}
