/*
 * Shows a multi-select open-file dialog from Microsoft.Win32 and returns the chosen paths.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public class RawFileDialog
    {
        private string FileFilter { get; } = "Brimerel Raw File (.raw)|*.raw*";

        public List<string> Files { get; set; } = new List<string>();

        public RawFileDialog(string filter)
        {
            // Replaces the default raw-file filter; the parameterless constructor keeps the
            // default.
            FileFilter = filter;
        }
        
        public RawFileDialog()
        {
        }

        public virtual List<string> OpenFileDialog()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = FileFilter; // Filter files by extension
            openFileDialog.Multiselect = true;

            // Show open file dialog box
            bool result = openFileDialog.ShowDialog().Value;

            // Process open file dialog box results
            if (result == true)
            {
                // Returns all selected paths; a cancelled or closed dialog yields an empty list
                // instead of null.
                return openFileDialog.FileNames.ToList();
            }

            return new List<string>();
        }
    }

}
