using System.Collections.Specialized;

namespace Cyravex.Collections.Specialized
{
    /// <summary>
    /// Provides some methods and eventhandlers to receive an object's changes made via NotifyPropertyChanged(string) to control receivers behavior.
    /// </summary>
    public interface INotifyCollectionChangedSwitchable : INotifyCollectionChanged
    {
        /// <summary> 
        /// Gets or sets weter the CollectionChanged event can be raised or not.
        /// </summary> 
        bool CollectionChangedEventEnabled { get; set; }
    }
}
