using System;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public class UIDoubleRangeWithUserSave : UIParameterWithUserSave<string>
    {
        #region Properties
        /// <summary>
        /// The extent is taken again from the validation rule every time Value is set.
        /// </summary>
        private DoubleRangeValidationRule ValidationRule { get; } = new DoubleRangeValidationRule();
        private Extent _extent;
        #endregion
        #region Ctor
        public UIDoubleRangeWithUserSave(Action settings_saver, Func<string> parameter_getter, 
            Action<string> parameter_setter, string property_name = "Value") : 
            base( settings_saver, parameter_getter, parameter_setter, property_name) { }
        #endregion
        /// <summary>
        /// Extent = range. For ( +) double values, this is just the max. 
        /// Of course, if we allow -double, this is a range type.
        /// </summary>
        public Extent Extent
        {
            get
            {
                return _extent;
            }
        }
        public override string Value
        {
            get
            {
                return _value;
            }
            set 
            {
                // The base runs first, so Setter and SettingsSaver fire before _extent is updated.
                base.Value = value;
                _extent = ValidationRule.GetExtent(Value);
            }
        }
    }
}
