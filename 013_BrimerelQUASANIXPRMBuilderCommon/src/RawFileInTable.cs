/*
 * Holds one row of the raw-file table: a file name, the directory it was found in and a found flag
 * that sets the row colour. Setting IsFound to false paints the row red and blanks Directory.
 */
using System.IO;
using System.Windows.Media;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.Common
{
    public class RawFileInTable : UIBinding
    {
        private Brush _backGroundColor;
        private string _file_name;
        private bool _is_found;
        private string _directory;
        public RawFileInTable( string file_name, bool is_found, string directory )
        {
            // Directory is assigned after IsFound, so a not-found row built here keeps the passed
            // directory instead of the blank that SetPropertiesForState writes.
            FileName = file_name;
            IsFound = is_found;
            Directory = directory;
        }
        /// <summary>
        /// IsFound is never assigned here, so BackgroundColor stays null and no state logic runs.
        /// </summary>
        public RawFileInTable( string file_name, string directory )
        {
            FileName = file_name;
            Directory = directory;
        }

        public string FullPath {
            // For a not-found row with a blanked directory, this yields just the bare file name.
            get { return Path.Combine( Directory, FileName ); }
        }

        public Brush BackgroundColor {
            get { return _backGroundColor; }
            set {
                _backGroundColor = value;
                OnPropertyChanged( "BackgroundColor" );
            }
        }

        private void SetPropertiesForState()
        {
            if( IsFound ) {
                BackgroundColor = Brushes.LightGreen;
            } else {
                BackgroundColor = Brushes.Red;
                Directory = "";
            }
        }
        public string FileName {
            get { return _file_name; }
            set {
                _file_name = value;
                OnPropertyChanged( "FileName" );
            }
        }
        public bool IsFound {
            get { return _is_found; }
            set {
                _is_found = value;
                OnPropertyChanged( "IsFound" );
                SetPropertiesForState();
            }
        }
        public string Directory {
            get { return _directory; }
            set {
                _directory = value;
                OnPropertyChanged( "Directory" );
            }
        }
    }

}
