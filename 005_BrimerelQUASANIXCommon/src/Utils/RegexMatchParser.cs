using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// Finds one regex match and stores it under a single key, then hands the rest of the text to
    /// the child parser.
    /// </summary>
    public class RegexMatchParser : KeyValueParser
    {
        /// <summary>
        /// Creates a RegExMatchParser to find values using a regex
        /// </summary>
        /// <param name="timeRegex">regex pattern to look for in input parameter</param>
        /// <param name="key">dictionary key to use for returned value when found</param>
        public RegexMatchParser(string timeRegex, string key)
        {
            TargetRegex = new Regex(timeRegex, RegexOptions.Compiled);
            Key = key;
        }

        /// <summary>
        /// Dictionary key string for results dictionary
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Value pulled out using the regex
        /// </summary>
        public Regex TargetRegex { get; set; }

        /// <summary>
        /// If true, exceptions will be thrown if regex doesnt match when Parse is called
        /// </summary>
        public bool ThrowOnError { get; set; } = false;

        /// <summary>
        /// Takes input string and returns a dictionary of parsed entries
        /// </summary>
        /// <param name="input">input text</param>
        /// <returns>dictionary of parsed values</returns>
        public override IDictionary<string, object> Parse(string input)
        {
            IDictionary<string, object> results = new Dictionary<string, object>();
            var match = TargetRegex.Match(input);
            if (!match.Success)
            {
                if (ThrowOnError)
                {
                    throw new Exception($"No match found for {Key} - regex {TargetRegex}");
                }
                else
                {
                    return results;
                }
            }

            results[Key] = match.Value;

            if (RemoveFoundKeys)
            {
                // Only the first match is cut from the text passed to the child.
                input = input.Substring(0, match.Index) + input.Substring(match.Index + match.Length);
            }

            if (ChildParser != null)
            {
                var childResults = ChildParser.Parse(input);
                foreach(var childItem in childResults)
                {
                    // This parser's value wins over a child value for the same key.
                    if (!results.ContainsKey(childItem.Key))
                    {
                        results[childItem.Key] = childItem.Value;
                    }
                }
            }

            return results;
        }
    } 
}
