/*
 * Defines payloads that report instrument identity, firmware versions, FPGA board versions and
 * configuration items. SystemInfoEventData recognises repeats by comparing all six of its fields.
 * The instrument-info event, its two subtypes and the config-info event instead always report
 * themselves as changed and always update the data store. FWVersionInfo is the shared name, label
 * and version record used by both version lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable]
    [DataContract]
    public class SystemInfoEventData : DataStoreEventData
    {
        [DataMember]
        public string InstModel { get; set; }

        [DataMember]
        public string SerialNumber { get; set; }

        [DataMember]
        public string InstrumentName { get; set; }

        [DataMember]
        public string SWVersion { get; set; }

        [DataMember]
        public string SWBuildNumber { get; set; }

        [DataMember]
        public DateTime SystemBootedOn { get; set; }
      
        /// <summary>
        /// Equal only when all six fields match. Strings compare by value, and DateTime equality
        /// compares ticks without regard to Kind. Other types, and null, go to the base comparison.
        /// </summary>
        public override bool IsDataEqual(EventData data)
        {
            SystemInfoEventData evtData = data as SystemInfoEventData;

            if (evtData != null)
            {
                return InstModel == evtData.InstModel && SerialNumber == evtData.SerialNumber
                     && InstrumentName == evtData.InstrumentName && SWVersion == evtData.SWVersion
                     && SWBuildNumber == evtData.SWBuildNumber && SystemBootedOn == evtData.SystemBootedOn;
            }

            return base.IsDataEqual(data);
        }
    }
    
    [Serializable]
    [DataContract]
    public class FWVersionInfo
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Label { get; set; }
        [DataMember]
        public string Version { get; set; }

        /// <summary>
        /// This is the only constructor, so code creating one must supply all three values, and
        /// there is no parameterless constructor.
        /// </summary>
        public FWVersionInfo(string name, string label, string version)
        {
            this.Name = name;
            this.Label = label;
            this.Version = version;
        }
    }

    [Serializable]
    [DataContract]
    public class InstrumentInfoEventData : DataStoreEventData
    {
        [DataMember]
        public List<FWVersionInfo> VersionInfos { get; set; }

        [DataMember]
        public DateTime BootedOn { get; set; }

        /// <summary>
        /// Starts with an empty version list, so items can be added without a null check.
        /// </summary>
        public InstrumentInfoEventData()
        {
            VersionInfos = new List<FWVersionInfo>();
        }
        /// <summary>
        /// DataStore shall always consume this event.
        /// </summary>
        public override bool AlwaysUpdateDataStore
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Data store is never updated with the EqualData for this event hence overriding the Base class's definition.
        /// Else this event is not persisted to the Event Archive.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public override bool IsDataEqual(EventData data)
        {
            return false;
        }
    }

    /// <summary>
    /// Adds no members and inherits the version list, the boot time and the always-changed
    /// behaviour. Only its type distinguishes it.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GatesheadInfoEventData : InstrumentInfoEventData
    {

    }

    /// <summary>
    /// Like the type above, it has no members of its own and is distinguished only by type.
    /// </summary>
    [Serializable]
    [DataContract]
    public class FaimsInfoEventData : InstrumentInfoEventData
    {

    }

    /// <summary>
    /// Derives from QUASANIXEventData rather than DataStoreEventData and defines neither an
    /// equality override nor AlwaysUpdateDataStore. It carries a list of board versions, which
    /// starts empty.
    /// </summary>
    [Serializable]
    [DataContract]
    public class FPGAInfoEventData : QUASANIXEventData
    {
        [DataMember]
        public List<FWVersionInfo> BoardsInfo { get; set; }
        public FPGAInfoEventData()
        {
            BoardsInfo = new List<FWVersionInfo>();
        }
    }

    /// <summary>
    /// One named configuration setting, holding its value, a configured flag and the time it was
    /// configured.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ConfigInfoItem
    {
        [DataMember]
        public string ItemName { get; set; }

        [DataMember]
        public string ItemValue { get; set; }

        [DataMember]
        public bool IsConfigured { get; set; }

        [DataMember]
        public DateTime ConfiguredOn { get; set; }
    }


    [Serializable]
    [DataContract]
    public class ConfigInfoEventData : DataStoreEventData
    {
        [DataMember]
        public List<ConfigInfoItem> ConfigInfo { get; set; }
        public ConfigInfoEventData()
        {
            this.ConfigInfo = new List<ConfigInfoItem>();
        }
        /// <summary>
        /// DataStore shall always consume this event.
        /// </summary>
        public override bool AlwaysUpdateDataStore
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Data store is never updated with the EqualData for this event hence overriding the Base class's definition.
        /// Else this event is not persisted to the Event Archive.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public override bool IsDataEqual(EventData data)
        {
            return false;
        }
    }
}
