/*
 * Collects a ChangeInfo for each property change reported on product-definition objects, in
 * arrival order. RecordedObjects hands out the underlying list itself, so callers see later
 * additions, and Clear empties it.
 */
using System;
using System.Collections.Generic;
using Cyravex.ComponentModel;
using Cyravex.Transaction;
using Cyravex.Graph;
using Cyravex.XGraph;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;

namespace Cyravex.Business.ProductDefinition.Model
{
    public class GraphRecordingStrategy : IRecordingStrategy<object>
    {
        private readonly IList<object> _recordedObjects = new List<object>();

        public IEnumerable<object> RecordedObjects
        {
            get { return _recordedObjects; }
        }

        public void AddObject(object obj, object args)
        {
            // Only InputElement, IdentifiableAssociation or IProductDefinitionGraph senders are
            // accepted; any other sender throws before args is read.
            if (!(obj is InputElement || obj is IdentifiableAssociation || obj is IProductDefinitionGraph)) { throw new ArgumentOutOfRangeException("obj"); }

            var objectChangedEventArgs = args as ObjectChangedEventArgs;

            if (objectChangedEventArgs.ChangedObject is IXGraph)
                return; // don't record graph

            // Only the value before the change is kept, and NewValue is null in every recorded
            // entry.
            var changeInfo = new ChangeInfo(objectChangedEventArgs.ChangedObject, objectChangedEventArgs.PropertyChangedEventArgs.PropertyName, objectChangedEventArgs.OldValue, null);
            _recordedObjects.Add(changeInfo);
        }

        public void Clear()
        {
            _recordedObjects.Clear();
        }
    }
}
