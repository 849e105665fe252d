/*
 * Wraps the list of ActionData entries submitted together as one batch; the list itself is marked
 * required.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Container for actions
    /// </summary>
    [Serializable]
    [DataContract]
    public class BatchActionsData
    {
        [DataMember]
        [Required]
        public List<ActionData> Items { get; set; }
    }
}
