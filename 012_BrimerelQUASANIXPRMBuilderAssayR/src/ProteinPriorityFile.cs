/*
 * Keeps a set of protein accessions read from a comma-delimited file whose path is held by the
 * UIFileName base through SetPath and FullPath. LoadFile fills the set, either when the user picks
 * a file in OpenFileDialog or lazily from GetPrioritizedProteins when a path is set but the set is
 * empty. Clear resets both the path and the set.
 */
using Brimerel.QUASANIX.Common.SignalProcessing;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.IO;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public class ProteinPriorityFile : UIFileName
    {
        public ProteinPriorityFile(string file_filter, Action settings_saver, Func<string> parameter_getter, Action<string> parameter_setter)
            : base(file_filter, settings_saver, parameter_getter, parameter_setter)
        {
            PrioritizedProteinAccessions = new HashSet<string>();
            SetPath(string.Empty);
        }

        private HashSet<string> PrioritizedProteinAccessions { get; set; }

        public void Clear()
        {
            SetPath(string.Empty);
            PrioritizedProteinAccessions.Clear();
        }

        /// <summary>
        /// A file that yields no accessions is read again on every call, because the set stays
        /// empty.
        /// </summary>
        public HashSet<string> GetPrioritizedProteins()
        {
            if (!string.IsNullOrEmpty(FullPath) && PrioritizedProteinAccessions.Count == 0)
            {
                LoadFile(FullPath);
            }
            return PrioritizedProteinAccessions;
        }

        /// <summary>
        /// A blank or missing path returns without touching the current set. Otherwise the set is
        /// cleared, and every non-empty field of every row, in any column, is added; repeats
        /// collapse in the set.
        /// </summary>
        public void LoadFile(string file_name)
        {
            if (string.IsNullOrEmpty(file_name)) return;
            if (!File.Exists(file_name)) return;

            using (var parser = new TextFieldParser(file_name))
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(",");
                PrioritizedProteinAccessions.Clear();
                while (!parser.EndOfData)
                {
                    var fields = parser.ReadFields();
                    foreach (string field in fields)
                    {
                        if (string.IsNullOrEmpty(field)) continue;
                        PrioritizedProteinAccessions.Add(field);
                    }
                }
            }
        }

        /// <summary>
        /// The chosen path is kept only if it yields at least one accession. A file with none, or a
        /// cancelled dialog, clears both path and set and returns false.
        /// </summary>
        public override bool OpenFileDialog()
        {
            var fileDialog = new Microsoft.Win32.OpenFileDialog()
            {
                Filter = _file_filter,
                Multiselect = false,
            };
            var result = fileDialog.ShowDialog();
            if (result.Value)
            {
                LoadFile(fileDialog.FileName);
                if (PrioritizedProteinAccessions.Count > 0)
                {
                    SetPath(fileDialog.FileName);
                    return true;
                }
                else
                {
                    Clear();
                    return false;
                }
            }
            Clear();
            return false;
        }
    }
}
