/*
 * Event payload describing turbo pumps, the APPI source, the syringe pump, divert valves, the
 * calibrant pump and the dry pump. IsDataEqual compares these piece by piece and returns at the
 * first difference, so an unchanged snapshot can be recognised. GetPeripheralDeviceStatus flattens
 * the snapshot into the smaller PeripheralDeviceStatus record, which holds enum states only.
 * CountNoOfDVs derives the number of connected divert valves from the valve list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.SystemData;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable]
    [DataContract]
    public class PeripheralDeviceStatusEventData : DataStoreEventData
    {
        [DataMember]
        public List<TurboPumpStatus> TurboPumpStatusList { get; set; }
        [DataMember]
        public eAPPIStatus AppiStatus { get; set; }
        [DataMember]
        public bool IsAPPIAttached { get; set; }       
        [DataMember]    
        public SyringPumpStatus SyringeStatus { get; set; }
        [DataMember]    
        public int NumSyringeConfigured { get; set; }
        [DataMember]
        public List<DivertValveStatus> DivertValveStatusList { get; set; }
        [DataMember]
        public CalibrantPumpStatus CalibrantPumpStatus { get; set; }
        [DataMember]
        public DryPumpStatus DryPumpStatus { get; set; }

        /// <summary>
        /// Lists and nested status objects start non-null because the comparison and mapping
        /// methods dereference them without checks. Anything assigned later through the public
        /// setters must also be non-null, or those methods throw.
        /// </summary>
        public PeripheralDeviceStatusEventData()
        {
            TurboPumpStatusList = new List<TurboPumpStatus>();
            SyringeStatus = new SyringPumpStatus();
            NumSyringeConfigured = 0;
            IsAPPIAttached = false;
            DivertValveStatusList = new List<DivertValveStatus>();
            AppiStatus = eAPPIStatus.Ready;
            CalibrantPumpStatus = new CalibrantPumpStatus();
            DryPumpStatus = new DryPumpStatus();           
        }

        // Compares, if current event data is same as the input one, except the data version
        public override bool IsDataEqual(EventData data)
        {
            // IsAPPIAttached is not part of this comparison, so two snapshots that differ only in
            // that flag count as equal.
            PeripheralDeviceStatusEventData evtData = data as PeripheralDeviceStatusEventData;
            if (evtData != null)
            {
                if (NumSyringeConfigured != evtData.NumSyringeConfigured)
                {
                    return false;
                }

                // The counts are checked before the loop below so that indexing evtData's list by
                // i stays in range.
                if (TurboPumpStatusList.Count != evtData.TurboPumpStatusList.Count)
                {
                    return false;
                }

                if (AppiStatus != evtData.AppiStatus)
                {
                    return false;
                }

                // Pumps are paired by list position, not by Type, so the same pumps in a different
                // order compare as unequal.
                for (int i = 0; i < TurboPumpStatusList.Count; i++)
                {
                    if (TurboPumpStatusList[i].Type != evtData.TurboPumpStatusList[i].Type ||
                        TurboPumpStatusList[i].Status != evtData.TurboPumpStatusList[i].Status ||
                        TurboPumpStatusList[i].LifeTime != evtData.TurboPumpStatusList[i].LifeTime ||
                        TurboPumpStatusList[i].Speed != evtData.TurboPumpStatusList[i].Speed ||
                        TurboPumpStatusList[i].ConverterTemperature !=
                        evtData.TurboPumpStatusList[i].ConverterTemperature ||
                        TurboPumpStatusList[i].MotorTemperature != evtData.TurboPumpStatusList[i].MotorTemperature ||
                        TurboPumpStatusList[i].BearingTemperature != evtData.TurboPumpStatusList[i].BearingTemperature ||
                        TurboPumpStatusList[i].Power != evtData.TurboPumpStatusList[i].Power)
                    {
                        return false;
                    }
                }

                if (SyringeStatus.Status != evtData.SyringeStatus.Status ||
                    SyringeStatus.FlowRate != evtData.SyringeStatus.FlowRate ||
                    SyringeStatus.Diameter != evtData.SyringeStatus.Diameter)
                {
                    return false;
                }

                if (DivertValveStatusList.Count != evtData.DivertValveStatusList.Count)
                {
                    return false;
                }

                // Valves are also paired by position, which is safe because the counts were
                // matched just above.
                for (int i = 0; i < DivertValveStatusList.Count; i++)
                {
                    if (DivertValveStatusList[i].Type != evtData.DivertValveStatusList[i].Type ||
                        DivertValveStatusList[i].Status != evtData.DivertValveStatusList[i].Status ||
                        DivertValveStatusList[i].Position != evtData.DivertValveStatusList[i].Position)
                    {
                        return false;
                    }
                }

                if (CalibrantPumpStatus.Status != evtData.CalibrantPumpStatus.Status)
                {
                    return false;
                }

                // The dry pump is compared only when the global SysInfo singleton reports forline
                // pump support, read at the time of comparison. Otherwise any dry pump difference
                // is ignored.
                if (SysInfo.Instance.IsForlinePumpSupported)
                {
                    if (DryPumpStatus.Status != evtData.DryPumpStatus.Status ||
                        DryPumpStatus.LifeTime != evtData.DryPumpStatus.LifeTime ||
                        DryPumpStatus.Speed != evtData.DryPumpStatus.Speed ||
                        DryPumpStatus.Temperature != evtData.DryPumpStatus.Temperature ||
                        DryPumpStatus.Power != evtData.DryPumpStatus.Power)
                    {
                        return false;
                    }
                }
                return true;
            }

            // Other event types, and null, go to the base comparison.
            return base.IsDataEqual(data);
        }

        /// <summary>
        /// Entry 0 of the valve list maps to divert A and entry 1 to divert B. With fewer entries,
        /// a missing valve keeps the UnKnown default set by PeripheralDeviceStatus's constructor,
        /// and entries beyond the second are not used.
        /// </summary>
        public PeripheralDeviceStatus GetPeripheralDeviceStatus()
        {
            PeripheralDeviceStatus status = new PeripheralDeviceStatus();
            status.SyringePumpStatus = SyringeStatus.SyringePumpStatus;
            if (DivertValveStatusList.Count >= 1)
            {
                status.DivertAStatus = DivertValveStatusList[0].eDivertValveStatus;
            }
            if (DivertValveStatusList.Count >= 2)
            {
                status.DivertBStatus = DivertValveStatusList[1].eDivertValveStatus;
            }
            status.IsAPPIAttached = IsAPPIAttached;
            status.CalibrantPumpStatus = CalibrantPumpStatus.CalibrantPumpConnectionStatus;
            status.DryPumpStatus = DryPumpStatus.PumpStatus;
            return status;
        }

        /// <summary>
        /// Counts connected divert valves, where connected means any state other than
        /// DV_NOT_CONNECTED, and checks the second entry first. For example, [connected,
        /// DV_NOT_CONNECTED] gives 1, [DV_NOT_CONNECTED, connected] gives 2, two unconnected valves
        /// give 0, and a list of three or more entries always gives 0.
        /// </summary>
        public int CountNoOfDVs()
        {
            if (DivertValveStatusList.Count == 2)
            {
                if (DivertValveStatusList[1].eDivertValveStatus != eDivertValveStatus.DV_NOT_CONNECTED)
                {
                    return 2;
                }
                else if (DivertValveStatusList[0].eDivertValveStatus != eDivertValveStatus.DV_NOT_CONNECTED)
                {
                    return 1;
                }
            }
            if (DivertValveStatusList.Count == 1)
            {
                if (DivertValveStatusList[0].eDivertValveStatus != eDivertValveStatus.DV_NOT_CONNECTED)
                {
                    return 1;
                }
            }
            return 0;
        }
    }
}
