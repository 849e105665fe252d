/*
 * Event payload whose single serialized member is a system parameter's name, used to ask for that
 * parameter's graph.
 */
namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;
    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>The generate system parameter graph event data.</summary>
    [Serializable]
    [DataContract]
    public class GenerateSystemParameterGraphEventData : QUASANIXEventData
    {
        /// <summary>
        /// No constructor sets it, so it stays null until assigned.
        /// </summary>
        [DataMember]
        public string SysParamName { get; set; }
    }
}
