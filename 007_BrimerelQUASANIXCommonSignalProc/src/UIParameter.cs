/*
 * Holds one value of type T and raises PropertyChanged for Value on every assignment, even an
 * unchanged one.
 */
namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public class UIParameter<T> : UIBinding
    {
        private T _value;
        public T Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }
    }
}
