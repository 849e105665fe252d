/*
 * Payload naming a system parameter and holding its list of double values for graphing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class SystemParameterGraphCmdData : QUASANIXCommandData
    {
        [DataMember]
        public String SysParamName { get; set; }

        [DataMember]
        public List<Double> SysParams { get; set; }

        public SystemParameterGraphCmdData()
        {
            // The list starts empty, so values can be appended without a null check.
            this.SysParams = new List<double>();
        }
    }
}
