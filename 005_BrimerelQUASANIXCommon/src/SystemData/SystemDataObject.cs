using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.SystemData
{
    #region class StatusItem
    /// <summary>
    /// This class is copy of the class StatusItem from .NET common from the IDS project, used to serialize the data
    /// </summary>
    [DataContract]
    public class StatusItem
    {
        /// <summary>
        /// This is run time member, stores the value ID resolved from property IDName. -1 if not set
        /// </summary>
        private int _valueId;

        /// <summary>
        /// This is run time member , stores the value of property IDName. The value should be set correctly at run time based on property IDName
        /// </summary>
        private string _valueIdName;

        /// <summary>
        /// This is run time member , stores the value ID. The value should be set correctly at run time based on property IDName
        /// </summary>
        public int ValueId
        {
            get
            {
                return _valueId;
            }
        }

        /// <summary>
        /// The unique enumeration name for the value that it represents, used to convert from our ID to the output IDs that is device or vendor specific.
        /// </summary>
        [DataMember]
        public string IDName
        {
            get
            {
                return _valueIdName;
            }
            set
            {
                _valueIdName = value;
                // The ID is reset before the lookup so an empty name never keeps the ID of a
                // previous name.
                _valueId = -1;
                // A null name throws here, because Length is read before any null check. An empty
                // name leaves the ID at -1.
                if (_valueIdName.Length != 0)
                {
                    // The enum value is cast to int and cached, so ValueId only changes when
                    // IDName is set.
                    _valueId = (int)QUASANIXSystemData.StatusValueNameToEnum(_valueIdName);
                }
            }
        }

        /// <summary>
        /// Data type of the value the status item represents.
        /// </summary>
        [DataMember]
        public string DataType { get; set; }

        /// <summary>
        /// Display name of the status item
        /// </summary>
        [DataMember]
        public string DisplayName { get; set; }

        /// <summary>
        /// Unit of the status item
        /// </summary>
        [DataMember]
        public string Unit { get; set; }

        /// <summary>
        /// How many characters to show after the . of precision value
        /// </summary>
        [DataMember]
        public int Precision { get; set; }

        /// <summary>
        /// How many characters to show after the . of precision value <para/>
        /// Used in IPL (new name to replace IDS Precision.)
        /// </summary>
        [DataMember]
        public string Format { get; set; }

        /// <summary>
        /// Whether to use scientific notation?
        /// </summary>
        [DataMember]
        public bool ScientificNotation { get; set; }

        /// <summary>
        /// Gets the length or/and precision for DecimalFormat instance <para/>
        /// Used for UI to create DecimalFormat instance <para/>
        /// Code:<br/> 
        /// int precisionLen = lbcFormatter.GetSelectedItemA().GetLenOrPrecision();
        /// DecimalFormat m_format = new DecimalFormat(null, precisionLen);
        /// </summary>
        /// <returns></returns>
        public int GetLenOrPrecision()
        {
            // With scientific notation the high half is set to 1 as a flag and Precision stays in
            // the low half, so a Precision of 3 returns 65539 rather than 3.
            return ScientificNotation ? MakeLong((short)Precision, (1)) : Precision;
        }

        /// <summary>
        /// Returns the string for display of this object in UI
        /// </summary>
        /// <returns>String of displayname</returns>
        public override string ToString()
        {
            return this.DisplayName;
        }

        /// <summary>
        /// like Win32 MAKELONG<br/>
        /// To display Scientific Notation, use the following example code:<para/>
        /// short n1=3;
        /// short n2=0;
        ///        
        /// DecimalFormat df = new DecimalFormat("0.000E00");
        ///        
        /// int len = MakeLong(n1, n2);
        /// System.out.println("original:" + (123456789123456f/ Math.pow(10, 55)));
        ///        
        /// System.out.println("new precise:" + df.format(123456789123456f/ Math.pow(10, 55),len));
        /// </summary>
        /// <param name="lowPart">2 byte -32768 ~ 32767</param>
        /// <param name="highPart">2 byte</param>
        /// <returns>int  highPart | lowPart</returns>
        public static int MakeLong(short lowPart, short highPart)
        {
            // The low half is cast to ushort first so a negative Precision does not sign-extend
            // into the high half. Example: lowPart 3, highPart 1 gives 3 | 65536 = 65539.
            return (ushort)lowPart | highPart << 16;
        }
    }
    #endregion

    #region class SysParamAttributes
    public class SysParamAttributes
    {
        private string _idName;
        private eSysParamId _id;

        public eSysParamId ID
        {
            get
            {
                return _id;
            }
        }

        public string IDName
        {
            get
            {
                return _idName;
            }
            set
            {
                _idName = value;
                // The ID is resolved on every set, with no empty check, so the default constructor
                // leaves ID at the enum's default until IDName is assigned.
                _id = QUASANIXSystemData.SysParamIdNameToEnum(_idName);
            }
        }
        public string DisplayName { get; set; }

        public string DispNameResourceId { get; set; }
        public string Unit { get; set; }

        public int Precision { get; set; }

        public override string ToString()
        {
            return this.DisplayName;
        }

        /// <summary>
        /// Ranges is created with the object and is never null, so callers can add to it without a
        /// null check.
        /// </summary>
        public List<SysParamRange> Ranges = new List<SysParamRange>();

        public SysParamAttributes()
        {
            DisplayName = "None";
            DispNameResourceId = string.Empty;
            Unit = string.Empty;
            Precision = 0;
        }

        public SysParamAttributes(string idName, string dispName, string unit, int precision)
        {
            IDName = idName;
            DisplayName = dispName;
            Unit = unit;
            Precision = precision;
            // This is set after the other properties so that both constructors leave
            // DispNameResourceId as an empty string rather than null.
            DispNameResourceId = string.Empty;

        }
    }
    #endregion

    public class Range
    {
        public string Polarity { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
    }
    public class SysParamRange
    {
        public string ID { get; set; }

        /// <summary>
        /// The list is created with the object, so a SysParamRange with no entries has an empty
        /// list, not null.
        /// </summary>
        public List<Range> ParamRange = new List<Range>();
    }

    // Note: The struct has been introduced to preserve array sizes relative to current instrument status.
    public struct SysParamConstant
    {
        public const int START_INDEX_CAL_PARAM = 0;
        public const int END_INDEX_CAL_PARAM = 512;
        /// <summary>
        /// 0x201 is 513, one above END_INDEX_CAL_PARAM, so calibration and tuning indexes do not
        /// overlap. 0x21d is 541.
        /// </summary>
        public const int START_INDEX_TUNE_PARAM = 0x201;
        public const int END_INDEX_TUNE_PARAM = 0x21d;
        public const int NumLinkTableTypes = 6;

        // Min # setpoints for each link table, related to "eLinkTable"
        public static int[] LinkTableMinNumSetpoints = { 2, 1, 2, 2, 2, 3 };
    }

    #region class SysParamValue
    /// <summary>
    /// To store the instrument system parameter value and polarity
    /// </summary>
    [DataContract]
    public class SysParamValue
    {
        /// <summary>
        /// ID of Instrument system parameter
        /// </summary>
        [DataMember]
        public int ID { get; set; }

        /// <summary>
        /// This holds the value used under negative polarity, kept apart from PosPolValue.
        /// </summary>
        [DataMember]
        public double NegPolValue { get; set; }

        [DataMember]
        public double PosPolValue { get; set; }

        /// <summary>
        /// constructor
        /// </summary>
        public SysParamValue()
        {
            // -1 marks a value that has no parameter ID yet. Both polarity values start at 0.0.
            ID = -1;
            PosPolValue = 0.0;
            NegPolValue = 0.0;
        }

        public override string ToString()
        {
            return string.Format("ID={0} PosValue={1} NegValue={2}", ID, PosPolValue, NegPolValue);
        }
    }
    #endregion

    /// <summary>
    /// This record holds the run and check history of one calibration item, with its recommended
    /// and expiration periods in days.
    /// </summary>
    [DataContract]
    public class CalibrationItemInfo
    {
        /// <summary>
        /// The ID of the Data Item
        /// </summary>
        [DataMember]
        public string ID { get; set; }

        /// <summary>
        /// The time that the calibration data is saved.
        /// </summary>
        [DataMember]
        public DateTime LastSavedTime { get; set; }

        /// <summary>
        /// The time that the calibration data is completed.
        /// </summary>
        [DataMember]
        public DateTime LastRunTime { get; set; }

        /// <summary>
        /// The result of the calibration. One of values defined in <see cref="QUASANIXSystemData.eCalibrationRunResult"/>
        /// </summary>
        [DataMember]
        public int LastRunResult { get; set; }

        /// <summary>
        /// The error code and message of the calibration run failure.
        /// </summary>
        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// The time object last checked the calibration status.
        /// </summary>
        [DataMember]
        public DateTime LastCheckTime { get; set; }

        /// <summary>
        /// The result of the calibration. 0-OK, 1-NOK, 2-Error, -1 is invalid
        /// </summary>
        [DataMember]
        public int LastCheckResult { get; set; }

        /// <summary>
        /// Is the object adjusted
        /// </summary>
        [DataMember]
        public bool Adjusted { get; set; }

        /// <summary>
        /// Recommended days to run the object
        /// </summary>
        [DataMember]
        public int RecommendedDays { get; set; }

        /// <summary>
        /// Expiration days to run the object
        /// </summary>
        [DataMember]
        public int ExpirationDays { get; set; }

        /// <summary>
        /// Show last object check when create report
        /// </summary>
        [DataMember]
        public bool ShowLastCheck { get; set; }

        /// <summary>
        /// Do not save the calibration result
        /// </summary>
        [DataMember]
        public bool Aggregate { get; set; }

        /// <summary>
        /// constructor
        /// </summary>
        public CalibrationItemInfo()
        {
            ID = string.Empty;
            // These times use DateTime.Now, which is local time, so a new record looks as if it
            // was saved, run and checked just now.
            LastSavedTime = DateTime.Now;
            LastRunTime = DateTime.Now;
            LastRunResult = 0; //OK
            Message = string.Empty;
            LastCheckTime = DateTime.Now;
            // -1 means the item has not been checked yet, while LastRunResult starts as OK.
            LastCheckResult = -1;//Uncheck
            Adjusted = false;
            // The defaults are 90 days recommended and 180 days to expiry, so the recommended
            // period is shorter.
            RecommendedDays = 90;
            ExpirationDays = 180;
            ShowLastCheck = true;
            Aggregate = false;
        }
    }
}
