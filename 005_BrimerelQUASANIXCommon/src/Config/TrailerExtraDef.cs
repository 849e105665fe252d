using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using Brimerel.QUASANIX.Common.Encryption;

namespace Brimerel.QUASANIX.Common.Config
{
    [Serializable]
    public class TrailerExtraHeader
    {
        public int Position { get; set; }
        public string VarName { get; set; }
        public int? VarSection { get; set; }
        public int? IsMethod { get; set; }
        public int? ArrayElemIndex { get; set; }
        public string Label { get; set; }
        public string DataTypeString { get; set; }
        public int Precision { get; set; }
        public string ComponentNames { get; set; }

        public MBS_DataTypes DataType { get; set; }

        public TrailerExtraHeader(XElement xElem)
        {
            VarName = xElem.Element("VarName").Value;
            VarSection = (int?)xElem.Element("VarName").Attribute("Section");
            IsMethod = (int?)xElem.Element("VarName").Attribute("IsMethod");
            ArrayElemIndex = (int?)xElem.Element("VarName").Attribute("ArrayElemIndex");

            Label = xElem.Element("Label").Value;
            DataTypeString = xElem.Element("DataType").Value;
            Precision = Convert.ToInt32(xElem.Element("Precision").Value);

            ComponentNames = (string)xElem.Attribute("component");

            if (!Enum.TryParse(DataTypeString, out MBS_DataTypes dataType))
            {
                dataType = MBS_DataTypes.MBS_DataTypes_FLOAT;
            }
            DataType = dataType;
        }

        /// <summary>
        /// Constructor for when XML file is unavaliable or a header item needs to be added after loading.
        /// </summary>
        public TrailerExtraHeader(string sLabel, int nType, int nLen)
        {
            VarName = string.Empty;
            VarSection = null;
            IsMethod = null;
            ArrayElemIndex = null;

            Label = sLabel;
            DataType = (MBS_DataTypes)nType;
            Precision = nLen;
            ComponentNames = string.Empty;
        }

    }

    public class TrailerExtraDef
    {
        public TrailerExtraDef() { }

        public static List<TrailerExtraHeader> LoadTrailerExtraHeaders(string ConfigFileName, string InstType)
        {
            try
            {
                //Load XML file
                var xDoc = QUASANIXEncryption.ReadFileToXDocument(ConfigFileName);
                XElement xTrailerDef = (from c in xDoc.Descendants("TrailerExtraHeaderDef")
                                        where (string)c.Attribute("InstType") == InstType
                                        select c).First();

                return LoadTrailerExtraHeaders(xTrailerDef, 0);
            }
            catch (Exception e)
            {
                Console.WriteLine("QUASANIX TrailerExtraHeaders loading failed: {0}", e.Message);
            }

            return null;
        }

        public static List<TrailerExtraHeader> LoadTrailerExtraHeaders(XElement xTrailerExtraDefs, int nStartPos)
        {
            List<TrailerExtraHeader> listResult = new List<TrailerExtraHeader>();

            int nPos = nStartPos;
            try
            {
                var headerXElems = from xElem in xTrailerExtraDefs.Descendants("Header")
                    select xElem;

                foreach (XElement xTrailerDef in headerXElems)
                {
                    bool isArray = xTrailerDef.Attribute("IsArray") != null;
                    if (isArray)
                    {
                        int totalElems = (int)xTrailerDef.Attribute("TotalElements");

                        for (int i = 0; i < totalElems; i++)
                        {
                            TrailerExtraHeader trailerExtraHeader = CreateTrailerFieldHeader(xTrailerDef, nPos, i);
                            listResult.Add(trailerExtraHeader);
                            nPos++;
                        }
                    }
                    else
                    {
                        TrailerExtraHeader trailerExtraHeader = CreateTrailerFieldHeader(xTrailerDef, nPos, -1);
                        listResult.Add(trailerExtraHeader);
                        nPos++;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("QUASANIX TrailerExtraHeaders loading failed: {0}", e.Message);
                return listResult;
            }

#if DEBUG
            Debug.Assert((nPos == (nStartPos + listResult.Count)));
#endif
            return listResult;
        }

        private static TrailerExtraHeader CreateTrailerFieldHeader(XElement xElem, int nPos, int nArrayIdx)
        {
            TrailerExtraHeader trailerExtraHeader = new TrailerExtraHeader(xElem);
            if (nArrayIdx >= 0)
            {
                trailerExtraHeader.Label = string.Format("{0} {1}:", trailerExtraHeader.Label, nArrayIdx + 1);
                trailerExtraHeader.ArrayElemIndex = nArrayIdx;
            }

            trailerExtraHeader.Position = nPos;

            return trailerExtraHeader;
        }

        /// <summary>
        /// Sets an array of object byte values to the provided byte array destination.
        /// </summary>
        /// <returns>Number of bytes copied.</returns>
        public static int SetValueToTrailerRecord(ref byte[] destination, int nStartIndex, object val, MBS_DataTypes eTargerDataType, int nStringLength)
        {
            int size = 0;
            unsafe
            {
                fixed (byte* startPtr = &destination[nStartIndex])
                {
                    //ICD Appendix A - TempWrite trailer
                    switch (eTargerDataType)
                    {
                        case MBS_DataTypes.MBS_DataTypes_NULL:
                            {
                                return 0;
                            }
                        case MBS_DataTypes.MBS_DataTypes_CHAR:
                        case MBS_DataTypes.MBS_DataTypes_UCHAR:
                            {
                                if (val is byte)
                                {
                                    *startPtr = (byte)val;
                                }
                                size = 1;
                                break;
                            }
                        case MBS_DataTypes.MBS_DataTypes_TRUEFALSE:
                        case MBS_DataTypes.MBS_DataTypes_YESNO:
                        case MBS_DataTypes.MBS_DataTypes_ONOFF:
                            {
                                int nValue = 0;
                                if (val is byte)
                                {
                                    nValue = (byte)val;
                                }
                                else
                                    if (val is bool)
                                    {
                                        nValue = (bool)val ? 1 : 0;
                                    }
                                    else
                                        if (val is short)
                                        {
                                            nValue = (short)val;
                                        }
                                        else
                                            if (val is int)
                                            {
                                                nValue = (int)val;
                                            }
                                nValue = (nValue > 0 ? 1 : 0);
                                *startPtr = (byte)nValue;
                                size = 1;
                                break;
                            }
                        case MBS_DataTypes.MBS_DataTypes_SHORT:
                        case MBS_DataTypes.MBS_DataTypes_USHORT:
                            {
                                if (val is short || val is Int16)
                                {
                                    *(short*)startPtr = (short)val;
                                }
                                else
                                    if (val is ushort || val is UInt16)
                                    {
                                        *(ushort*)startPtr = (ushort)val;
                                    }
                                    else
                                        if (val is int || val is uint || val is UInt32 || val is Int32)
                                        {
                                            int nValue = val is uint ? unchecked((int)(uint)val) : (int)val;
                                            *(short*)startPtr = (short)nValue;
                                        }
                                size = 2;
                                break;
                            }
                        case MBS_DataTypes.MBS_DataTypes_LONG:
                        case MBS_DataTypes.MBS_DataTypes_ULONG:
                            {
                                if (val is int || val is Int32)
                                {
                                    *(int*)startPtr = (int)val;
                                }
                                else
                                    if (val is uint || val is UInt32)
                                    {
                                        *(uint*)startPtr = (uint)val;
                                    }
                                    else
                                        if (val is long || val is Int64)
                                        {
                                            Int32 gValue = ((long)val > Int32.MaxValue || (long)val < Int32.MinValue) ? -1 : Convert.ToInt32((long)val);
                                            *(int*)startPtr = gValue;
                                        }
                                        else
                                            if (val is ulong || val is UInt64)
                                            {
                                                UInt32 gValue = ((ulong)val > UInt32.MaxValue) ? 0 : Convert.ToUInt32((ulong)val);
                                                *(uint*)startPtr = gValue;
                                            }
                                size = 4;
                                break;
                            }
                        case MBS_DataTypes.MBS_DataTypes_FLOAT:
                            {
                                if (val is float)
                                {
                                    *(float*)startPtr = (float)val;
                                }
                                else
                                    if (val is double)
                                    {
                                        double tValue = (double)val;
                                        *(float*)startPtr = (float)tValue;
                                    }
                                size = 4;
                                break;
                            }
                        case MBS_DataTypes.MBS_DataTypes_DOUBLE:
                            {
                                if (val is double)
                                {
                                    *(double*)startPtr = (double)val;
                                }
                                else
                                    if (val is float)
                                    {
                                        float fValue = (float)val;
                                        *(double*)startPtr = fValue;
                                    }
                                size = 8;
                                break;
                            }
                        case MBS_DataTypes.MBS_DataTypes_CHAR_STRING:
                            {
                                if (val is Array)
                                {
                                    Array.Copy((byte[])val, 0, destination, nStartIndex, Math.Min(((Array)val).GetLength(0), nStringLength));
                                }
                                size = nStringLength;
                                break;
                            }
                        case MBS_DataTypes.MBS_DataTypes_WCHAR_STRING:
                            {
                                byte[] bytes = null;
                                string sValue = null;
                                if (val is Array)
                                {
                                    sValue = new string((char[])val);
                                }
                                else if (val is string)
                                {
                                    sValue = (string)val;
                                }
                                else
                                {
                                    sValue = "Invalid value type";
                                }
                                bytes = Encoding.Unicode.GetBytes(sValue);
                                size = nStringLength * 2;
                                if (bytes != null)
                                {
                                    int gValue = bytes.GetLength(0);
                                    Array.Copy(bytes, 0, destination, nStartIndex, Math.Min(gValue, size));
                                }
                                break;
                            }
                        default:
                            {
                                Debug.Assert(false);  //no such case.
                                break;
                            }
                    }
                }
            }
            return size;
        }

        /// <summary>
        /// Determines the actual field size per MBST_TRAILER_EXTRA_VARIABLE defintion.
        /// </summary>
        public static int FieldSize(MBS_DataTypes eType, int nPrecision)
        {
            switch (eType)
            {
                case MBS_DataTypes.MBS_DataTypes_NULL:
                    return 0;

                case MBS_DataTypes.MBS_DataTypes_CHAR:
                case MBS_DataTypes.MBS_DataTypes_TRUEFALSE:
                case MBS_DataTypes.MBS_DataTypes_YESNO:
                case MBS_DataTypes.MBS_DataTypes_ONOFF:
                case MBS_DataTypes.MBS_DataTypes_UCHAR:
                    return 1;

                case MBS_DataTypes.MBS_DataTypes_SHORT:
                case MBS_DataTypes.MBS_DataTypes_USHORT:
                    return 2;

                case MBS_DataTypes.MBS_DataTypes_LONG:
                case MBS_DataTypes.MBS_DataTypes_ULONG:
                    return 4;

                case MBS_DataTypes.MBS_DataTypes_FLOAT:
                    return 4;

                case MBS_DataTypes.MBS_DataTypes_DOUBLE:
                    return 8;

                case MBS_DataTypes.MBS_DataTypes_CHAR_STRING:
                    return nPrecision;

                case MBS_DataTypes.MBS_DataTypes_WCHAR_STRING:
                    return nPrecision * 2;

                default:
                    Debug.Assert(false); //"no such case.
                    return 0;
            }
        }

        /// <summary>
        /// Determines a nDecode function to decode binary data in a binary reader into
        /// an object matching the trailer extra header's dataType.
        /// </summary>
        public static Func<BinaryReader, object> getByteDecoder(MBS_DataTypes dataType, int byteArraySize)
        {
            switch (dataType)
            {
                case MBS_DataTypes.MBS_DataTypes_NULL:
                    return (x) => null;
                case MBS_DataTypes.MBS_DataTypes_CHAR:
                    return (x) => (object)x.ReadChar();
                case MBS_DataTypes.MBS_DataTypes_TRUEFALSE:
                    return (x) => (object)x.ReadBoolean();
                case MBS_DataTypes.MBS_DataTypes_YESNO:
                    return (x) => (object)x.ReadBoolean();
                case MBS_DataTypes.MBS_DataTypes_ONOFF:
                    return (x) => (object)x.ReadBoolean();
                case MBS_DataTypes.MBS_DataTypes_UCHAR:
                    return (x) => (object)(int)x.ReadByte();
                case MBS_DataTypes.MBS_DataTypes_SHORT:
                case MBS_DataTypes.MBS_DataTypes_LONG:
                    return (x) => byteArraySize == 2 ? (object)x.ReadInt16() : byteArraySize == 4 ? (object)x.ReadInt32() : (object)x.ReadInt64();
                case MBS_DataTypes.MBS_DataTypes_USHORT:
                case MBS_DataTypes.MBS_DataTypes_ULONG:
                    return (x) => byteArraySize == 2 ? (object)x.ReadUInt16() : byteArraySize == 4 ? (object)x.ReadUInt32() : (object)x.ReadUInt64();
                case MBS_DataTypes.MBS_DataTypes_FLOAT:
                    return (x) => (object)x.ReadSingle();
                case MBS_DataTypes.MBS_DataTypes_DOUBLE:
                    return (x) => (object)x.ReadDouble();
                case MBS_DataTypes.MBS_DataTypes_CHAR_STRING:
                    return (x) => Encoding.ASCII.GetString(x.ReadBytes(byteArraySize));
                case MBS_DataTypes.MBS_DataTypes_WCHAR_STRING:
                    return (x) => x.ReadChars(byteArraySize / 2);
                default:
                    return (x) => null;
            }
        }
    }
}
