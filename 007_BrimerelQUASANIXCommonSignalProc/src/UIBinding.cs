/*
 * Base for view-model classes; OnPropertyChanged raises PropertyChanged with the given name when a
 * handler is attached.
 */
using System.ComponentModel;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public class UIBinding : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate keeps the null check and the call on the same value.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
