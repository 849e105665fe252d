namespace Brimerel.QUASANIX.Common.SystemData
{
    /// <summary>
    /// Attributes of a calibration item read from the system data file.
    /// </summary>
    public class CalItemAttributes
    {
        public string ID { get; set; }

        public string ParentID { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// Show last object check when create report
        /// </summary>
        public bool ShowLastCheck { get; set; }

        /// <summary>
        /// Recommended days to run the object
        /// </summary>
        public int RecommendedDays { get; set; }

        /// <summary>
        /// Expiration days to run the object
        /// </summary>
        public int ExpirationDays { get; set; }

        /// <summary>
        /// Do not save the calibration result
        /// </summary>
        public bool Aggregate { get; set; }

        /// <summary>
        /// Takes every attribute but the ID from the model-specific definition of the same item.
        /// </summary>
        public void OverWriteModelSpecificInfo(CalItemAttributes modelItem)
        {
            ParentID = modelItem.ParentID;
            DisplayName = modelItem.DisplayName;
            ShowLastCheck = modelItem.ShowLastCheck;
            RecommendedDays = modelItem.RecommendedDays;
            ExpirationDays = modelItem.ExpirationDays;
            Aggregate = modelItem.Aggregate;
        }
    }
}
