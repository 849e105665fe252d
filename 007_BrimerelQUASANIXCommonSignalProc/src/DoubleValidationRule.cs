/*
 * WPF validation rule that parses the text as a double in the supplied culture and accepts it when
 * it lies within the inclusive Min..Max bounds.
 */
using System;
using System.Windows.Controls;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
	public class DoubleValidationRule : ValidationRule
	{
		public double Min { get; set; }
		public double Max { get; set; }

		public DoubleValidationRule()
		{
		}

		public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
		{
			// Empty text keeps this default of Min and so is accepted.
			double result = Min;
			try{
				if (((string)value).Length > 0)
					result = Double.Parse((string)value, cultureInfo);
			} catch (Exception e) {
				return new ValidationResult(false, "Illegal characters or " + e.Message);
			}
			if ((result < Min) || (result > Max))
				return new ValidationResult(false,
				  string.Format("Please enter a value in the range: {0}-{1}.", Min, Max));
			return ValidationResult.ValidResult;
		}
	}
}
