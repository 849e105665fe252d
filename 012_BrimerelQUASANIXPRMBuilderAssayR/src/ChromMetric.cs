/*
 * Bindable view models for the refinement lists. ChromMetric holds one precursor's metric with its
 * order and rank, ChromMetricsCollection holds an observable list of these plus a selected index,
 * and PrecursorRow describes one fragment row. Most setters call OnPropertyChanged with the
 * property's name so bound views refresh. The Order properties and PrecursorRow.PrecursorName are
 * plain auto-properties that do not notify.
 */
using System.Collections.ObjectModel;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public class ChromMetric : UIBinding
    {
        /// <summary>
        /// Rank starts at 0 and is assigned later.
        /// </summary>
        public ChromMetric(int order, string name, double metric)
        {
            Order = order;
            PrecursorName = name;
            Metric = metric;
            Rank = 0;
        }

        /// <summary>
        /// Unlike the other properties, this setter does not call OnPropertyChanged.
        /// </summary>
        public int Order { get; set; }

        public int Rank
        {
            get => _rank;
            set
            {
                _rank = value;
                // This string must match the property name, so renaming the property means
                // changing the string as well.
                OnPropertyChanged("Rank");
            }
        }

        public double Metric
        {
            get => _metric;
            set
            {
                _metric = value;
                OnPropertyChanged("Metric");
            }
        }

        public string PrecursorName
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged("PrecursorName");
            }
        }

        private int _rank;
        private double _metric;
        private string _name;
    }

    public class ChromMetricsCollection : UIBinding
    {
        public int SelectedIndex
        {
            get => _selected_index;
            set
            {
                _selected_index = value;
                OnPropertyChanged("SelectedIndex");
            }
        }

        /// <summary>
        /// Notifies only when the whole collection is replaced; adding and removing items is
        /// reported by ObservableCollection itself.
        /// </summary>
        public ObservableCollection<ChromMetric> Metrics
        {
            get => _metrics;
            set
            {
                _metrics = value;
                OnPropertyChanged("Metrics");
            }
        }

        /// <summary>
        /// Starts with an empty collection, so bindings never see null.
        /// </summary>
        public ChromMetricsCollection()
        {
            Metrics = new ObservableCollection<ChromMetric>();
        }

        private int _selected_index;
        private ObservableCollection<ChromMetric> _metrics;
    }

    public class PrecursorRow : UIBinding
    {
        // Constructor
        public PrecursorRow(string precursor_name, string fragment_name, int order, int rank, double mz, int z, double metric, bool is_good)
        {
            PrecursorName = precursor_name;
            FragmentName = fragment_name;
            Order = order;
            Rank = rank;
            MZ = mz;
            Z = z;
            Metric = metric;
            IsGood = is_good;
        }

        /// <summary>
        /// Plain auto-property with no change notification.
        /// </summary>
        public string PrecursorName { get; set; }

        public string FragmentName
        {
            get => _fragment_name;
            set
            {
                _fragment_name = value;
                OnPropertyChanged("FragmentName");
            }
        }

        public int Order { get; set; }

        public int Rank
        {
            get => _rank;
            set
            {
                _rank = value;
                OnPropertyChanged("Rank");
            }
        }

        public double MZ
        {
            get => _mz;
            set
            {
                _mz = value;
                OnPropertyChanged("MZ");
            }
        }

        public int Z
        {
            get => _z;
            set
            {
                _z = value;
                OnPropertyChanged("Z");
            }
        }

        public double Metric
        {
            get => _metric;
            set
            {
                _metric = value;
                OnPropertyChanged("Metric");
            }
        }

        public bool IsGood
        {
            get => _is_good;
            set
            {
                _is_good = value;
                OnPropertyChanged("IsGood");
            }
        }

        private string _fragment_name;
        private int _rank;
        private double _mz;
        private int _z;
        private double _metric;
        private bool _is_good;
    }
}
