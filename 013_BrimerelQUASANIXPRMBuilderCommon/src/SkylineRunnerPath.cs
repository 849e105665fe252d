using Microsoft.Win32;
using SkylineTool;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.Common
{
    public class SkylineRunnerPath : UIFileName
    {
        static Action default_settings_saver = () => { };
        static Func<string> default_parameter_getter = () => "";
        static Action<string> default_parameter_setter = x => { };
        /// <summary>
        /// Path under the application folder, ending in a separator, where a bundled runner is
        /// looked for.
        /// </summary>
        public static string Directory = Path.Combine( System.AppDomain.CurrentDomain.BaseDirectory, "Resources" ) + Path.DirectorySeparatorChar;
        string[] AcceptabledFileNames = { "SkylineDailyRunner", "SkylineRunner" };

        //the constructors allow you to let your paths persist
        public SkylineRunnerPath( string file_filter, Action settings_saver, Func<string> parameter_getter, Action<string> parameter_setter )
            : base( file_filter, settings_saver, parameter_getter, parameter_setter )
        {
        }
        public SkylineRunnerPath( string file_filter = "Skyline Runner (.exe)|*.exe" )
            : base( file_filter, default_settings_saver, default_parameter_getter, default_parameter_setter )
        {
        }

        private bool CheckDirectoryForProgramAndSet( string directory )
        {
            // The order sets the preference: SkylineDailyRunner is taken over SkylineRunner when
            // both exist.
            foreach( string file_name in AcceptabledFileNames ) {
                string file = Path.Combine( directory, file_name + ".exe" );
                if( File.Exists( file ) ) {
                    SetPath( file );
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Dont have much choice now but to do it this way. The user needs to be able to quit for the Exe to propagate the skyline Path
        /// Is there a way to poll the skyline path directly since this thing is persisted?
        /// </summary>
        public void CheckForProgramAndSet()
        {
            CheckDirectoryForProgramAndSet( Directory );
        }

        /// <summary>
        /// no need here to match a filename pattern
        /// If we have no skyline cmd exe, then maybe it's in the personal editions directory
        /// </summary>
        public void CheckAroundProcessAndSet( SkylineToolClient skyline_tool_client )
        {
            try {
                // SkylineCmd.exe is looked for next to the running Skyline process. If it is
                // absent nothing is set, and lookup errors are only shown in a message box.
                string skyline_cmd_path = Path.Combine( Path.GetDirectoryName( Process.GetProcessById( skyline_tool_client.GetProcessId() ).MainModule.FileName ), "SkylineCmd.exe" );
                if( File.Exists( skyline_cmd_path ) ) {
                    SetPath( skyline_cmd_path );
                }
            } catch( Exception e ) {
                MessageBox.Show( e.Message );
            }
        }

        public override bool OpenFileDialog()
        {
            OpenFileDialog open_file = new OpenFileDialog();
            open_file.Filter = _file_filter;
            open_file.Multiselect = false;

            if( open_file.ShowDialog() == true ) { //true if they clicked okay
                string file_name = Path.GetFileNameWithoutExtension( open_file.FileName );
                // The name check is case-sensitive and ignores the extension.
                if( !AcceptabledFileNames.Contains( file_name ) ) {
                    StringBuilder good_names = new StringBuilder();
                    foreach( var name in AcceptabledFileNames ) {
                        good_names.AppendLine( name );
                    }
                    MessageBox.Show( $"Expecting path to one of\n: {good_names}" );
                    return false;
                }
                SetPath( open_file.FileName ); // this will throw an error if the file names do not match our expectations
                return true;
            } else {
                // Cancelling the dialog clears any path stored before.
                SetPath( String.Empty );
                return false;
            }
        }
    }
}
