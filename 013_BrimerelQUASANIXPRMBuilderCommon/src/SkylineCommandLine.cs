/*
 * Runs an external Skyline runner on a batch file of commands and sends its console output to a
 * callback. Run validates the arguments, writes one command per line to BatchFilePath, builds the
 * --log-file and --batch-commands arguments, and returns the started Process while it is still
 * running. ComposeCommands can build those lines by joining each token list with spaces. Standard
 * output and standard error both go to one handler, which writes to the console by default.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.Common
{
    /// <summary>
    /// ValidateArgs sets OutputCallBackFunc to the console writer when it is null, so the caller's
    /// object is changed.
    /// </summary>
    public class SkylineCommandLineArgs
    {
        public string BatchFilePath { get; set; }
        public string LogFilePath { get; set; }
        public string SkylineRunnerPath { get; set; }
        public List<string> BatchCommands { get; set; }
        public Action<object, DataReceivedEventArgs> OutputCallBackFunc { get; set; }
    }

    /// <summary>
    /// run it and get console output
    /// A process is where our application output is running in the api
    /// https://docs.microsoft.com/en-us/windows/win32/cimwin32prov/create-method-in-class-win32-process
    /// </summary>
    static public class SkylineCommandLine
    {
        static public List<string> ComposeCommands( List<List<string>> commands )
        {
            // For example, [["--in","a.sky"],["--save"]] becomes ["--in a.sky","--save"], with
            // tokens joined as given and no quoting added.
            List<string> concat_commands = new List<string>();
            foreach( var command in commands ) {
                concat_commands.Add( string.Join( " ", command.ToArray() ) );
            }
            return concat_commands;
        }

        static private void SaveSkylineImportCommandFile( string file_name, List<string> commands )
        {
            try {
                // StreamWriter overwrites an existing file, so each run replaces the previous
                // batch contents.
                using( var writer = new StreamWriter( file_name ) ) {
                    foreach( var command in commands ) {
                        writer.WriteLine( command );
                    }
                    writer.Flush();
                }
            } catch( Exception ) {
                // A write failure stops Run, so an older batch file is never run in its place.
                throw new ApplicationException( string.Format( "A previous process was probably exited early.\nWait for it to finish, or find it in the Task Manager and kill it." ) );
            }
        }

        static private void OutputHandler( object sendingProcess, DataReceivedEventArgs outLine )
        {
            // This handler is called once per line, and Data is null when the stream closes.
            Console.WriteLine( outLine.Data );
        }

        static public void StartProcess( Process process, string skyline_runner_path, string sky_args, Action<object, DataReceivedEventArgs> output_handler )
        {
            // Redirecting the streams requires UseShellExecute to be false, or Start throws.
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.FileName = skyline_runner_path; // has to be skyline daily runner         
            process.StartInfo.Arguments = sky_args;
            process.StartInfo.CreateNoWindow = true; // otherwise the output window takes up space
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.OutputDataReceived += new DataReceivedEventHandler( output_handler ); // reads the output in the process
            process.ErrorDataReceived += new DataReceivedEventHandler( output_handler );
            process.Start(); // this is the main program
            // Both streams are read asynchronously, so neither pipe fills and stalls the child.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

        }

        static private void ValidateArgs( SkylineCommandLineArgs args )
        {
            if( !File.Exists( args.SkylineRunnerPath ) ) {
                throw new ArgumentException( string.Format( "{0} does not exist or is inaccessible", args.SkylineRunnerPath ) );
            }
            if( args.OutputCallBackFunc == null ) {
                args.OutputCallBackFunc = OutputHandler;
            }
            if( args.BatchCommands == null || args.BatchCommands.Count == 0 ) {
                throw new ArgumentException( string.Format( "No batch commands were specified for Skyline Command Line" ) );
            }
        }

        static public Process Run( SkylineCommandLineArgs args )
        {
            // Validation comes before the write, so a bad runner path or an empty command list
            // leaves any existing batch file untouched.
            ValidateArgs( args );
            SaveSkylineImportCommandFile( args.BatchFilePath, args.BatchCommands );
            Process skyline_import_command = new Process();
            StringBuilder sky_args = new StringBuilder();
            
            if( !string.IsNullOrEmpty( args.LogFilePath ) ) {
                // Each argument starts with a space and quotes its path, giving for example '
                // --log-file="log.txt" --batch-commands="batch.txt"'.
                sky_args.Append( string.Format( " --log-file=\"{0}\"", args.LogFilePath ) );
            }
            
            sky_args.Append( string.Format( " --batch-commands=\"{0}\"", args.BatchFilePath ) );
            StartProcess( skyline_import_command, args.SkylineRunnerPath, sky_args.ToString(), args.OutputCallBackFunc );
            // The caller owns the returned process and decides when to wait on it and dispose of
            // it.
            return skyline_import_command;
        }
    }
}
