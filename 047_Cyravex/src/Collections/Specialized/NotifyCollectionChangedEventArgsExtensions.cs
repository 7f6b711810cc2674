/*
 * Reduces a collection-changed event to a pair holding its action and one affected item.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Cyravex.Collections.Specialized
{
	public static class NotifyCollectionChangedEventArgsExtensions
	{
		public static KeyValuePair<NotifyCollectionChangedAction, object> GetEventData(
			this NotifyCollectionChangedEventArgs args)
		{
			switch (args.Action)
			{
				case NotifyCollectionChangedAction.Add:
				case NotifyCollectionChangedAction.Replace:
					// Only the first new item is kept, so a multi-item Add or Replace yields a
					// single item.
					return new KeyValuePair<NotifyCollectionChangedAction, object>(args.Action,
						args.NewItems[0]);
				case NotifyCollectionChangedAction.Remove:
					return new KeyValuePair<NotifyCollectionChangedAction, object>(args.Action,
						args.OldItems[0]);
				case NotifyCollectionChangedAction.Reset:
					return new KeyValuePair<NotifyCollectionChangedAction, object>(args.Action, null);
				default:
					// Move, the only remaining action, gives a default pair whose key is Add, the
					// enum's zero value, and whose value is null.
					return new KeyValuePair<NotifyCollectionChangedAction, object>();
			}
		}
	}
}
