#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;

#endregion

namespace Brimerel.QUASANIX.Common.Utils
{
	/// <summary>
	/// The reader owns the StreamReader it is given and disposes it in Dispose.
	/// </summary>
	public class CSVReader : IDisposable
	{
		private StreamReader _streamReader;

		private readonly bool _ignoreCommentLines;

		public bool UsesHeaders { get; }

		public string Delimeter { get; }

		public IList<string> Headers { get; private set; }

		/// <summary>
		/// Read a csv file with the option of headers
		/// </summary>
		/// <param name="path">path of csv file to read</param>
		/// <param name="hasHeaders">Does csv use headers?</param>
		/// <param name="delimeter">defualt is ',' supports more than one character delimeters to use</param>
		/// <param name="ignoreCommentLines">Default is true a comment line is a blank line(\n) or a comment line starts with '#'</param>
		public CSVReader(string path, bool hasHeaders, string delimeter = ",", bool ignoreCommentLines = true)
			: this(new StreamReader(path), hasHeaders, delimeter, ignoreCommentLines)
		{
		}

		/// <summary>
		/// Read a csv file with the option of headers
		/// </summary>
		/// <param name="sr">StreamReader of csv to read</param>
		/// <param name="hasHeaders">Does csv use headers?</param>
		/// <param name="delimeter">defualt is ',' supports more than one character delimeters to use</param>
		/// <param name="ignoreCommentLines">Default is true a comment line is a blank line(\n) or a comment line starts with '#'</param>
		public CSVReader(StreamReader sr, bool hasHeaders, string delimeter = ",", bool ignoreCommentLines = true)
		{
			_streamReader = sr;
			UsesHeaders = hasHeaders;
			// The whole string is the delimiter, so ";," splits on the pair only.
			Delimeter = delimeter;
			_ignoreCommentLines = ignoreCommentLines;

			if (UsesHeaders)
			{
				// The header line is read during construction, so the first ReadRecord returns the
				// next line.
				Headers = ParseRow(ReadRow());
			}
		}

		/// <summary>
		/// Read next row in as record and return it as a list of strings
		/// </summary>
		/// <returns>the next row as a list of strings</returns>
		public IList<string> ReadRecord()
		{
			// Returns null at end of stream; blank lines are skipped.
			var record = ParseRow(ReadRow());
			return record;
		}

		/// <summary>
		/// Read next row and return values as a dictionary using headers as keys
		/// </summary>
		/// <returns>A dictionary mapping header to value</returns>
		public Dictionary<string, string> ReadRecordUsingHeaders()
		{
			if (!UsesHeaders)
			{
				throw new Exception("This CSV data does not contain headers");
			}

			var values = ParseRow(ReadRow());
			if (values == null)
			{
				return null;
			}

			var record = new Dictionary<string, string>();
			// Short rows get null for missing columns, and values past the header count are
			// dropped. Duplicate header names make Add throw ArgumentException.
			for (var i = 0; i < Headers.Count; i++)
			{
				if (i < values.Count)
				{
					record.Add(Headers[i], values[i]);
				}
				else
				{
					record.Add(Headers[i], null);
				}
			}

			return record;
		}

		/// <summary>
		/// Reads the next line that is not blank nor, when comment lines are ignored, a comment
		/// line starting with '#'; null at end of stream.
		/// </summary>
		private string ReadRow()
		{
			string row;
			do
			{
				row = _streamReader.ReadLine();
			}
			while (row != null && (row.Length == 0 || (_ignoreCommentLines && row.StartsWith("#"))));

			return row;
		}

		private IList<string> ParseRow(string row)
		{
			if (string.IsNullOrEmpty(row))
			{
				return null;
			}

			var record = row.Split(new[] { Delimeter }, StringSplitOptions.None);
			return record;
		}

		public void Dispose()
		{
			_streamReader.Dispose();
		}
	}
}
