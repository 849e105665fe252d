using System;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    /// <summary>
    /// Value both raises change notification and passes the value through Setter and SettingsSaver,
    /// so all three delegates must be non-null.
    /// </summary>
    public class UIParameterWithUserSave<T> : UIBinding
    {
        #region Properties    
        protected string _property_name;
        protected T _value;
        protected Func<T> Getter { get; set; }
        protected Action<T> Setter { get; set; }
        protected Action SettingsSaver { get; }
        /// <summary>
        /// Virtual so that subclasses can compute derived state after the base setter has run.
        /// </summary>
        public virtual T Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;               
                OnPropertyChanged(_property_name);
                Setter(_value);
                SettingsSaver();
            }
        }
        public bool IsVisible
        {
            get
            {
                return _is_visible;
            }
            set
            {
                _is_visible = value;
                OnPropertyChanged("IsVisible");
            }
        }
        private bool _is_visible = true;
        #endregion
        #region Ctor
        /// <summary>
        /// A binding that updates the view and stores user input
        /// for the return type T. If Settings API becomes flexible
        /// enough, this can be modified to other settings apis.
        /// </summary>
        /// <param name="parameter_getter"></param>
        /// <param name="parameter_setter"></param>
        /// <param name="property_name"></param>
        public UIParameterWithUserSave(Action settings_saver, Func<T> parameter_getter, 
             Action<T> parameter_setter, string property_name = "Value")
        {
            Getter = parameter_getter;
            Setter = parameter_setter;
            SettingsSaver = settings_saver;
                       
            // Value is set while _property_name is still null, so this first notification has a
            // null property name. Setting it also writes the loaded value back and saves the
            // settings.
            Value = Getter();        
            _property_name = property_name;            
        }
        #endregion
    }
}
