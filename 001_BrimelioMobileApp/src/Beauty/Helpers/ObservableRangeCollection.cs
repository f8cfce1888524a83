using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Brimelio.MobileApp.Beauty.Helpers
{
    /// <summary>
    /// ObservableCollection that can add many items with a single change notice.
    /// </summary>
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        public ObservableRangeCollection()
            : base()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// Adds every item, then raises one CollectionChanged that carries the new items and their
        /// start index.
        /// </summary>
        public void AddRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Add)
        {
            CheckReentrancy();

            int startIndex = Count;
            // A List, because a list view pages through the new items only when they come as an
            // IList.
            var newItems = collection.ToList();

            if (newItems.Count == 0)
            {
                return;
            }

            foreach (var item in newItems)
            {
                Items.Add(item);
            }

            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(notificationMode, newItems, startIndex));
        }
    }
}
