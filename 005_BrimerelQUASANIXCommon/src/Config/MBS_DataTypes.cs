/*
 * Data type codes numbered implicitly from 0 (NULL) to 13 (WCHAR_STRING). Inserting or reordering
 * members shifts every later number.
 */
namespace Brimerel.QUASANIX.Common.Config
{
    public enum MBS_DataTypes
    {
        MBS_DataTypes_NULL,
        MBS_DataTypes_CHAR,
        MBS_DataTypes_TRUEFALSE,
        MBS_DataTypes_YESNO,
        MBS_DataTypes_ONOFF,
        MBS_DataTypes_UCHAR,
        MBS_DataTypes_SHORT,
        MBS_DataTypes_USHORT,
        MBS_DataTypes_LONG,
        MBS_DataTypes_ULONG,
        MBS_DataTypes_FLOAT,
        MBS_DataTypes_DOUBLE,
        MBS_DataTypes_CHAR_STRING,
        MBS_DataTypes_WCHAR_STRING
    }
}
