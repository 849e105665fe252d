using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Container for active actions state data
    /// </summary>
    [Serializable]
    [DataContract]
    public class ActiveActionsStateData
    {
        /// <summary>
        /// One entry per running action.
        /// </summary>
        [DataMember]
        [Required]
        public List<ActionStateData> States { get; set; }
    }
}
