using System;
using System.Globalization;
using System.Windows.Controls;

namespace Brimerel.QUASANIX.PRMBuilder.SurveyCreator
{
    public class DoubleValidationRule : ValidationRule
    {
        public double Min { get; set; }
        public double Max { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // An empty box is treated as Min and so always passes the range check. Parsing uses
            // the cultureInfo argument, the culture the binding converts the text with.
            double val = Min;
            try
            {
                if (((string)value).Length > 0)
                    val = double.Parse((string)value, cultureInfo);
            }
            catch(Exception e)
            {
                return new ValidationResult(false, "Illegal characters or " + e.Message);
            }
            if ((val < Min) || (val > Max))
            {
                return new ValidationResult(false,
                  "Please enter a value in the range: " + Min + "-" + Max + ".");
            }
            return ValidationResult.ValidResult;
        }
    }
}
