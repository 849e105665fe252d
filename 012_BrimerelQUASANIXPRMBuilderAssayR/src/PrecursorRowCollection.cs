/*
 * Holds the transition rows and the selected row index that the precursor grid binds to. Each
 * setter raises a property change through UIBinding, so replacing Rows or setting SelectedIndex
 * updates bound controls. The constructor starts with an empty collection, so Rows is never null.
 */
using System.Collections.ObjectModel;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement {
    public class PrecursorRowCollection : UIBinding {
        private int _selected_index = 0;
        private ObservableCollection<PrecursorRow> _rows;

        public int SelectedIndex {
            get => _selected_index;
            set {
                _selected_index = value;
                OnPropertyChanged(nameof(SelectedIndex));
            }
        }

        public ObservableCollection<PrecursorRow> Rows {
            get => _rows;
            set {
                _rows = value;
                OnPropertyChanged(nameof(Rows));
            }
        }

        public PrecursorRowCollection() {
            Rows = new ObservableCollection<PrecursorRow>();
        }
    }
}
