namespace Cyravex.ComponentModel
{
    /// <summary>
    /// Defines the kind of modification on the <see cref="INotifyPropertyChanged" />'s instance.
    /// </summary>
    public enum ObjectChangedAction
    {
        /// <summary>
        /// Distinguishes collection, object and property changes within an object change
        /// notification.
        /// </summary>
        CollectionChanged,
        ObjectChanged,
        PropertyChanged,
        CollectionItemChanged
    }
}
