using Microsoft.Win32;
using System.Windows;
using Brimerel.QUASANIX.Common.SignalProcessing;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Windows.Input;

namespace Brimerel.QUASANIX.PRMBuilder.Common
{
    /// <summary>
    /// Interaction logic for RawFileSearcherWindow.xaml
    /// </summary>
    public partial class RawFileSearcherWindow : Window
    {
        RawFileDialog _raw_file_dialog { get; set; } = new RawFileDialog();
        
        UIParameter<bool> _okay_button = new UIParameter<bool>();
        UIBoundCollection<RawFileInTable> _raw_files_in_table = new UIBoundCollection<RawFileInTable>();
        /// <summary>
        /// Names the user must supply. OK is enabled only when all of these are among the found
        /// paths.
        /// </summary>
        List<string> _names_to_find_no_path;

        //The lists below are a core data structure that searches are build on.

        HashSet<string> _found_files_with_path = new HashSet<string>(); // ok for lookup
        HashSet<string> _found_files_no_path = new HashSet<string>(); // this we check first as dups are not allowed in the table
        //This is so that we can update the search in the event that we find or dont find a raw file, we can be super efficient about it
        public RawFileSearcherWindow( List<string> names_to_find_no_path, List<string> found_names_with_paths, List<string> not_found_names )
        {
            InitializeComponent();
            _names_to_find_no_path = names_to_find_no_path;
            okay_button.DataContext = _okay_button;
            raw_files_to_find_box.DataContext = _raw_files_in_table;
            _okay_button.Value = false;

            UpdateTableWithFiles( found_names_with_paths, not_found_names ); // these will eventually be checked when I call get results
        }

        public List<string> GetRawFiles()
        {
            List<string> raw_files = new List<string>();
            foreach( RawFileInTable raw_file in _raw_files_in_table.AllItems ) {
                if( raw_file.IsFound ) {
                    raw_files.Add( Path.Combine( raw_file.Directory, raw_file.FileName ) );
                }
            }

            return raw_files;
        }

        private void UpdateTableWithFiles( List<string> found_names_with_paths, List<string> not_found_names )
        {
            // The table is rebuilt from the accumulated sets each time, so earlier finds stay and
            // new ones are added.
            _raw_files_in_table.Clear();

            foreach( string found_file in found_names_with_paths ) {
                _found_files_with_path.Add( found_file );
                _found_files_no_path.Add( Path.GetFileName( found_file ) );
            }

            // Found rows are ordered by file creation time, oldest first. A path whose file no
            // longer exists reads as a fixed early time rather than throwing.
            List<string> ordered_found_names = ( from x in _found_files_with_path
                                                 orderby File.GetCreationTime( x )
                                                 select x ).ToList();
            
            foreach( string full_path in ordered_found_names ) {
                string file_name = Path.GetFileName( full_path ); // dont think I need to ordby then order by
                string directory = Path.GetDirectoryName( full_path );
                _raw_files_in_table.AddItem( new RawFileInTable( file_name, true, directory ) );
            }

            not_found_names.Sort();
            foreach( string file_name in not_found_names ) {
                // A name already found in an earlier pass is not listed again as missing.
                if( !_found_files_no_path.Contains( file_name ) ) {
                    _raw_files_in_table.AddItem( new RawFileInTable( file_name, false, "" ) );
                }
            }
            
            CheckFoundAllFilesSetUI();
        }
        private void CheckFoundAllFilesSetUI()
        {
            _okay_button.Value = HasFoundAllFiles();
        }
        /// <summary>
        /// If we have found all files, there are no files in the list that are not found
        /// </summary>
        private bool HasFoundAllFiles()
        {
            HashSet<string> file_names_found_no_path = new HashSet<string>(_found_files_with_path.Select(x => Path.GetFileName( x )) );
            return _names_to_find_no_path.All( x => file_names_found_no_path.Contains( x ) );
        }

        private void okay_button_PreviewMouseLeftButtonUp( object sender, MouseButtonEventArgs e )
        {
            // Clicks are ignored until every file is found, even if the button was enabled some
            // other way.
            if( _okay_button.Value ) {
                DialogResult = true;
                Close();
            }
        }

        private void cancel_button_PreviewMouseLeftButtonUp( object sender, MouseButtonEventArgs e )
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Open a window, get the returned raw files, populate the box
        /// </summary>
        private void raw_files_to_find_box_MouseDoubleClick( object sender, MouseButtonEventArgs e )
        {
            // Names picked that are not on the list are dropped by the match; names that match
            // replace nothing and are added to the found sets.
            List<string> new_raw_files = _raw_file_dialog.OpenFileDialog();

            FindRawFiles.WereAllRawFilesFound( _names_to_find_no_path, new_raw_files ,out List<string> found_names, out List<string> not_found );
            UpdateTableWithFiles( found_names, not_found );
        }

        /// <summary>
        /// If we have something selected and we delete it, it removes the row and checks validity
        /// </summary>
        private void raw_files_to_find_box_KeyDown( object sender, KeyEventArgs e )
        {
            if( e.Key == Key.Delete || e.Key == Key.Back ) {
                foreach( RawFileInTable raw_file in ( sender as DataGrid ).SelectedItems ) { // https://social.msdn.microsoft.com/Forums/vstudio/en-US/bd625440-51eb-4093-bde6-f79c6f8949e1/handling-the-selected-items-of-a-wpf-datagrid?forum=wpf
                    // Removing from both sets lets the next update list the name as missing again
                    // and disables OK.
                    _found_files_with_path.Remove( Path.Combine( raw_file.Directory, raw_file.FileName ) );
                    _found_files_no_path.Remove( raw_file.FileName );
                    raw_file.IsFound = false;
                }
                CheckFoundAllFilesSetUI();
            }
        }
    }
}
