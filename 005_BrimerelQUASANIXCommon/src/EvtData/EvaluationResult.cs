/*
 * Serializable evaluation results for one activity. An EvaluationResult records the session,
 * creation time and activity ID. TableGroup then groups lists of EvaluationResultItem rows under
 * string keys.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable]
    [DataContract]
    public class EvaluationResult
    {
        [DataMember]
        public Guid SessionID { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public int ActivityID { get; set; }
        /// <summary>
        /// Typed as an interface, so any IDictionary implementation can be assigned, and no
        /// instance is created here, so it is null until set.
        /// </summary>
        [DataMember]
        public IDictionary<string, List<EvaluationResultItem>> TableGroup { get; set; }
    }

    [Serializable]
    [DataContract]
    public class EvaluationResultItem
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Result { get; set; }
        [DataMember]
        public string PrincipalValueKey { get; set; }
        [DataMember]
        public string PrincipalValueType { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until assigned, unlike the lists that
        /// ExtendedActivityData creates up front.
        /// </summary>
        [DataMember]
        public List<EvaluationResultValue> ValueList { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string TableLevel { get; set; }
    }
}
