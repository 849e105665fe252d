namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Text;
    using Brimerel.QUASANIX.Common.Config;
    using Brimerel.QUASANIX.Common.Gateshead;
    using Brimerel.QUASANIX.Common.ResourceAccess;
    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>The activity event data.</summary>
    [Serializable]
    [DataContract]
    public class ActivityEventData : DataStoreEventData
    {
        /// <summary>Gets or sets the activity id.</summary>
        [DataMember]
        public string ActivityId { get; set; }

        /// <summary>Gets or sets the activity started.</summary>
        [DataMember]
        public bool ActivityStarted;

        /// <summary>Gets or sets the activity ended.</summary>
        [DataMember]
        public bool ActivityEnded;

        /// <summary>Gets or sets the start date time.</summary>
        [DataMember]
        public DateTime StartDateTime;

        /// <summary>Gets or sets the end date time.</summary>
        [DataMember]
        public DateTime EndDateTime;

        /// <summary>Gets or sets the activity name.</summary>
        [DataMember]
        public string ActivityName;

        /// <summary>Gets or sets the comment.</summary>
        [DataMember]
        public string Comment;

        /// <summary>The result string.</summary>
        [DataMember]
        public string ResultString = "Unknown";

        /// <summary>Gets or sets the result.</summary>
        [DataMember]
        public int Result = -99;

        /// <summary>
        /// Gets or sets the extended result.
        /// </summary>
        [DataMember]
        public System.Nullable<Brimerel.QUASANIX.Common.Config.ExtendedActivityResult> ExtendedResult { get; set; }

        /// <summary>
        /// Stays null unless a sender sets it.
        /// </summary>
        [DataMember]
        public EvaluationResult EvaluationResult;

        /// <summary>Gets or sets the extended activity data.</summary>
        [DataMember]
        public ExtendedActivityData ExtendedActivityData;

        /// <summary>
        /// Stays null unless a sender sets it. No constructor creates the list.
        /// </summary>
        [DataMember]
        public List<ActivityData> ActivityDataList;

        /// <summary>Initializes a new instance of the <see cref="ActivityEventData"/> class.</summary>
        public ActivityEventData()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="ActivityEventData"/> class.</summary>
        /// <param name="activityId">The activity ID</param>
        public ActivityEventData(string activityId)
        {
            // Describes an activity that has just started. EndDateTime is left at its default
            // value.
            this.ActivityStarted = true;
            this.ActivityEnded = false;
            // Takes the local time of this process, not a time supplied by the caller.
            this.StartDateTime = DateTime.Now;
            this.ActivityId = activityId;
            this.SetActivityName(this.ActivityId);
        }

        /// <summary>Initializes a new instance of the <see cref="ActivityEventData"/> class.</summary>
        /// <param name="activityId">The activity ID</param>
        /// <param name="strResult">Result as a string.</param>
        /// <param name="result">Result as an integer.</param>
        /// <param name="startTime">Timestamp of when the activity began.</param>
        public ActivityEventData(string activityId, string strResult, int result, DateTime startTime)
        {
            // Describes a finished activity. The end time is taken as the local time now, and
            // startTime comes from the caller.
            this.ActivityStarted = false;
            this.ActivityEnded = true;
            this.StartDateTime = startTime;
            this.EndDateTime = DateTime.Now;
            this.ActivityId = activityId;
            this.ResultString = strResult;
            this.Result = result;
            this.SetActivityName(this.ActivityId);
        }

        /// <summary>The is data equal.</summary>
        /// <param name="data">The data.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public override bool IsDataEqual(EventData data)
        {
            // Never reports equality, so every activity event reaches the data store.
            return false;
        }

        /// <summary>
        /// Name lookup order: first a message keyed by the id plus the instrument family (for
        /// example "X_F" for id X and family F), then the Gateshead resource description, then the
        /// English message with the id itself as the fallback.
        /// </summary>
        private void SetActivityName(string activityID)
        {
            var family = SysInfo.Instance.InstrumentFamilyName;
            string name = ResourceReader.GetString(ResourceFileNames.ConsoleMessages, activityID + "_" + family);

            if (string.IsNullOrEmpty(name))
            {
                name = GHInfo.Instance.GetGatesheadResourceDescription(activityID, ResourceFileNames.ConsoleMessages);
            }

            // If neither lookup above gives a name, the English lookup is given activityID as its
            // fallback value.
            this.ActivityName = string.IsNullOrEmpty(name) ? ResourceReader.GetStringEn(ResourceFileNames.ConsoleMessages, activityID, activityID) : name;
        }
    }

    /// <summary>
    /// One named group of activity results, holding its tables.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ActivityData
    {
        [DataMember]
        public string Name;

        [DataMember]
        public string GroupID;

        [DataMember]
        public string TableName;

        [DataMember]
        public string Result;

        [DataMember]
        public List<ActivityTable> ActTableList;
    }

    [Serializable]
    [DataContract]
    public class ActivityTable
    {
        [DataMember]
        public List<ActivityTableItem> ActTableItemList;

        /// <summary>
        /// Joins the non-empty item values, each followed by a space. For values 1, "", and 2 the
        /// result is "1 2 ". Throws if ActTableItemList is null.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            foreach(ActivityTableItem item in ActTableItemList)
            {
                if (item.Value != null && !string.IsNullOrEmpty(item.Value.ToString()))
                    sb.AppendFormat("{0} ", item.Value.ToString());
            }

            return sb.ToString();
        }
    }

    [Serializable]
    [DataContract]
    public class ActivityTableItem
    {
        [DataMember]
        public string Name;

        /// <summary>
        /// Typed as object, so the serializer only accepts runtime types it knows about.
        /// </summary>
        [DataMember]
        public object Value;

        [DataMember]
        public object ValueType;
    }
}
