/*
 * Holds a list of serialization subscribers, created on first use, that callers add to and remove
 * from. Subscribe refuses nulls and duplicates, and Unsubscribe ignores subscribers that are not
 * in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Runtime.Serialization
{
	public class SubscriberSerializer<TKey, TOut> : ISubscriberSerializer<TKey, TOut>
	{
		#region ISubscriberSerializer<TKey,TOut> Members

		public IEnumerable<ISerializationSubscriber<TKey, TOut>> Subscribers
		{
			// Returns the internal list itself, so it reflects later Subscribe and Unsubscribe
			// calls.
			get { return InternalSubscribers; }
		}


		public void Subscribe(ISerializationSubscriber<TKey, TOut> subscriber)
		{
			if (subscriber == null)
			{
				throw new ArgumentNullException("subscriber");
			}

			// Duplicates are found by reference. A second Subscribe of the same instance throws
			// ArgumentException.
			if (!InternalSubscribers.Any(s => s == subscriber))
			{
				InternalSubscribers.Add(subscriber);
			}
			else
			{
				throw new ArgumentException(@"subscriber exists");
			}
		}


		public void Unsubscribe(ISerializationSubscriber<TKey, TOut> subscriber)
		{
			if (subscriber == null)
			{
				throw new ArgumentNullException("subscriber");
			}

			if (InternalSubscribers.Any(s => s == subscriber))
			{
				InternalSubscribers.Remove(subscriber);
			}
		}

		#endregion

		private IList<ISerializationSubscriber<TKey, TOut>>	_subscribers;

		private IList<ISerializationSubscriber<TKey, TOut>>	InternalSubscribers
		{
			get { return _subscribers ?? (_subscribers = new List<ISerializationSubscriber<TKey, TOut>>()); }
		}
	}
}
