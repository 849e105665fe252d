#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml.Serialization;

#endregion Using Directives

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// SYstem Self Check options.
    /// </summary>
    [Serializable]
    public class SysInfoSelfCheckOptions
    {
        /// <summary>
        /// Gets or sets the self check day.
        /// </summary>
        /// <value>The self check day.</value>
        [XmlElement]
        public string SelfCheckDay { get; set; }

        /// <summary>
        /// Gets or sets the self check time.
        /// </summary>
        /// <value>The self check time.</value>
        [XmlElement]
        public string SelfCheckTime
        {
            // The value is written as hours and minutes only, so seconds are dropped when saved;
            // for example, 07:30:45 is stored as "07:30".
            get { return SelfCheckTimeSpan.ToString(@"hh\:mm"); }
            set
            {
                try
                {
                    // An empty or null value maps to midnight. TimeSpan.Parse also accepts forms
                    // such as "1.02:00", which keeps its day part in the TimeSpan but writes back
                    // as "02:00".
                    SelfCheckTimeSpan = String.IsNullOrEmpty(value) ? TimeSpan.Zero : TimeSpan.Parse(value);
                }
                catch (Exception)
                {
                    // Text that cannot be parsed falls back to midnight instead of failing the
                    // whole load.
                    SelfCheckTimeSpan = new TimeSpan(0, 0, 0);
                }
            }
        }

        /// <summary>
        /// Gets or sets the sets.
        /// </summary>
        /// <value>the optional calibration sets.</value>
        [XmlArray(ElementName = "Set")]
        public List<string> OptionalCalibrationSets { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets the mode of calibration
        /// </summary>
        /// <value>The calibration mode.</value>
        [XmlElement]
        public eCalibrationMode CalibrationMode { get; set; }

        /// <summary>
        ///  Gets or sets the instrument busy wait time.
        /// </summary>
        /// <value>The instrument busy wait time.</value>
        [XmlElement]
        public int InstrumentBusyWaitTimeSeconds { get; set; } = 300;

        /// <summary>
        /// Gets or sets the user input wait time message in min.
        /// </summary>
        /// <value>The user waiting time.</value>
        [XmlElement]
        public int UserInputWaitTimeMinutes { get; set; } = 5;

        /// <summary>
        /// Gets or sets the user notice ping time sec.
        /// </summary>
        /// <value>The user notification time.</value>
        [XmlElement]
        public int UserNoticePingTimeSeconds { get; set; } = 1;

        /// <summary>
        /// Gets or sets the queue status ping time sure.
        /// </summary>
        /// <value>The Sure status time.</value>
        [XmlElement]
        public int QueueStatusPingTimeSecondsSure { get; set; } = 2;

        /// <summary>
        /// Gets or sets the calibrationType.
        /// </summary>
        /// <value>The calibration type.</value>
        [XmlElement]
        public eCalibrationType CalibrationType { get; set; }

        /// <summary>
        /// Gets or sets the polarity.
        /// </summary>
        /// <value>The polarity.</value>
        [XmlElement]
        public eTristatePolarity Polarity { get; set; }

        /// <summary>
        /// Gets or sets the time to timeout in minutes.
        /// </summary>
        /// <value>The app timeout in minutes.</value>
        [XmlElement]
        public double AppTimeoutMinutes { get; set; } = 1440;

        /// <summary>
        /// Gets or sets a value indicating whether to run leak check during self check.
        /// </summary>
        /// <value><c>true</c> if run leak check; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool RunLeakCheck { get; set; }

        /// <summary>
        /// Gets or sets the ionization mode.
        /// </summary>
        /// <value>The ionization mode.</value>
        [XmlElement]
        public eSourceType IonizationMode { get; set; } = eSourceType.eSourceType_ESI;

        /// <summary>
        /// The self check time of day.
        /// </summary>
        [XmlIgnore]
        public TimeSpan SelfCheckTimeSpan;

        /// <summary>
        /// Initializes a new instance of the <see cref="SysInfoSelfCheckOptions"/> class.
        /// </summary>
        public SysInfoSelfCheckOptions()
        {
            // The day is stored as free text and is not checked against the names of the weekdays.
            SelfCheckDay = "Sunday";
            // This goes through the setter, so SelfCheckTimeSpan starts at zero and the XML value
            // replaces it when present.
            SelfCheckTime = "00:00";
        }
    }
}
