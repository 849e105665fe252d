/*
 * Holds a four-part version number and a release-date string, serialized as XML elements, and
 * formats them as dotted text or as a System.Version.
 */
using System;
using System.Xml.Serialization;

namespace Brimerel.QUASANIX.Common.Config
{
    [Serializable]
    public class VersionSetting
    {
        [XmlElement("MajorNumber")]
        public uint MajorNumber { get; set; }

        [XmlElement("MinorNumber")]
        public uint MinorNumber { get; set; }

        [XmlElement("RevisionNumber")]
        public uint RevisionNumber { get; set; }

        [XmlElement("BuildNumber")]
        public uint BuildNumber { get; set; }

        [XmlElement("ReleaseDate")]
        public string ReleaseDate { get; set; }

        internal VersionSetting()
        {
            MajorNumber = 0;
            MinorNumber = 0;
            RevisionNumber = 0;
            BuildNumber = 0;

            ReleaseDate = "00.00.0000";
        }

        public override string ToString()
        {
            string strVersion = "";
            if (RevisionNumber != 0)
            {
                //this is for the application assemblies which could have different revision numbers
                strVersion = $"{MajorNumber}.{MinorNumber}.{BuildNumber}.{RevisionNumber}";
            }
            else
            {
                strVersion = $"{MajorNumber}.{MinorNumber}.{BuildNumber}";
            }
            return strVersion;
        }

        //This is used for a service
        public string ToStringWithRevision()
        {
            string strVersion = "";
            strVersion = $"{MajorNumber}.{MinorNumber}.{BuildNumber}.{RevisionNumber}";
            return strVersion;
        }

        /// <summary>
        /// The unchecked casts turn a part above int.MaxValue negative, which makes the Version
        /// constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public Version Version =>
            new Version((int)MajorNumber, (int)MinorNumber, (int)BuildNumber, (int)RevisionNumber);
    }
}
