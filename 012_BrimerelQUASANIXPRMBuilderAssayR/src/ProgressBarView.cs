/*
 * Holds the value and indeterminate flag that a progress bar binds to; each setter raises a change
 * notification, even when the new value equals the old one.
 */
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement {
    public class ProgressBarView : UIBinding {
        private double _value;
        private bool _is_indeterminate;

        public double Value {
            get => _value;
            set {
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        public bool IsIndeterminate {
            get => _is_indeterminate;
            set {
                _is_indeterminate = value;
                OnPropertyChanged(nameof(IsIndeterminate));
            }
        }
    }
}
