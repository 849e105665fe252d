/*
 * WPF ValidationRule that accepts text that parses as an integer within Min to Max inclusive.
 */
using System;
using System.Windows.Controls;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public class IntValidationRule : ValidationRule
    {
        public int Min { get; set; }

        public int Max { get; set; }

        // this abstract method allows us to insert
        // our custom rule into the Validation
        // which is part of the '=binding' object-hierarchy
        public override ValidationResult Validate(
                    object value,
                    System.Globalization.CultureInfo cultureInfo)
        {
            // Empty text keeps Min, so an empty field passes as long as Min does not exceed Max.
            int checked_value = Min; ;

            try
            {
                // A null value or one that is not a string throws here and, like a parse failure,
                // is reported as invalid with the exception message.
                if (((string)value).Length > 0)
                {
                    checked_value = Int32.Parse((string)value);
                }
            }
            catch (Exception e)
            {
                return new ValidationResult(
                             false,
                             "Illegal characters or " + e.Message
                           );
            }

            // Both bounds are inclusive: with Min 1 and Max 10, 10 passes and 11 fails.
            if ((checked_value < Min) || (checked_value > Max))
            {
                return new ValidationResult(
                             false,
                             string.Format(
                                   "Please enter a value in the range: {0}-{1}.", Min, Max)
                           );
            }

            return ValidationResult.ValidResult;
        }
    }
}
