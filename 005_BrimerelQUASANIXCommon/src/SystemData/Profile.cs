/*
 * Holds calibration gas levels, byte-packed interop structs and identifier constants. The structs
 * use sequential layout with Pack = 1, so fields sit back to back with no padding. Their order and
 * types set every byte offset, and reordering or retyping a field shifts each later field. The
 * 64-byte arrays are marshalled inline, not as pointers. RdbkParamId and SysParamId hold text
 * identifiers prefixed with "e", each next to an integer Invalid of -1 and a string invalid id.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimerel.QUASANIX.Common.SystemData
{
    /// <summary>
    /// Defines the calibration gas levels.
    /// </summary>
    public enum CalGasLevel
    {
        /// <summary>
        /// By implicit numbering, Off is 0, EI is 1 and CI is 2.
        /// </summary>
        Off,
        EI,
        CI,
    };

    /// <summary>
    /// Struct used to map between the Dataa System IDs and the Lua Keys
    /// Used by CF to generate the Map
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CalIndexLuaKeyMapEntry
    {
        /// <summary>
        /// With Pack = 1 the record is 4 + 64 + 64 = 132 bytes.
        /// </summary>
        public int eCalIndex;
        /// <summary>
        /// Marshalled inline as a fixed 64-byte buffer. The managed array should hold 64 bytes so
        /// the following field keeps its offset.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public Byte[] cLuaKeyString;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public Byte[] cLuaDeviceName;
    }
    /// <summary>
    /// Struct used to map between the Dataa System IDs and the Lua Keys
    /// Used by TF to extract the map.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CalModeSubIdMapEntry
    {
        /// <summary>
        /// Three 4-byte ints make a 12-byte record.
        /// </summary>
        public int eCalIndex;
        public int eCFMode;
        public int nSubId;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CalDataEntry
    {
        public int eCalIndex;   // Definitions are in the g_device_table in LensMotorDS.cpp
        /// <summary>
        /// The layout is two ints (8 bytes), four single bytes (4), then two doubles (16), for 28
        /// bytes in all. The first double starts at offset 12 because packing adds no alignment
        /// padding.
        /// </summary>
        public int nCalDataEntryIdx;

        /// <summary>
        /// These are one-byte fields paired by polarity, positive then negative, in the same order
        /// as dValPosMode and dValNegMode below.
        /// </summary>
        public Byte cEntryValueSetByPos;
        public Byte cEntryValueSetByNeg;

        /// <summary>
        /// Kept as a Byte so the packed field stays one byte wide. A C# bool field marshals as four
        /// bytes by default and would shift every later offset.
        /// </summary>
        public Byte nSameValueForBothPolarity; //bool
        public Byte nValueType; //bool
        public Double dValPosMode;
        public Double dValNegMode;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LinkTableDS
    {
        public int eCalIndex;   // Definitions are in the g_device_table in LensMotorDS.cpp
        public int nSubId;
        /// <summary>
        /// The first 10 bytes are two ints and two single bytes. The two LinkTableStruct fields
        /// follow inline, positive first, so their layout also counts toward this record's size.
        /// </summary>
        public Byte cEntryValueSetByPos;
        public Byte cEntryValueSetByNeg;
        public LinkTableStruct linkTablePos;
        public LinkTableStruct linkTableNeg;
    };

    public static class RdbkParamId
    {
        /// <summary>
        /// This is the integer sentinel -1. Invalid_Id below is its text counterpart.
        /// </summary>
        public const int Invalid = -1;

        public const string Invalid_Id = "eInvalid_Id";
        public const string TQ_SPRAY_V_R = "eTQ_SPRAY_V_R";
        public const string TQ_SPRAY_C_R = "eTQ_SPRAY_C_R";
        public const string TQ_SWEEP_P_R = "eTQ_SWEEP_P_R";
        public const string TQ_SHEATH_P_R = "eTQ_SHEATH_P_R";
        public const string TQ_AUX_P_R = "eTQ_AUX_P_R";
        public const string TQ_CAP_T_R = "eTQ_CAP_T_R";
        public const string TQ_VAP_T_R = "eTQ_VAP_T_R";
        public const string TQ_ION_GAUGE_R = "eTQ_ION_GAUGE_R";
        public const string CA_SPRAY_V_R = "eCA_SPRAY_V_R";
        public const string CA_SPRAY_I_R = "eCA_SPRAY_I_R";
        public const string CA_SWEEP_P_R = "eCA_SWEEP_P_R";
        public const string CA_SHEATH_P_R = "eCA_SHEATH_P_R";
        public const string CA_AUX_P_R = "eCA_AUX_P_R";
        public const string CA_CAP_T_R = "eCA_CAP_T_R";
        public const string CA_APCI_T_R = "eCA_APCI_T_R";
        public const string CA_ION_GAUGE_R = "eCA_ION_GAUGE_R";

        /// <summary>
        /// The constant names don't always mirror their text. Here RIGHT and LEFT come at the end
        /// of the value.
        /// </summary>
        public const string GH_CARD_RIGHT_T_R = "eGH_CARD_T_R_RIGHT";
        public const string GH_CARD_LEFT_T_R = "eGH_CARD_T_R_LEFT";

        /// <summary>
        /// SysParamId.TF_FMS_FAIMS_GAS has the same constant name but a different value, so qualify
        /// the name with its class.
        /// </summary>
        public const string TF_FMS_FAIMS_GAS = "eFMS_GAS_FLOW_TOTAL_R";
        public const string TF_FMS_INNER_ELEC_TEMP = "eFMS_INNER_ELEC_TEMP_R";
        /// <summary>
        /// The value names OUTER_ELEC1, a detail the constant name leaves out.
        /// </summary>
        public const string TF_FMS_OUTER_ELEC_TEMP = "eFMS_OUTER_ELEC1_TEMP_R";

        public const string TF_CVN_SPRAY_V_R = "eCVN_SPRAY_V_R";

        public const string MK_ION_SRC_TEMP_R = "eMK_ION_SRC_TEMP_R";
        public const string MK_CI_GAS_FLOW_R = "eMK_CI_GAS_FLOW_R";
        public const string MK_ION_OPTICS_TEMP_R = "eMK_ION_OPTICS_TEMP_R";
        public const string MK_FILAMENT_POWER_R = "eMK_FILAMENT_POWER_R";
        public const string MK_FILAMENT_SELECTION_R = "eMK_FILAMENT_SELECTION_R";
        public const string MK_EMISSION_CURRENT_R = "eMK_EMISSION_CURRENT_R";
        public const string MK_ELECTRON_ENERGY_R = "eMK_ELECTRON_ENERGY_R";
        public const string MK_CAL_GAS_R = "eMK_CAL_GAS_R";
    }

    public static class SysParamId
    {
        /// <summary>
        /// This is the same -1 sentinel as RdbkParamId.Invalid.
        /// </summary>
        public const int Invalid = -1;

        public const string CF_SysParam_Invalid = "eCF_SysParam_Invalid";
        public const string TF_TQ_AUX_P = "eTF_TQ_AUX_P";
        public const string TF_TQ_CAP_T = "eTF_TQ_CAP_T";
        public const string TF_TQ_COL_T = "eTF_TQ_COL_T";
        public const string TF_TQ_SHEATH_P = "eTF_TQ_SHEATH_P";
        public const string TF_TQ_SWEEP_P = "eTF_TQ_SWEEP_P";
        public const string TF_TQ_VAP_T = "eTF_TQ_VAP_T";
        public const string TF_TQ_SPRAY_I = "eTF_TQ_SPRAY_I";
        public const string TF_TQ_SPRAY_V = "eTF_TQ_SPRAY_V";

        public const string TF_CA_AUX_P = "eTF_CA_AUX_P";
        public const string TF_CA_CAP_T = "eTF_CA_CAP_T";
        public const string TF_CA_COL_T = "eTF_CA_COL_T";
        public const string TF_CA_SHEATH_P = "eTF_CA_SHEATH_P";
        public const string TF_CA_SWEEP_P = "eTF_CA_SWEEP_P";
        public const string TF_CA_APCI_T = "eTF_CA_APCI_T";
        public const string TF_CA_SPRAY_I = "eTF_CA_SPRAY_I";
        public const string TF_CA_SPRAY_V = "eTF_CA_SPRAY_V";

        /// <summary>
        /// The value is mixed case, unlike the all-caps ids around it, and must be used exactly as
        /// written.
        /// </summary>
        public const string TF_FMS_FAIMS_GAS = "eTF_FMS_FAIMSGas";
        public const string TF_FMS_Mode = "eTF_FMS_Mode";
        public const string TF_FMS_INNER_ELEC_TEMP = "eTF_FMS_INNER_ELEC_TEMP";
        public const string TF_FMS_OUTER_ELEC_TEMP = "eTF_FMS_OUTER_ELEC_TEMP";

        public const string TF_CVN_SPRAY_V = "eTF_CVN_SPRAY_V";

        public const string MK_ION_SRC_TEMP = "eMK_ION_SRC_TEMP";
        public const string MK_FILAMENT = "eMK_FILAMENT";
        public const string MK_FILAMENT_NUMBER = "eMK_FILAMENT_NUMBER";
        public const string MK_CAL_GAS = "eMK_CAL_GAS";
        public const string MK_ION_MODE = "eMK_ION_MODE";
        public const string MK_GAS_FLOW = "eMK_GAS_FLOW";
        public const string MK_CI_GAS_PORT = "eMK_CI_GAS_PORT";
        public const string MK_CI_GAS_TYPE = "eMK_CI_GAS_TYPE";
        public const string MK_CI_PORTA_GAS_TYPE = "eMK_CI_PORTA_GAS_TYPE";
        public const string MK_CI_PORTB_GAS_TYPE = "eMK_CI_PORTB_GAS_TYPE";
        public const string MK_REPELLER_VOLTAGE = "eMK_REPELLER_VOLTAGE";
        public const string MK_SOURCE_OFFSET_VOLTAGE = "eMK_SOURCE_OFFSET_VOLTAGE";
        public const string MK_LENS1_VOLTAGE = "eMK_LENS1_VOLTAGE";
        public const string MK_LENS2_VOLTAGE = "eMK_LENS2_VOLTAGE";
        public const string MK_LENS3_VOLTAGE = "eMK_LENS3_VOLTAGE";
        public const string MK_INJECT_FLATDC = "eMK_INJECT_FLATDC";
        public const string MK_INTERFLAT_INJECT = "eMK_INTERFLAT_INJECT";
        public const string MK_CTRAP_OFFSET = "eMK_CTRAP_OFFSET";
        public const string MK_ELECTRON_LENS_POS_VOLTAGE = "eMK_ELECTRON_LENS_POS_VOLTAGE";
        public const string MK_ELECTRON_ENERGY = "eMK_ELECTRON_ENERGY";
        public const string MK_EMISSION_CURRENT = "eMK_EMISSION_CURRENT";
    }
}
