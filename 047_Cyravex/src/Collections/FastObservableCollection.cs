using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Cyravex.Collections
{
	/// <summary>
	/// An observable collection that can add a range of items with a single reset notification.
	/// </summary>
	public class FastObservableCollection<T> : ObservableCollection<T>
	{
		private bool _raiseEvents = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="FastObservableCollection{T}"/> class.
		/// </summary>
		public FastObservableCollection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FastObservableCollection{T}"/> class.
		/// </summary>
		/// <param name="items">The items.</param>
		public FastObservableCollection(IEnumerable<T> items)
			: base(items)
		{
		}

		/// <summary>
		/// Adds the range.
		/// </summary>
		/// <param name="items">The items.</param>
		public void AddRange(IEnumerable<T> items)
		{
			// Materialize once so a lazy sequence is enumerated a single time and its count is
			// known.
			var l = items.ToList();
			if (l.Count == 0)
			{
				return;
			}
			// A single item keeps the normal Add notification with its index instead of a Reset.
			if (l.Count == 1)
			{
				Add(l[0]);
				return;
			}
			// Every Add inside this block is silent; disposing the suppressor raises one Reset for
			// the whole batch.
			using ((SuppressEvents()))
			{
				foreach (var item in l)
				{
					Add(item);
				}
			}
		}

		/// <summary>
		/// Called when [collection changed].
		/// </summary>
		/// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			// While suppressed, all change notifications are dropped, not queued, so listeners
			// only see the final Reset.
			if (_raiseEvents)
				base.OnCollectionChanged(e);
		}

		/// <summary>
		/// Suppresses the events.
		/// </summary>
		public IDisposable SuppressEvents()
		{
			return new EventSuppressor<T>(this);
		}

		/// <summary>
		/// Prevents observable events within a using context.
		/// </summary>
		/// <typeparam name="TItem">The type of the item.</typeparam>
		private class EventSuppressor<TItem> : IDisposable
		{
			private readonly FastObservableCollection<TItem> _collection;

			/// <summary>
			/// Initializes a new instance of the <see cref="EventSuppressor&lt;TItem&gt;"/> class.
			/// </summary>
			/// <param name="collection">The collection.</param>
			public EventSuppressor(FastObservableCollection<TItem> collection)
			{
				_collection = collection;
				// Nesting is not counted: the first suppressor disposed turns events back on even
				// if an outer one is still open.
				_collection._raiseEvents = false;
			}

			/// <summary>
			/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
			/// </summary>
			public void Dispose()
			{
				_collection._raiseEvents = true;
				// Reset is raised even when nothing changed inside the block, so listeners must
				// tolerate an empty reset.
				_collection.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			}
		}
	}
}
