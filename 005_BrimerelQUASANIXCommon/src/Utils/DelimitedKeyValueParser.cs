using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// Splits the input text into key value pairs using a predefined pattern of delimiter and running the 
    /// key and the value through a set of additional regex if necessary. 
    /// </summary>
    /// <remarks>
    /// Chainining of parsers is enabled through the ChildParser member to allow for successive parsers 
    /// of different types each looking for a different type or family of key value pairs
    /// </remarks>
    public class DelimitedKeyValueParser : KeyValueParser
    {
        /// <summary>
        /// Creates a <see cref="DelimitedKeyValueParser"/> the specific delimiting patterns
        /// </summary>
        /// <param name="keyValueDelimiterRegex">regex pattern of key/value delimiter </param>
        /// <param name="entryDelimiterRegex">regex pattern of entry delimiter</param>
        /// <param name="keyRegex">regex pattern of search for each key</param>
        /// <param name="valueRegex">regex pattern of searchfor each value</param>
        public DelimitedKeyValueParser(string keyValueDelimiterRegex, string entryDelimiterRegex, string keyRegex = null, string valueRegex = null)
        {
            KeyValueDelimiterRegex = new Regex(keyValueDelimiterRegex, RegexOptions.Compiled);
            EntryDelimiterRegex = new Regex(entryDelimiterRegex, RegexOptions.Compiled);
            if (keyRegex != null)
            {
                KeyRegex = new Regex(keyRegex, RegexOptions.Compiled);
            }

            if (valueRegex != null)
            {
                ValueRegex = new Regex(valueRegex, RegexOptions.Compiled);
            }
        }

        /// <summary>
        /// Regex to split entries
        /// </summary>
        public Regex EntryDelimiterRegex { get; set; } = null;

        /// <summary>
        /// Regex to split key and value
        /// </summary>
        public Regex KeyValueDelimiterRegex { get; set; }

        /// <summary>
        /// Regex to parse each key, if null, entire key is used
        /// </summary>
        public Regex KeyRegex { get; set; } = null;

        /// <summary>
        /// Regex to parse each value, if null, entire value is used
        /// </summary>
        public Regex ValueRegex { get; set; } = null;

        /// <summary>
        /// If true, exceptions are thrown when string cannot be parsed
        /// </summary>
        public bool ThrowOnError { get; set; } = false;

        /// <summary>
        /// Applies the parse to the supplied text 
        /// </summary>
        /// <param name="text">text to parse</param>
        /// <returns>dictionary of key: value pairs</returns>
        public override IDictionary<string, object> Parse(string text)
        {
            IDictionary<string, object> parsedValues = new Dictionary<string, object>();

            // Empty pieces, for example those produced by leading or trailing delimiters, are
            // dropped before the key/value split.
            IEnumerable<string> entries = EntryDelimiterRegex.Split(text).Where(t => !string.IsNullOrEmpty(t));

            foreach (var entry in entries)
            {
                var separated = KeyValueDelimiterRegex.Split(entry);
                // An entry that does not split into exactly two parts, for example "a=b=c" split
                // on "=", is skipped unless ThrowOnError is set.
                if (separated.Length != 2)
                {
                    if (ThrowOnError)
                    {
                        throw new Exception($"Unexpected number of tokens after splitting {entry} on Regex {KeyValueDelimiterRegex}");
                    } 
                    else
                    {
                        continue;
                    }
                }

                if (RemoveFoundKeys)
                {
                    // Every occurrence of the entry text is removed, including ones found
                    // elsewhere in the input, so the child parser no longer sees them.
                    text = text.Replace(entry, "");
                }

                string foundKey;
                if (KeyRegex != null)
                {
                    var keyMatch = KeyRegex.Match(separated[0]);          
                    if (!keyMatch.Success && ThrowOnError)
                    {
                        throw new Exception($"No match found for key {separated[0]} using Regex {KeyRegex}");
                    }
                    // A failed match with ThrowOnError off gives an empty string, so entries whose
                    // keys fail to match all share the key "".
                    foundKey = keyMatch.Value;
                } 
                else
                {
                    foundKey = separated[0];
                }

                string foundValue;
                if (ValueRegex != null)
                {
                    var valueMatch = ValueRegex.Match(separated[1]);
                    if (!valueMatch.Success && ThrowOnError)
                    {
                        throw new Exception($"No match found for value {separated[1]} using Regex {ValueRegex}");
                    }
                    foundValue = valueMatch.Value;
                }
                else 
                {
                    foundValue = separated[1];
                }

                // A later entry with the same key overwrites an earlier one.
                parsedValues[foundKey] = foundValue; // dont want to call TryGetValue and have to track added vs. updated         
            }

            if (ChildParser != null)
            {
                // The child runs once, on the reduced text; this parser's values win for the same
                // keys.
                var childParsedValues = ChildParser.Parse(text);
                foreach(var childPair in childParsedValues)
                {
                    if (!parsedValues.ContainsKey(childPair.Key))
                    {
                        parsedValues[childPair.Key] = childPair.Value;
                    }
                }
            }

            return parsedValues;
        }
    }
}
