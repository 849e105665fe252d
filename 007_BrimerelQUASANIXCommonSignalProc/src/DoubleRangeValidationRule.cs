/*
 * WPF validation rule that accepts text of the form "min-max": two unsigned decimal numbers, in
 * ascending order, lying within the inclusive Min..Max bounds. Validate runs pattern checks first
 * and then parses both numbers through GetExtent. Any exception raised along the way becomes a
 * failed result carrying its message.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public class DoubleRangeValidationRule : ValidationRule
    {
        public double Min { get; set; }
        public double Max { get; set; }

        /// <summary>
        /// Matches an unsigned number such as "12", "12." or "12.5"; a leading minus sign or a
        /// leading dot is not part of a match.
        /// </summary>
        private Regex RegexForNumbers { get; } = new Regex(@"\d+\.?\d*", 
            System.Text.RegularExpressions.RegexOptions.Compiled);
        private Regex RegexForNotNumbers { get; } = new Regex(@"[^\d\.\-]", 
            System.Text.RegularExpressions.RegexOptions.Compiled);
        /// <summary>
        /// The pattern is unanchored, so it only requires a "number-number" run somewhere in the
        /// text; the character and count checks below reject the rest.
        /// </summary>
        private Regex RegexForOverallPattern { get; } = new Regex(@"\d+\.?\d*\-\d+\.?\d*",
            System.Text.RegularExpressions.RegexOptions.Compiled);

        public DoubleRangeValidationRule()
        {
        }

        /// <summary>
        /// Takes the first two unsigned numbers in the text; parsing uses the invariant culture.
        /// </summary>
        public Extent GetExtent(string value)
        {
            var matches = RegexForNumbers.Matches(value);
            if (matches.Count != 2)
            {
                throw new System.ArgumentException("Range should be defined as \"min-max\"");
            }
            return new Extent(double.Parse(matches[0].Value, System.Globalization.CultureInfo.InvariantCulture),
                double.Parse(matches[1].Value, System.Globalization.CultureInfo.InvariantCulture));
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            try
            {
                // A null or non-string value makes this line or the next throw, and the catch
                // turns that into a failed result.
                string str = (string)value;
                if (str.Length == 0)
                {
                    throw new System.ArgumentException("Value cannot be empty");
                }
                if (!RegexForOverallPattern.IsMatch(str))
                {
                    throw new System.ArgumentException("Range should be defined as \"min-max\"");
                }
                if (RegexForNotNumbers.IsMatch(str))
                {
                    throw new System.ArgumentException("Only numbers, dash (-) and dot (.) are valid characters");
                }
                if (str.Count(x => x == '.') >= 3)
                {
                    throw new System.ArgumentException("Too many '.'");
                }
                if (str.Count(x => x == '-') >= 2)
                {
                    throw new System.ArgumentException("Too many '-'");
                }
                // This rejects text that passes the other checks but still splits into more
                // numbers; for example, "1.2.3-4" yields the matches "1.2", "3" and "4".
                if (RegexForNumbers.Matches(str).Count != 2)
                {
                    throw new System.ArgumentException("Range should be defined as \"min-max\"");
                }
                Extent range = GetExtent(str);
                // Both bounds are inclusive: with Min 0 and Max 100, "0-100" passes and "0-100.5"
                // fails here.
                if (range.Min < Min || range.Max > Max)
                {
                    return new ValidationResult(false, System.String.Format("Enter a value in the range: {0}-{1}.", Min, Max));
                }
                // Equal ends such as "5-5" are refused, so an accepted range always has positive
                // width.
                if (range.Min >= range.Max)
                {
                    return new ValidationResult(false, "First value must be less than the second value");
                }
            }
            catch (System.Exception e)
            {
                return new ValidationResult(false, "Bad range definition:\n" + e.Message);
            }
            return ValidationResult.ValidResult;

        }


    }


}
