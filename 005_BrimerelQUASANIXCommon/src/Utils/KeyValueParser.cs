using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// Base for parsers that can be chained through ChildParser, each adding its own key/value
    /// pairs.
    /// </summary>
    public abstract class KeyValueParser
    {
        /// <summary>
        /// Parses the input and returns a dictionary of key: value pairs
        /// </summary>
        /// <param name="text">region to parse</param>
        /// <returns>dictionary of key: value pairs</returns>
        public abstract IDictionary<string, object> Parse(string text);

        /// <summary>
        /// If set, the child parser is invoked towards the end of the Parse method, and any results 
        /// not overwritten by this parser are added to the returned dictionary
        /// </summary>
        public KeyValueParser ChildParser { get; set; } = null;

        /// <summary>
        /// If true, found values will be removed from the input string as they are found to reduce chances
        /// for collisions in a chain of parsers.
        /// </summary>
        public bool RemoveFoundKeys { get; set; } = false;
    }
}
