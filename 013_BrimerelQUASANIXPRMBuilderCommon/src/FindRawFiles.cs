using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.Common
{
    /// <summary>
    ///** this builds a list of locations to search, it checks those locations first,
    ///then asks the user for the rest**/
    /// </summary>
    static public class FindRawFiles
    {
        public const int DIRECTORY_SEARCH_DEPTH = 4;
        /// <summary>
        /// Returns full paths for every requested name, or an empty list when nothing is requested
        /// or the user cancels the dialog.
        /// </summary>
        static public List<string> GetRawFileLocationsWithPossibleDialog( List<string> raw_files_to_find, List<string> obvious_locations )
        {
            List<string> raw_file_locations = new List<string>();
            if( raw_files_to_find.Count > 0 ) {
                // Removing duplicates matters because the final check compares counts; two copies
                // of one name would need two matches and would always fail.
                raw_files_to_find = new HashSet<string>( raw_files_to_find ).ToList(); // prevent dups from DIA
                List<string> found_raw_files = FindRawFilesInObviousLocations( obvious_locations ); //obviously this will fail for if the raw file path was aligned properly with the dir of the transistion list
                List<string> found_names, not_found;
                if( WereAllRawFilesFound( raw_files_to_find, found_raw_files, out found_names, out not_found ) ) {
                    raw_file_locations = found_names.ToList();
                } else {
                    // present a window with the attempted all files
                    RawFileSearcherWindow rfsw = new RawFileSearcherWindow( raw_files_to_find, found_names, not_found );
                    // The dialog only sets DialogResult true from its OK button, which is enabled
                    // only once every name is found.
                    if( rfsw.ShowDialog() == true && rfsw.DialogResult.Value ) {
                        raw_file_locations = rfsw.GetRawFiles();
                    }
                }

            }
            return raw_file_locations;
        }

        /// <summary>
        /// Checks for location of raw file. Responds with error message
        /// </summary>
        /// <param name="raw_file_names"></param>
        /// <returns></returns>
        static public string CheckForRawFilesExisting( List<string> raw_file_names )
        {
            // An empty list is treated as a caller error instead of returning an empty message.
            if( raw_file_names.Count == 0 ) {
                throw new ApplicationException( "Passed an empty list of strings" );
            }
            StringBuilder builder = new StringBuilder();
            // Every file is tried, so the message lists all files that failed to open, one per
            // line; an empty string means all opened.
            foreach( string raw_name in raw_file_names ) {
                try {
                    Utilities.OpenRawFile( raw_name );
                } catch( Exception ) {
                    builder.AppendLine( string.Format( "There was an issue opening raw file {0}", raw_name ) );
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// If we have found all files, assemble complete paths from the raw file names to find,
        /// perform error with checks then return a list of complete paths
        /// </summary>
        /// <param name="raw_file_names_to_find_no_path"></param>
        /// <param name="raw_files_fully_formed"></param>
        /// <returns></returns>
        static public bool WereAllRawFilesFound( List<string> raw_file_names_to_find_no_path, List<string> raw_files_fully_formed, out List<string> found_names_with_paths, out List<string> not_found_names )
        {
            found_names_with_paths = new List<string>();
            not_found_names = new List<string>();

            //by setting the search as raw_file_names_to_find_no_path we guarentee there are no dups
            foreach( string raw_file_name_no_path in raw_file_names_to_find_no_path ) {
                bool found = false;
                foreach( string full_path in raw_files_fully_formed ) {
                    if( raw_file_name_no_path == Path.GetFileName( full_path ) ) {
                        found_names_with_paths.Add( Path.GetFullPath( full_path ) );
                        found = true;
                        break; // since this will only ever have one
                    }
                }
                if( !found ) {
                    not_found_names.Add( raw_file_name_no_path );
                }
            }
            // True only when every requested name got a path, so the list of names must be free of
            // duplicates.
            return raw_file_names_to_find_no_path.Count == found_names_with_paths.Count;
        }

        /// <summary>
        /// Order files from most recent to least
        /// </summary>
        /// <param name="raw_file_full_paths"></param>
        /// <returns></returns>
        static public List<string> OrderFilesByDescendingDate( List<string> raw_file_full_paths )
        {
            string results = CheckForRawFilesExisting( raw_file_full_paths );
            // Any file that cannot be opened aborts the sort with the combined message, before
            // creation times are read.
            if( results != string.Empty ) {
                throw new ApplicationException( results );
            }

            raw_file_full_paths = ( from x in raw_file_full_paths
                                    orderby File.GetCreationTime( x ) descending
                                    select x ).ToList();
            return raw_file_full_paths;
        }

        /// <summary>
        /// Given a directory, find raw files in some levels of subdirectories under it.
        /// First we checked in a single subdirectory down, then two
        /// For efficiency, we dont want to go more than that
        /// </summary>
        /// <param name="path"></param>
        /// <param name="exception_path"></param>
        /// <param name="raw_files"></param>
        /// <param name="count"></param>
        static public void GetRawFilesInDirectory( string path, string exception_path, ref List<string> raw_files, int count = 2 )
        {
            if( !Directory.Exists( path ) ) {
                return;
            }
            if( count <= 0 ) {
                return;
            }

            DirectoryInfo info = new DirectoryInfo( path ); // dont throw an error, just check
            List<string> files_in_dir = ( from x in info.GetFiles( "*.raw" )
                                          select x.FullName ).ToList();

            raw_files.AddRange( files_in_dir );

            foreach( var dir in Directory.GetDirectories( path ) ) {
                // The exception path is the folder searched just before, skipped to avoid scanning
                // its tree twice. It applies only at the top level because deeper calls pass an
                // empty string.
                if( dir != exception_path ) {
                    GetRawFilesInDirectory( dir, string.Empty, ref raw_files, count - 1 ); // recursion, don't check the location we just came from
                }
            }
        }

        static public string RemoveTrailingDirChar( string path )
        {
            path = path.TrimEnd( '\\' );
            return path.TrimEnd( '\\' ); // not sure which form works, remove 2
        }
        /// <summary>
        /// Searches the given folder and each ancestor up to the great-grandparent, each to
        /// DIRECTORY_SEARCH_DEPTH levels. Overlapping searches can return the same file more than
        /// once.
        /// </summary>
        static public List<string> GetRawFilesInMeMyParentAndMyGrandparentDirs( string path )
        {
            if( string.IsNullOrEmpty( path ) ) {
                // An empty path falls back to the current working directory.
                path = @"./";
            }

            string dir = RemoveTrailingDirChar( Path.GetFullPath( path ) ); // takes in dir or path, if dir, remove trailing slash
            List<string> raw_files = new List<string>();
            // Any IO or path error stops the search, and the files gathered up to that point are
            // still returned.
            try {
                GetRawFilesInDirectory( dir, string.Empty, ref raw_files, DIRECTORY_SEARCH_DEPTH );//me

                DirectoryInfo parent = Directory.GetParent( dir ); //parent
                if( parent != null ) {
                    GetRawFilesInDirectory( parent.FullName, dir, ref raw_files, DIRECTORY_SEARCH_DEPTH ); //only check 4 since to avoid search time

                    DirectoryInfo grand_parent = Directory.GetParent( parent.FullName ); // grand parent
                    if( grand_parent != null ) {
                        GetRawFilesInDirectory( grand_parent.FullName, parent.FullName, ref raw_files, DIRECTORY_SEARCH_DEPTH ); //only check 4 since to avoid search time
                    }

                    DirectoryInfo great_grand_parent = grand_parent == null ? null : Directory.GetParent( grand_parent.FullName ); // great grand parent
                    if( great_grand_parent != null ) {
                        GetRawFilesInDirectory( great_grand_parent.FullName, grand_parent.FullName, ref raw_files, DIRECTORY_SEARCH_DEPTH );
                    }
                }
            } catch( Exception ) {
                // improperly formed, just go on
            }
            return raw_files;
        }

        /// <summary>
        /// We know in pondHOpper that raw files could be in the subdirs below it, or in sibling directories that hold data
        /// Let's check them first to avoid searching the drives until the end
        /// Returns full path locations of raw files
        /// </summary>
        static public List<string> FindRawFilesInObviousLocations( List<string> obvious_locations_to_try )
        {
            // Results from every location are joined without removing duplicates;
            // WereAllRawFilesFound keeps the first match for each name.
            List<string> second_chances_to_look = new List<string>();

            foreach( string try_loc in obvious_locations_to_try ) {
                second_chances_to_look.AddRange( GetRawFilesInMeMyParentAndMyGrandparentDirs( try_loc ) );
            }
            return second_chances_to_look;
        }
    }
}
