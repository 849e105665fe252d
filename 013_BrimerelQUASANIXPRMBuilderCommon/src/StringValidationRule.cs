using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Brimerel.QUASANIX.PRMBuilder.Common
{
    public class StringValidationRule : ValidationRule
    {
        private char[] _invalid_chars;
        public StringValidationRule()
        {
            _invalid_chars = Path.GetInvalidFileNameChars();
        }
        /// <summary>
        /// Rejects empty text and any character not allowed in a file name, including path
        /// separators; the text is treated as a name, not a path.
        /// </summary>
        public override ValidationResult Validate( object value, System.Globalization.CultureInfo cultureInfo )
        {
            try {
                string name = (string)value;
                if( string.IsNullOrEmpty( name ) ) {
                    throw new ApplicationException( "Value must not be null or empty" );
                }
                // for sequences, we dont have to worry about them being file system names, so no need to strip *. 
                // Just make sure its not a bad string
                if( _invalid_chars.Select( x => name.Contains( x ) ).Any( x => x ) ) {
                    throw new ApplicationException( string.Format( "Illegal characters or bad file name" ) );
                }
            } catch( Exception e ) {
                return new ValidationResult( false, "Issue with string: " + e.Message );
            }
            return ValidationResult.ValidResult;
        }
    }
}
