/*
 * Gathers a multi-word argument from a command-line array. Starting at a given index, arguments
 * are joined with single spaces until one matches the regular expression given to
 * SkylinePluginArgs. SkylinePluginResult carries back the index of that argument and the joined
 * text.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    /// <summary>
    /// For simply storing skyline plugin results
    /// </summary>
    public class SkylinePluginResult
    {
        public int LastIndex { get; } = -1;
        public string ParsedArgument { get; } = string.Empty;

        public SkylinePluginResult(int lastIndex, string parsedArgument)
        {
            LastIndex = lastIndex;
            ParsedArgument = parsedArgument;
        }
    }

    public class SkylinePluginArgs
    {
        private Regex _end_of_file_regex;
        private string _pattern;
        public SkylinePluginArgs(string pattern)
        {
            _pattern = pattern;
            _end_of_file_regex = new Regex(pattern, RegexOptions.Compiled);
        }

        public string GetConcatArgs(string[] args)
        {
            var sb = new StringBuilder();
            foreach (var a in args)
            {
                sb.Append(a + "\n");
            }
            return sb.ToString();
        }

        public SkylinePluginResult ParseArgs(string[] args, int start_idx)
        {
            if (start_idx >= args.Length)
            {
                throw new ArgumentException(String.Format("Index {0} is greater than arg length {1}", start_idx, args.Length));                
            }

            var result = "";
            var found_last_index = -1;
            // With pattern \.txt$, args -x, my, file.txt and start 1, the result is "my file.txt"
            // with LastIndex 2; the matching argument gets no trailing space.
            for (int i = start_idx; i < args.Length; ++i)
            {
                result += args[i];
                // IsMatch succeeds anywhere in the argument unless the pattern itself anchors the
                // match.
                var end_of_parse = _end_of_file_regex.IsMatch(args[i]);
                if (end_of_parse)
                {
                    found_last_index = i;
                    break;
                }
                else
                {
                    result += " ";       
                }
            }
            if (found_last_index < 0)
            {
                // Running off the end without a match throws, listing every argument one per line
                // through GetConcatArgs.
                throw new ApplicationException(String.Format("Couldn't find pattern {0} in args {1}", _pattern,  GetConcatArgs(args)));                
            }
            return new SkylinePluginResult(found_last_index, result);
        }
    }
}
