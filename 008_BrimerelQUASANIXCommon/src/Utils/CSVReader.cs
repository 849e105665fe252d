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

		public bool UsesHeaders { get; }

		public char[] Delimeter { get; }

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
			// Each character is a separate delimiter, so ";," splits on either one, not on the
			// pair.
			Delimeter = delimeter.ToCharArray();

			if (UsesHeaders)
			{
				// The header line is read during construction, so the first ReadRecord returns the
				// second line. An empty first line leaves Headers null.
				Headers = ParseRow(_streamReader.ReadLine());
			}
		}

		/// <summary>
		/// Read next row in as record and return it as a list of strings
		/// </summary>
		/// <returns>the next row as a list of strings</returns>
		public IList<string> ReadRecord()
		{
			// Returns null at end of stream and also on an empty line, so a blank line reads the
			// same as the end.
			var record = ParseRow(_streamReader.ReadLine());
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

			var values = ParseRow(_streamReader.ReadLine());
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

		private IList<string> ParseRow(string row)
		{
			if (string.IsNullOrEmpty(row))
			{
				return null;
			}

			var record = row.Split(Delimeter);
			return record;
		}

		public void Dispose()
		{
			_streamReader.Dispose();
		}
	}
}
