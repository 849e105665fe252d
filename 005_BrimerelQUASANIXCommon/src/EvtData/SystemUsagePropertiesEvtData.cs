/*
 * Turns a list of Lua name/value pairs into a dictionary of system usage properties, which is
 * carried as data-store event data. The constructor runs PopulateProperties once. During that
 * pass, the lookup table renames known Lua keys to prefixed property names, and unknown names pass
 * through unchanged. Entries named "parameters" are skipped. The event updates the data store
 * whatever the acquisition state, and IsDataEqual never reports a match.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Log;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.EvtData
{
  [DataContract]
  public class SystemUsagePropertiesEvtData : DataStoreEventData
  {
    /// <summary>
    /// Maps Lua names to the keys stored in SystemUsageProperties with the default case-sensitive
    /// comparer, so "numMSScans" becomes "System_Usage_Number_Of_MS_Scans_Collected" while
    /// "NumMSScans" is kept as is. Being a field initializer, it is filled before the constructor
    /// body calls PopulateProperties.
    /// </summary>
    private readonly Dictionary<string, string> LuaKeyLookup = new Dictionary<string, string>()
    {
      {"timeSpentInLPM", "System_Usage_Time_Spent_In_LPM"},
      {"timeSpentInSPM", "System_Usage_Time_Spent_In_SPM"},
      {"timeSpentInHPM", "System_Usage_Time_Spent_In_HPM"},
      {"timeWithSource_NSI", "System_Usage_Time_With_NSI"},
      {"timeWithSource_HESI", "System_Usage_Time_With_HESI"},
      {"timeWithSource_APCI", "System_Usage_Time_With_APCI"},
      {"timeWithSource_APPI", "System_Usage_Time_With_APPI"},
      {"timeWithSource_PAPER_SPRAY", "System_Usage_Time_With_Verispray"},
      {"timeWithSource_ESI", "System_Usage_Time_With_ESI"},
      {"timeWithSource_HESI_APCI", "System_Usage_Time_With_HESI_APCI"},
      {"timeWithSource_APCI_COMBO", "System_Usage_Time_With_APCI_COMBO"},
      {"timeWithSource_GATESHEAD", "System_Usage_Time_With_Gateshead_Source"},
      {"timeWithSource_SMART", "System_Usage_Time_With_Smart_Source"},
      {"numMethods", "System_Usage_Number_Of_Methods_Executed"},
      {"xxxx", "System_Usage_Method_Length"},
      {"numMSScans", "System_Usage_Number_Of_MS_Scans_Collected"},
      {"numMS2Scans", "System_Usage_Number_Of_MS2_Scans_Collected"},
      {"numMSnScans", "System_Usage_Number_Of_MSn_Scans_Collected"},
      {"numMS2ITIsoScans", "System_Usage_Number_Of_MS2_IT_Isolation_Scans_Collected"},
      {"numMS2Q1IsoScans", "System_Usage_Number_Of_MS2_Quad_Isolation_Scans_Collected"},
      {"numMS2CIDScans", "System_Usage_Number_Of_MS2_CID_Scans_Collected"},
      {"numMS2HCDScans", "System_Usage_Number_Of_MS2_HCD_Scans_Collected"},
      {"numMS2ETDScans", "System_Usage_Number_Of_MS2_ETD_Scans_Collected"},
      {"numMS2ETDHCDScans", "System_Usage_Number_Of_MS2_ETD_HCD_Scans_Collected"},
      {"numMS2PTRScans", "System_Usage_Number_Of_MS2_PTCR_Scans_Collected"},
      {"numMS2UVPDScans", "System_Usage_Number_Of_MS2_UVPD_Scans_Collected"},
      {"sumLMCorrectionFactor", "System_Usage_Sum_Lock_Mass_Correction_Factor"},
      {"averageLMCorrectionFactor", "System_Usage_Average_Lock_Mass_Correction_Factor"},
      {"numScansWithLockMass", "System_Usage_Number_Of_Scans_With_Lock_Mass"},
      {"numScansWithRunStartLM", "System_Usage_Number_Of_Scans_With_Run_Start_Lock_Mass"},
      {"numScansLockMassIsOnButCorrectionIsZero", "System_Usage_Number_Of_Scans_With_Lock_Mass_And_Zero_Correction"},
      {"numMethodsWithLockMass", "System_Usage_Number_Of_Methods_With_Lock_Mass"},
      {"numMethodsWithoutLockMass", "System_Usage_Number_Of_Methods_Without_Lock_Mass"},
      {"numMethodsWithRunStartLM", "System_Usage_Number_Of_Methods_With_Run_Start_Lock_Mass"},
      {"numMethodsWithIC", "System_Usage_Number_Of_Methods_With_Internal_Calibration"},
      {"numMethodsWithUserDefinedLM", "System_Usage_Number_Of_Methods_With_User_Defined_Lock_Mass"},
      {"numCalFileAlteredDetected", "System_Usage_Number_Of_Times_Cal_File_Altered"},
      {"numSRMScans", "System_Usage_Number_Of_SRM_Scans_Collected"},
      {"numFSMSScans", "System_Usage_Number_Of_FS_MS_Scans_Collected"},
      {"numSIMScans", "System_Usage_Number_Of_SIM_Scans_Collected"},
      {"numFSMS2Scans", "System_Usage_Number_Of_FS_MS2_scans_Collected"},
      {"numNEUScans", "System_Usage_Number_Of_NEU_scans_Collected"},
      {"numPARScans", "System_Usage_Number_Of_PAR_Scans_Collected"},
      {"numPROScans", "System_Usage_Number_Of_PRO_Scans_Collected"},
      {"numPosScans", "System_Usage_Number_Of_Pos_Scans_Collected"},
      {"numNegScans", "System_Usage_Number_Of_Neg_Scans_Collected"},
      {"timeSystemOnButNoAcquisition", "System_Usage_Time_On_But_No_Acquisition"},
      {"timeInStandby", "System_Usage_Time_In_Standby"},
      {"timeInOff", "System_Usage_Time_In_Off"},
      {"timeWithFAIMS", "System_Usage_Time_With_FAIMS"},
      {"numLMCorrectionFactor", "System_Usage_Num_LM_Correction_Factor"}
    };

    /// <summary>
    /// Public serialized result of the population pass; each value is stored as the object it came
    /// in as, without conversion.
    /// </summary>
    [DataMember]
    public Dictionary<string, object> SystemUsageProperties = new Dictionary<string, object>();

    /// <summary>
    /// This constructor is the only place the dictionary is filled; an exception raised inside
    /// PopulateProperties is logged there rather than thrown, so bad entries do not stop
    /// construction.
    /// </summary>
    public SystemUsagePropertiesEvtData(List<LuaValue> values)
    {
      PopulateProperties(values);
    }

    /// <summary>
    /// By default, the acquisition has to be running.
    /// MDESignals can be reported even if an acquisition is not running.
    /// AlwaysUpdateDataStore allow the data to persist regardless of the acquisition state. 
    /// </summary>
    public override bool AlwaysUpdateDataStore => true;

    /// <summary>
    /// Always consider to be different.  
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public override bool IsDataEqual(EventData data)
    {
      // The argument is never inspected, so even an event with an identical property dictionary
      // counts as changed.
      return false;
    }

    private void PopulateProperties(List<LuaValue> values)
    {
      // A null list or a null element throws inside this block. So does a null Name, which
      // TryGetValue rejects. Entries added before the failure stay in the dictionary, and the rest
      // are dropped.
      try
      {
        foreach (LuaValue value in values)
        {
          // The comparison ignores case, so "Parameters" or "PARAMETERS" entries are skipped too;
          // every other name is stored.
          if (string.Compare(value.Name, "parameters", true) != 0)
          {
            if (LuaKeyLookup.TryGetValue(value.Name, out string quasanixKey))
            {
              // A repeated key takes the later value.
              SystemUsageProperties[quasanixKey] = value.Value;
            }
            else
            {
              // An unmapped name is kept under its own Lua name, so a value named "fooBar" is
              // stored under "fooBar".
              SystemUsageProperties[value.Name] = value.Value;
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Logging is the only response to a failure, so callers see a partially filled or empty
        // dictionary rather than an exception.
        Logger.LogError(ex, "Unable to populate system usage properties from given lua values");
      }
    }
  }
}
