/*
 * Builds the paths that one alignment run uses for a control raw file and an experiment raw file.
 * The control binary sits beside the control file. Both simulation result files, "corr" named
 * after the experiment and "auto" named after the control, go into an AlignmentMetrics folder
 * beside the experiment file; that folder is created when the object is constructed. The suffix
 * goes into both result names, so runs with different suffixes keep separate cached results.
 */
using System.IO;

namespace RetentionTimeAlignment
{
    public class OutputNames
    {
        public string ControlRTBinFile { get; }
        
        public string SimulationResultFile { get; }
        
        public string AutoCorrSimulationResultFile { get; }
        
        public string BareControlName { get; }

        public string BareExperimentName { get; }

        public OutputNames(string control_raw_file_name, string experiment_raw_file_name, string suffix = "")
        {
            ControlRTBinFile = FileNameConversions.ConvertFileToControlFile(control_raw_file_name);
            var align_dir = FileNameConversions.AddAlignmentsDirectory(experiment_raw_file_name);
            SimulationResultFile = FileNameConversions.SwapDirectories(FileNameConversions.ConvertRawFileNameToSimulationResultName("corr", experiment_raw_file_name, suffix), align_dir);
            AutoCorrSimulationResultFile = FileNameConversions.SwapDirectories(FileNameConversions.ConvertRawFileNameToSimulationResultName("auto", control_raw_file_name, suffix), align_dir);
            BareControlName = Path.GetFileNameWithoutExtension(control_raw_file_name);
            BareExperimentName = Path.GetFileNameWithoutExtension(experiment_raw_file_name);
        }
    }
}
