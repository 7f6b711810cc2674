/*
 * Turns change notifications from a tracking manager into add, remove and property-change
 * callbacks for subclasses, filtered by the plugin's relevance checks. The constructor attaches
 * the instance as an observer and Dispose detaches it, so callbacks arrive only between those two
 * calls. Each update is a list of batches: the first item is the changed GraphElement and the
 * second describes the change. ObserverSubjectUpdated picks one handler per batch from that second
 * item.
 */
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Graph;
using Cyravex.Transaction;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Cyravex.Talnedor.Product.NetworkConfigurator2.Core
{
    public abstract class NetworkChangeTracker : IDisposable, IObserver
    {
        private readonly INetworkConfiguratorPlugin _plugin;
        private readonly IChangeTrackingService _tracking;

        /// <summary>
        /// Overrides receive only changes the plugin judged relevant, and a collection change can
        /// raise OnPropertyChange once per distinct key.
        /// </summary>
        protected abstract void OnAdded(GraphElement businessObject);
        protected abstract void OnPropertyChange(GraphElement businessObject, string propertyName);
        protected abstract void OnRemoved(GraphElement businessObject);

        protected NetworkChangeTracker(IChangeTrackingService tracking, INetworkConfiguratorPlugin plugin)
        {
            _tracking = tracking;
            _plugin = plugin;
            // Attaching here means the overrides may be called before a subclass constructor body
            // has finished.
            _tracking.Manager.Attach(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose() reaches this with true, the only path that detaches from the manager.
                _tracking.Manager.Detach(this);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void HandleCollectionChangedAction(GraphElement businessObject, NotifyCollectionChangedAction action)
        {
            // Only Add and Remove are dispatched; Replace, Move, Reset and any other action are
            // ignored.
            switch (action)
            {
                case NotifyCollectionChangedAction.Add:
                    if (_plugin.IsRelevantAdd(businessObject))
                        OnAdded(businessObject);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    if (_plugin.IsRelevantRemove(businessObject))
                        OnRemoved(businessObject);
                    break;
            }
        }

        private void HandleCollectionChangeEventArgs(GraphElement businessObject, NotifyCollectionChangedEventArgs args)
        {
            // Collection items are read as key/value pairs whose keys are property names, and
            // OfType skips items of any other type.
            var allItems = new List<KeyValuePair<string, object>>();
            if (args.NewItems != null)
            {
                var addedItems = args.NewItems.OfType<KeyValuePair<string, object>>();
                allItems.AddRange(addedItems);
            }
            if (args.OldItems != null)
            {
                var removedItems = args.OldItems.OfType<KeyValuePair<string, object>>();
                allItems.AddRange(removedItems);
            }
            // Distinct merges keys present in both new and old items: NewItems [("Name", a)] and
            // OldItems [("Name", b)] give a single "Name", so OnPropertyChange runs once; null or
            // empty keys are dropped.
            var changedPropertyNames = allItems.Where(it => !string.IsNullOrEmpty(it.Key)).Select(it => it.Key).Distinct();
            foreach (var changedPropertyName in changedPropertyNames)
            {
                if (_plugin.IsRelevantChange(businessObject, changedPropertyName))
                {
                    OnPropertyChange(businessObject, changedPropertyName);
                }
            }
        }

        /// <summary>
        /// The caller checks relevance before calling this, unlike the collection path, which
        /// checks each key itself.
        /// </summary>
        private void HandlePropertyCangedEventArgs(GraphElement businessObject, string propertyName)
        {
            OnPropertyChange(businessObject, propertyName);
        }

        void IObserver.ObserverSubjectUpdated(object sender, object arg)
        {
            // Any other sender type is ignored silently.
            if (!(sender is List<IEnumerable<object>> allChangeInformation))
                return;

            foreach (var changes in allChangeInformation)
            {
                var list = changes.ToList();
                // 1. Parameter: The GraphElement
                if (list.Count < 2) continue;
                
                if (!(list[0] is GraphElement businessObject)) continue;

                // 2. Parameter: Either an `ObjectChangedEventArgs` or an `NotifyCollectionChangedAction`
                var inCon = list[1] as ObjectChangedEventArgs;
                var collInCon = list[1] as NotifyCollectionChangedEventArgs;
                var hasCollectionAction = list[1] is NotifyCollectionChangedAction;
                if (inCon == null && collInCon == null && !hasCollectionAction)
                    continue;

                // Collection args carried inside ObjectChangedEventArgs are used only when the
                // second item was not itself a collection event.
                if (collInCon == null && inCon != null)
                {
                    collInCon = inCon.NotifyCollectionChangedEventArgs;
                }

                var propertyName = inCon?.PropertyChangedEventArgs?.PropertyName;
                // A property name the plugin deems irrelevant does not stop here: control falls to
                // the collection branch, so a carried collection change can still be reported.
                if (propertyName != null && _plugin.IsRelevantChange(businessObject, propertyName))
                {
                    HandlePropertyCangedEventArgs(businessObject, propertyName);
                }
                else if (collInCon != null)
                {
                    HandleCollectionChangeEventArgs(businessObject, collInCon);
                }
                else if (hasCollectionAction)
                {
                    // Reached only when the second item is a bare action value with no property
                    // name or collection args.
                    HandleCollectionChangedAction(businessObject, (NotifyCollectionChangedAction)list[1]);
                }
            }
        }
    }
}
