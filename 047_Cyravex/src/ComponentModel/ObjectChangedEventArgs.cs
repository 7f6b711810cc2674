using System.Collections.Specialized;
using System.ComponentModel;

namespace Cyravex.ComponentModel
{
    /// <summary>
    /// Describes a change of an object: one of its properties (with the old value), one of its
    /// collections, or a change passed on from an object it aggregates.
    /// </summary>
    public class ObjectChangedEventArgs : EventArgs
    {
        public ObjectChangedEventArgs(object changedObject, PropertyChangedEventArgs propertyChangedEventArgs, object oldValue = null)
        {
            Action = ObjectChangedAction.PropertyChanged;
            ChangedObject = changedObject;
            PropertyChangedEventArgs = propertyChangedEventArgs;
            OldValue = oldValue;
        }

        public ObjectChangedEventArgs(object changedObject, object collection, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            Action = ObjectChangedAction.CollectionChanged;
            ChangedObject = changedObject;
            Collection = collection;
            NotifyCollectionChangedEventArgs = notifyCollectionChangedEventArgs;
        }

        /// <summary>
        /// Passes on the change of an aggregated object; the original change stays reachable.
        /// </summary>
        public ObjectChangedEventArgs(ObjectChangedEventArgs objectChangedEventArgs)
        {
            Action = ObjectChangedAction.ObjectChanged;
            InnerObjectChangedEventArgs = objectChangedEventArgs;
            ChangedObject = objectChangedEventArgs?.ChangedObject;
            PropertyChangedEventArgs = objectChangedEventArgs?.PropertyChangedEventArgs;
            OldValue = objectChangedEventArgs?.OldValue;
            Collection = objectChangedEventArgs?.Collection;
            NotifyCollectionChangedEventArgs = objectChangedEventArgs?.NotifyCollectionChangedEventArgs;
        }

        public ObjectChangedAction Action { get; set; }

        public object ChangedObject { get; }

        public object Collection { get; }

        public NotifyCollectionChangedEventArgs NotifyCollectionChangedEventArgs { get; }

        public ObjectChangedEventArgs InnerObjectChangedEventArgs { get; }

        public object OldValue { get; }

        public PropertyChangedEventArgs PropertyChangedEventArgs { get; }
    }
}
