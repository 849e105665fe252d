/*
 * Wraps an ObservableCollection so that AddItem raises PropertyChanged for AllItems, as does
 * assigning a new collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    /// <summary>
    /// Simple collection that will fire if an update if made
    /// </summary>
    public class UIBoundCollection<T> : UIBinding
    {  
        private ObservableCollection<T> _items;
        public UIBoundCollection()
        {
            _items = new ObservableCollection<T>();
        }

        public ObservableCollection<T> AllItems
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                OnPropertyChanged("AllItems");
            }
        }

        public void Clear()
        {
            _items.Clear();
        }

        public void AddItem(T item)
        {
            _items.Add(item);
            // The same collection is reassigned only to raise PropertyChanged for AllItems.
            AllItems = _items;
        }
        public void AddRange(IEnumerable<T> items)
        {
            foreach( T item in items)
            {
                // Unlike AddItem, neither AddRange nor Clear raises the AllItems notification;
                // only the collection's own change events fire.
                AllItems.Add(item);
            }
        }
    }
}
