/*
 * Checks a bound text value as a path to a .sky file in a directory that exists. Each failed check
 * throws an ApplicationException carrying its message, and the single catch turns it into a failed
 * ValidationResult, as it does a bad cast or a path-parsing error.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Brimerel.QUASANIX.PRMBuilder.Common
{
    public class PathValidationRule : ValidationRule
    {
        private char[] _invalid_chars;
        public PathValidationRule()
        {
            // The invalid-character set is fetched once per rule instance and reused by every
            // Validate call.
            _invalid_chars = Path.GetInvalidFileNameChars();
        }
        public override ValidationResult Validate( object value, System.Globalization.CultureInfo cultureInfo )
        {
            try {
                string path = (string)value;
                if (string.IsNullOrEmpty(path))
                {
                    throw new ApplicationException( "Value must not be null or empty" );
                }
                // A bare name such as "out.sky" has no directory part, so it fails here.
                string dir_path = Path.GetDirectoryName( path );
                if ( string.IsNullOrEmpty( dir_path ) ) {
                    throw new ApplicationException( "Output name must specify a directory" );
                }
                if ( !Directory.Exists( dir_path ) ) {
                    throw new ApplicationException( string.Format( "Directory '{0}' does not exist", dir_path ) );
                }
                
                string bare_name = Path.GetFileNameWithoutExtension( path );
                // Only the stem is scanned, because the directory passed the existence test above
                // and the extension must match .sky exactly below.
                if ( _invalid_chars.Select( x => bare_name.Contains( x ) ).Any( x => x ) ) {
                    throw new ApplicationException( "Illegal characters or bad file name" );
                }

                string extension = Path.GetExtension( path );
                // The match is case-sensitive, so "run.SKY" is rejected.
                if ( extension == null || extension != ".sky" ) {
                    throw new ApplicationException( "File extension must be .sky" );
                }

            } catch( Exception e ) {
                return new ValidationResult( false, "Issue with file name: " + e.Message );
            }
            return ValidationResult.ValidResult;
        }
    }
}
