using System;
using System.CodeDom;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace RetentionTimeAlignment
{
    public static class FileNameConversions
    {
        #region EXTENSIONS

        public const string SerializedBinaryExtension = ".rtbin";

        public const string SerializedSimulationResultExtension = ".metrics";

        public const string IsolationListFileSuffix = "_isolation_list.csv";

        public const string PartitionSuffix = "_partition_";

        public const string SelectedSuffix = "_selected";

        public const string ImportanceExtension = ".importance";

        public const string ShiftSetExtension = ".shiftset";

        #endregion

        /// <summary>
        /// Returns the full path plus file name without any extension
        /// </summary>
        /// <param name="file_name"></param>
        /// <returns></returns>
        public static string GetDirectoryPlusBareName(string file_name)
        {
            return GetDirectory(file_name) + Path.GetFileNameWithoutExtension(file_name);
        }
        
        /// <summary>
        /// Converts from something like /data/RawData/sample_RawData.rtbin 
        /// to /data/RawData/sample_RawData.raw
        /// </summary>
        /// <param name="control_file_name">the control rawzdata file name</param>
        /// <returns></returns>
        public static string ConvertFileToRawFile(string control_file_name)
        {
            return GetDirectoryPlusBareName(control_file_name) + ".raw";
        }
        
        /// <summary>
        /// Converts from something like /data/RawData/sample_RawData.raw
        /// to /data/RawData/sample_RawData.rtbin 
        /// </summary>
        /// <param name="control_file_name">the path-plus-filename of the raw control file</param>
        /// <returns></returns>
        public static string ConvertFileToControlFile(string control_file_name)
        {
            return GetDirectoryPlusBareName(control_file_name) + SerializedBinaryExtension;
        }
        
        /// <summary>
        /// Converts from something like /data/RawData/sample_RawData.raw
        /// to /data/RawData/sample_RawData_selected.rtbin 
        /// </summary>
        /// <param name="control_file_name">the path-plus-filename of the raw control file</param>
        /// <returns></returns>
        public static string ConvertFileToSelectedControlFile(string control_file_name)
        {
            return GetDirectoryPlusBareName(control_file_name) + SelectedSuffix + SerializedBinaryExtension;
        }

        /// <summary>
        /// Converts from something like /data/RawData/sample_RawData.raw
        /// to /data/RawData/sample_RawData.importance 
        /// </summary>
        /// <param name="control_file_name">the path-plus-filename of the raw control file</param>
        /// <returns></returns>
        public static string ConvertFileToImportanceFile(string control_file_name)
        {
            return GetDirectoryPlusBareName(control_file_name) + ImportanceExtension;
        }
        
        /// <summary>
        /// Converts from something like /data/RawData/sample_RawData.raw
        /// to /data/RawData/sample_RawData.shiftset 
        /// </summary>
        /// <param name="control_file_name">the path-plus-filename of the raw control file</param>
        /// <returns></returns>
        public static string ConvertFileToShiftFile(string control_file_name)
        {
            return GetDirectoryPlusBareName(control_file_name) + ShiftSetExtension;
        }
        
        /// <summary>
        /// Converts from something like /data/RawData/sample_RawData.raw
        /// to /data/RawData/sample_RawData_partition_a.rtbin and
        /// /data/RawData/sample_RawData_partition_b.rtbin 
        /// </summary>
        /// <param name="control_file_name">the path-plus-filename of the raw control file</param>
        /// <returns>these files have format filename_partition_a[b].rtbin</returns>
        public static Tuple<string, string> ConvertFileToPartitionFiles(string control_file_name)
        {
            var directory = GetDirectory(control_file_name);
            var bare_name = Path.GetFileNameWithoutExtension(control_file_name);
            // These names must match the partition files that Optimize reads back, since their
            // existence decides whether partitioning is rerun.
            return new Tuple<string, string>(directory + bare_name + "_partition_a.rtbin",
                directory + bare_name + "_partition_b.rtbin");
        }
        
        /// <summary>
        /// Converts from something like /data/RawData/sample_RawData.raw
        /// to /data/RawData/sample_RawData_isolation_list.csv
        ///  by replacing the extension with a "_isolation_list.csv" suffix
        /// </summary>
        /// <param name="control_file_name">the file name to convert</param>
        /// <returns></returns>
        public static string ConvertFileToIsolationListFile(string control_file_name)
        {
            var directory = GetDirectory(control_file_name);
            var bare_name = Path.GetFileNameWithoutExtension(control_file_name);
            return directory + bare_name + IsolationListFileSuffix;
        }

        /// <summary>
        /// Finds the full directory path plus an ending directory seperator
        /// </summary>
        /// <param name="file_name"></param>
        /// <returns></returns>
        public static string GetDirectory(string file_name)
        {
            // A bare file name is taken relative to the working directory, not the root.
            var directory = Path.GetDirectoryName(Path.GetFullPath(file_name));
            char dir_sep = Path.DirectorySeparatorChar;
            // A separator is always appended, so callers can join a bare name directly.
            return directory + dir_sep;
        }
        
        /// <summary>
        /// Converts from something like /data/RawData/sample_RawData.raw, prefix corr
        /// and suffix _25 to /data/RawData/align_corr_25_sample_RawData.metrics
        /// </summary>
        /// <param name="experiment_file_name"></param>
        /// <returns></returns>
        public static string ConvertRawFileNameToSimulationResultName(string prefix, string experiment_file_name, string suffix = "")
        {
            var full_name = new StringBuilder(GetDirectory(experiment_file_name));
            // An empty suffix gives names like align_corr_sample.metrics, and a suffix of _25
            // gives align_corr_25_sample.metrics.
            full_name.Append(string.Format("align_{0}{1}_", prefix, suffix));
            full_name.Append(Path.GetFileNameWithoutExtension(experiment_file_name));
            full_name.Append(SerializedSimulationResultExtension);
            // GetFullPath turns a relative input into an absolute path, based on the current
            // working directory.
            return Path.GetFullPath(full_name.ToString());
        }
        
        /// <summary>
        /// Returns the common prefix of two strings.  If they differ at the first character, "" is returned
        /// </summary>
        /// <param name="str1"></param>
        /// <param name="str2"></param>
        /// <returns></returns>
        public static string GetOverlapFromLeft(string str1, string str2)
        {
            var max_chars = Math.Min(str1.Length, str2.Length);
            var result = string.Empty;
            for (int i = 0; i < max_chars; i++)
            {
                if (str1[i] != str2[i])
                {
                    break;
                }

                // Stops at the first mismatch, so "abc" and "abd" give "ab", and names differing
                // at the first character give "".
                result = result + str1[i];
            }

            return result;
        }
        
        /// <summary>
        /// For two strings that may differ on the right side, returns the part of str2 that is not found in the first str1, in order from left to right
        /// </summary>
        /// <param name="str1"></param>
        /// <param name="str2"></param>
        /// <returns></returns>
        public static string GetUniqueOnRight(string str1, string str2)
        {
            var result = string.Empty;
            var input_is_the_same = true;
            for (int i = 0; i < str2.Length; i++)
            {
                // Once str2 runs past the end of str1, every remaining character counts as unique.
                if (i >= str1.Length)
                {
                    input_is_the_same = false;
                }

                // After the first mismatch the flag stays false, so everything from that point on
                // is kept, including characters that happen to match later.
                if (input_is_the_same && i < str1.Length && str1[i] != str2[i])
                {
                    input_is_the_same = false;
                }

                if (!input_is_the_same)
                {
                    result = result + str2[i];
                }

            }

            return result; 
        }

        public static string ConvertFilesToControlFile(List<string> raw_file_names)
        {
            // An empty list is rejected because there is no name or directory to build from.
            if (raw_file_names.Count == 0)
            {
                throw new ApplicationException("No raw file names were supplied");
            }

            // A single file keeps its plain control name, with no "combine" part.
            if (raw_file_names.Count == 1)
            {
                return ConvertFileToControlFile(raw_file_names.First());
            }

            var file_names = new List<string>();
            foreach (var file in raw_file_names)
            {
                file_names.Add(Path.GetFileNameWithoutExtension(file));
            }

            var overlap = GetOverlapFromLeft(file_names[0], file_names[1]);
            // The first two names alone set the shared prefix, so a later name that differs
            // earlier keeps its whole differing tail.
            var final_string = overlap.EndsWith("_") ? "combine" : "_combine";

            var combined_file_name = overlap + final_string;
            foreach (var file in file_names)
            {
                // Each name adds "_" plus its own tail after the shared prefix, e.g. run_A and
                // run_B with overlap "run_" give run_combine_A_B.
                combined_file_name = combined_file_name + "_" + GetUniqueOnRight(overlap, file);
            }

            // The result always lands in the directory of the first raw file.
            return Path.GetFullPath(GetDirectory(raw_file_names.First()) + combined_file_name + SerializedBinaryExtension);
        }
        
        public static string AddAlignmentsDirectory(string file_name)
        {
            // The folder sits beside the given file, and its full path is used so that a bare file
            // name still resolves to a directory.
            var alignment_directory = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(file_name)), "AlignmentMetrics");
            // CreateDirectory is called only when the folder is missing, so repeated calls reuse
            // the same folder.
            if (!Directory.Exists(alignment_directory))
            {
                Directory.CreateDirectory(alignment_directory);
            }
            return alignment_directory;
        }

        public static string SwapDirectories(string file_name, string new_directory)
        {
            var filename_only = Path.GetFileName(file_name);
            // Only the file name is kept, so the old directory part is dropped completely.
            return Path.Combine(new_directory, filename_only);
        }
    }
}
