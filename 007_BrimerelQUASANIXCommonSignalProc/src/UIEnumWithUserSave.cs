/*
 * Adds to UIParameterWithUserSave<int> an array of display names, either built from a dictionary
 * keyed by enum value or taken as given. MyEnumArray exposes the array and raises a change
 * notification when it is replaced.
 */
using System;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public class UIEnumWithUserSave< MyEnum > : UIParameterWithUserSave<int>
    {
        private Array ui_property_names;
        public UIEnumWithUserSave(Action settings_saver, Func<int> parameter_getter, 
             Action<int> parameter_setter, 
             Dictionary<MyEnum, string> enum_to_property_names, string property_name = "Value") :
                base(settings_saver, parameter_getter, parameter_setter, property_name)
        {
            var property_list = new List<string>();

            // Names follow the order Enum.GetValues returns, sorted by underlying value; an enum
            // value missing from the dictionary throws KeyNotFoundException.
            foreach (MyEnum enum_type in Enum.GetValues(typeof(MyEnum)))
            {
                property_list.Add(enum_to_property_names[enum_type]);
            }
            ui_property_names = property_list.ToArray();
        }

        public UIEnumWithUserSave(Action settings_saver, Func<int> parameter_getter,
             Action<int> parameter_setter,
             Array enum_property_names, string property_name = "Value") :
                base(settings_saver, parameter_getter, parameter_setter, property_name)
        {
          // The array is kept exactly as passed.
          ui_property_names = enum_property_names;
        }

        public Array MyEnumArray
        {
            get
            {
                return ui_property_names;
            }
            set
            {
                ui_property_names = value;
                OnPropertyChanged("MyEnumArray");
            }
        }
    }
}
