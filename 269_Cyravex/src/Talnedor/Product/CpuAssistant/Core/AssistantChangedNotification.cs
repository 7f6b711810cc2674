/*
 * Wraps an identifiable object with a simplified change kind. Collection change actions and object
 * property-change actions are translated into the ChangedActions scale. The object is fixed at
 * construction and must not be null. ChangedAction keeps its default until one of the
 * SetChangedObject overloads is called.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using Cyravex.ComponentModel;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core
{
    [DebuggerDisplay(@"Type={ChangedObject.GetType()}, Action={ChangedAction}")]
    public class AssistantChangedNotification<T>
    where T : IIdentifiable<string>
    {
        public AssistantChangedNotification(T changedObject)
        {
            ArgumentNullException.ThrowIfNull(changedObject);
            ChangedObject= changedObject;
        }

        public ChangedActions ChangedAction { private set; get; }
        public T ChangedObject { get; }

        public void SetChangedObject(NotifyCollectionChangedAction action)
        {
            switch (action)
            {
                case NotifyCollectionChangedAction.Add:
                    ChangedAction = ChangedActions.Add;
                    break;
                case NotifyCollectionChangedAction.Remove:
                    ChangedAction = ChangedActions.Remove;
                    break;
                case NotifyCollectionChangedAction.Replace:
                // Replace, Move and Reset all collapse into Modify, so a consumer cannot tell them
                // apart; any other value, such as an out-of-range cast integer, throws.
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                    ChangedAction = ChangedActions.Modify;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(action), action, null);
            }
        }

        public void SetChangedObject(ObjectChangedAction action)
        {
            // Only PropertyChanged is accepted, and it always maps to Modify.
            if (action != ObjectChangedAction.PropertyChanged)
            {
                throw new ArgumentOutOfRangeException(nameof(action), action, null);
            }

            ChangedAction = ChangedActions.Modify;
        }
    }
}
