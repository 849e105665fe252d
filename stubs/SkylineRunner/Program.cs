// Stand-in for the Skyline command-line runner (SkylineRunner.exe), an outside host program that
// 013's SkylineCommandLine starts with --batch-commands="<file>" and optionally --log-file="<file>".
// Each line of the batch file is one command: arguments of the form --name or --name=value,
// values quoted where they hold spaces. For each command it prints the command, then:
//   --new=PATH starts a new document at PATH (an existing file needs --overwrite),
//   --in=PATH opens the document at PATH, --out=PATH sets where --save writes,
//   --import-fasta, --import-search-file and --import-file name inputs that must exist,
//   every other argument is kept in the document as a setting,
//   --save writes the document: an XML file listing the settings and inputs in order.
// Output lines also go to the log file when one is given. Exit code 0, or 1 on the first error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace SkylineRunner
{
    public static class Program
    {
        private static readonly string[] InputArguments = { "import-fasta", "import-search-file", "import-file" };

        public static int Main(string[] args)
        {
            string batch_file = GetValue(args, "batch-commands");
            string log_file = GetValue(args, "log-file");
            using (var log = log_file == null ? null : new StreamWriter(log_file))
            {
                Action<string> output = line =>
                {
                    Console.WriteLine(line);
                    log?.WriteLine(line);
                };
                try
                {
                    if (batch_file == null)
                        throw new ArgumentException("No --batch-commands file was given");
                    foreach (var command in File.ReadAllLines(batch_file).Where(x => x.Trim().Length > 0))
                    {
                        output("Running: " + command);
                        RunCommand(Split(command), output);
                    }
                    return 0;
                }
                catch (Exception e)
                {
                    output("Error: " + e.Message);
                    return 1;
                }
            }
        }

        private static string GetValue(IEnumerable<string> args, string name)
        {
            return args.Select(ParseArgument).Where(x => x.Key == name).Select(x => x.Value).LastOrDefault();
        }

        private static KeyValuePair<string, string> ParseArgument(string argument)
        {
            if (!argument.StartsWith("--"))
                throw new ArgumentException(string.Format("Unexpected argument {0}", argument));
            int equals = argument.IndexOf('=');
            return equals < 0
                ? new KeyValuePair<string, string>(argument.Substring(2), null)
                : new KeyValuePair<string, string>(argument.Substring(2, equals - 2), argument.Substring(equals + 1));
        }

        /// <summary>
        /// Splits at spaces outside double quotes and drops the quotes.
        /// </summary>
        private static List<string> Split(string command)
        {
            var parts = new List<string>();
            var part = new StringBuilder();
            bool quoted = false;
            foreach (char c in command)
            {
                if (c == '"')
                    quoted = !quoted;
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (part.Length > 0)
                        parts.Add(part.ToString());
                    part.Clear();
                }
                else
                    part.Append(c);
            }
            if (part.Length > 0)
                parts.Add(part.ToString());
            return parts;
        }

        private static void RunCommand(List<string> command, Action<string> output)
        {
            var arguments = command.Select(ParseArgument).ToList();
            var document = new XElement("skyline_document");
            string document_path = null;
            bool overwrite = arguments.Any(x => x.Key == "overwrite");
            foreach (var argument in arguments)
            {
                switch (argument.Key)
                {
                    case "new":
                        if (File.Exists(argument.Value) && !overwrite)
                            throw new IOException(string.Format("{0} exists; use --overwrite to replace it", argument.Value));
                        document = new XElement("skyline_document");
                        document_path = argument.Value;
                        break;
                    case "in":
                        document = XElement.Load(argument.Value);
                        document_path = argument.Value;
                        break;
                    case "out":
                        document_path = argument.Value;
                        break;
                    case "overwrite":
                        break;
                    case "save":
                        if (document_path == null)
                            throw new InvalidOperationException("No document to save: give --new or --in first");
                        document.Save(document_path);
                        output("Document saved to " + document_path);
                        break;
                    default:
                        if (InputArguments.Contains(argument.Key))
                        {
                            if (!File.Exists(argument.Value))
                                throw new FileNotFoundException(string.Format("{0} does not exist", argument.Value));
                            document.Add(new XElement("input", new XAttribute("kind", argument.Key), new XAttribute("path", argument.Value)));
                        }
                        else
                            document.Add(new XElement("setting", new XAttribute("name", argument.Key), new XAttribute("value", argument.Value ?? "")));
                        break;
                }
            }
        }
    }
}
