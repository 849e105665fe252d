/*
 * Describes an action request as an identifier with optional parameter values and instrument, and
 * a companion shape that carries the same identifier and values alongside ParameterType
 * descriptions of those parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Represents an action
    /// </summary>
    [Serializable]
    [DataContract]
    public class ActionData
    {
        [DataMember]
        [Required]
        public string Id { get; set; }
        [DataMember]
        public List<ParameterValue> Parameters { get; set; }
        [DataMember]
        public InstrumentData Instrument { get; set; }
    }

    /// <summary>
    /// Represents action parameters
    /// </summary>
    [Serializable]
    [DataContract]
    public class ActionParameterData
    {
        [DataMember]
        [Required]
        public string Id { get; set; }
        [DataMember]
        public List<ParameterValue> Parameters { get; set; }
        /// <summary>
        /// Entries here and in Parameters share the ParameterId key, but nothing in this class
        /// checks that they match.
        /// </summary>
        [DataMember]
        public List<ParameterType> ParameterTypes { get; set; }
    }
}
