using System;
using System.ComponentModel;
using System.Windows;

namespace Brimerel.QUASANIX.PRMBuilder.Common
{
    public class PropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Setting properties in a non UI thread crashes the app
        /// Using Dispatcher.Current.Invoke directly blocks
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged( string propertyName )
        {
            // The event is raised later on the UI thread's dispatcher, so handlers run after the
            // setter has returned. This needs a running Application.
            Application.Current.Dispatcher.BeginInvoke( (Action)( () => {
                // The handler is read inside the callback, so subscribers present when it runs are
                // notified.
                var handler = PropertyChanged;
                if( handler != null ) {
                    handler( this, new PropertyChangedEventArgs( propertyName ) );
                }
            } ) );
        }
    }

}
