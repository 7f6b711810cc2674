// Observable collection whose bound views can be told to read all items again (Update raises a Reset).
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Cyravex.Collections.ObjectModel
{
    /// <summary>
    /// Observable collection that can notify its listeners that the items themselves changed, so a
    /// bound view renders them again without the items being replaced.
    /// </summary>
    public class UpdatableObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Raises a Reset collection change and the Count and indexer property changes.
        /// </summary>
        public void Update()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
