using Brimerel.QUASANIX.Common.Log;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// Class to handle enumerated descriptions
    /// </summary>
    public class EnumConverterUtil : EnumConverter
    {
        /// <summary>
        /// Parameterized Ctor
        /// </summary>
        /// <param name="type">enumerated type</param>
        public EnumConverterUtil(Type type) : base(type)
        {
        }

        /// <summary>
        /// Gets the DescriptionAttribute for the parameterized enumerated 
        /// </summary>
        /// <param name="value">enumerated value</param>
        /// <param name="valueFallback">if supplied, will look for this description if an empty description is
        /// provided by the attribute
        /// </param>
        /// <returns>description, member name or value text</returns>
        public static string GetEnumDescription(Enum value, Enum valueFallback = null)
        {
           // GetField returns null for a value with no named member, for example a combined flags
           // value or an undefined number.
           FieldInfo fi = value.GetType().GetField(value.ToString());
            if (fi == null && valueFallback != null)
            {
                // The fallback is consulted only when the primary value has no matching field.
                fi = valueFallback?.GetType().GetField(valueFallback.ToString());
            }

            if (fi != null)
            {
                DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                // A member without a DescriptionAttribute falls back to its own name.
                return attributes.Length > 0 ? attributes[0].Description : fi.Name;
            }
            else
            {
                // When no field is found, the numeric or combined text of the value is returned
                // and logged, not an exception.
                Logger.LogError("Unable to get enum description for value: {0} enum: {1}", value.ToString(), value.GetType().FullName);
                return value.ToString();
            }
        }

        /// <summary>
        /// Gets the descriptions of all the members of the passed in enum
        /// </summary>
        /// <param name="type">Type of the enum</param>
        /// <returns>List of descriptions</returns>
        public static List<string> GetDescriptions(Type type)
        {
            List<string> resulit = new List<string>();
            
            int count = Enum.GetNames(type).Length;
            for (int i = 0; i < count; i++)
            {
                // Only members that carry a DescriptionAttribute add an entry, so the list can be
                // shorter than the member count.
                FieldInfo fi = type.GetField(Enum.GetNames(type)[i] as string);
                var attributes = fi.GetCustomAttributes(typeof(DescriptionAttribute), true);
                foreach (DescriptionAttribute attribute in attributes)
                {
                    resulit.Add(attribute.Description);
                }
            }

            return resulit;
        }

        /// <summary>
        /// Gets the descriptions of all the members of the passed in enum
        /// </summary>
        /// <param name="type">Type of the enum</param>
        /// <returns>List of descriptions</returns>
        public static Dictionary<string, T> GetDictionary<T>(Type type)
        {
            Dictionary<string, T> result = new Dictionary<string, T>();
            var names = Enum.GetNames(type);
            // This cast requires T to be the enum type itself; names and values are matched by
            // position.
            var values = (T[])Enum.GetValues(type);

            for (int i = 0; i < names.Length; i++)
            {
                FieldInfo fi = type.GetField(names[i]);
                
                // self-defence coding, the custom attributes doesn't have to exist 
                var attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), true);

                foreach (DescriptionAttribute attribute in attributes)
                {
                    // Add throws if two members share a description.
                    result.Add(attribute.Description, values[i]);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the DescriptionAttribute for the parameterized enumerated or in case of
        /// errors the numeric value
        /// </summary>
        /// <param name="value">enumerated value</param>
        /// <returns>description or "Unknown" on error</returns>
        public static string GetEnumDescriptionSafe(Enum value)
        {
            // This stays "Unknown" only when GetEnumDescription throws, for example on a null
            // value.
            string result = "Unknown";

            try
            {
                result = GetEnumDescription(value);
            } 
            catch(Exception ex)
            {
                Logger.LogError("Error when getting enum description: {0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Finds the enumerated member with the specified description
        /// </summary>
        /// <param name="value">enumerated type</param>
        /// <param name="description">member description</param>
        /// <returns>enumerated member</returns>
        public static object GetEnumValue(Type value, string description)
        {
            // GetFields includes the enum's value__ instance field; item.GetValue on that field
            // would need an instance.
            FieldInfo[] fieldInfo = value.GetFields();
            foreach (var item in fieldInfo)
            {
                DescriptionAttribute[] attributes = (DescriptionAttribute[])item.GetCustomAttributes(typeof(DescriptionAttribute),false);
                if (attributes.Length > 0)
                {
                    // A description match and a member-name match are checked in the same pass, so
                    // the first field that matches either one wins.
                    if (attributes[0].Description == description)
                    {
                        return item.GetValue(item.Name);
                    }
                }

                if (item.Name == description)
                {
                    return item.GetValue(item.Name);
                }
            }

            // When nothing matches, the input string itself is returned, so callers get back a
            // string rather than an enum value.
            return description;
        }

        /// <summary>
        /// Finds the enumerated member with the specified description
        /// </summary>
        /// <typeparam name="T">enumerated type</typeparam>
        /// <param name="description">member description</param>
        /// <returns>enumerated value</returns>
        public static T? GetEnum<T>(string description) where T : struct
        {
            Type type = typeof(T);
            FieldInfo[] fieldInfo = type.GetFields();
            foreach (var item in fieldInfo)
            {
                DescriptionAttribute[] attributes = (DescriptionAttribute[])item.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes.Length > 0)
                {
                    if (attributes[0].Description == description)
                    {
                        return (T)item.GetValue(item.Name);
                    }
                }

                if (item.Name == description)
                {
                    return (T)item.GetValue(item.Name);
                }
            }

            // Null means no member had a matching description or name.
            return null;
        }

        /// <summary>
        /// Attempts to find the enumerated member with the specified description
        /// </summary>
        /// <typeparam name="T">enumerated type</typeparam>
        /// <param name="description">member description</param>
        /// <param name="value">found member if successful</param>
        /// <returns>true on successful find</returns>
        public static bool TryGetEnum<T>(string description, out T? value) where T : struct
        {
            value = GetEnum<T>(description);
            return value.HasValue;
        }
    }
}
