/*
 * Command payload carrying license text and a clear flag. Built through code, it starts with
 * either empty text and no clear, or the given text with clear defaulting to false.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class LicenseCmdData : QUASANIXCommandData
    {
        public LicenseCmdData()
        {
            LicenseText = "";
            ClearLicense = false;
        }
        /// <summary>
        /// The optional parameter lets callers pass only the text, for example new
        /// LicenseCmdData(text), which sets ClearLicense to false.
        /// </summary>
        public LicenseCmdData(String text, bool clear = false)
        {
            LicenseText = text;
            ClearLicense = clear;
        }

        [DataMember] public String LicenseText { get; set; }
        [DataMember] public bool ClearLicense { get; set; }
    }   // LicenseCmdData
}   // Brimerel.QUASANIX.Common.CmdData
