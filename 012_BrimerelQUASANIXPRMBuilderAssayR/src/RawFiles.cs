/*
 * Lets the user pick one or more .raw files and returns their paths; Files is a holder that this
 * dialog does not fill.
 */
using System.Collections.Generic;
using System.Linq;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public class RawFiles
    {
        public List<string> Files { get; set; } = new List<string>();

        public virtual List<string> OpenFileDialog()
        {
            Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "Brimerel Raw File (.raw)|*.raw*",
                Multiselect = true,
            };

            var result = fileDialog.ShowDialog();
            if (result.Value)
            {
                return fileDialog.FileNames.ToList();
            }
            else
            {
                // A cancelled dialog yields an empty list rather than null.
                return new List<string>();
            }
        }
    }
}
