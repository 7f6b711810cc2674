/*
 * Collects subscribers with a priority and a call mode, then notifies them in rounds and gathers
 * their replies. CallSubscribers queues a round on ContextDispatcher, where each subscriber, in
 * ascending priority, gets OnCallbackSubscriber as its reply channel. Each reply is forwarded to
 * Callback and stored as that subscriber's latest answer. Once every current subscriber has
 * answered, the stored replies are cleared, Single-mode subscribers are removed and
 * AllSubscribersReplied is raised. The two lists are shared by all methods and are not locked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;

namespace Cyravex.Windows.Threading
{
    using Cyravex.DesignPatterns;

    public class AsynchronousPublisher<T> : AsynchronousPublisher
    {
        #region Nested Types

        /// <summary>
        /// Links a subscriber with its ordering priority and call mode; Single entries are dropped
        /// after a complete round of replies.
        /// </summary>
        private sealed class SubscriptionEntry
        {
            #region Fields

            public CallMode Mode;

            public int Priority;

            public IAsynchronousSubscriber<T> Subscriber;

            #endregion
        }

        private delegate void AsyncMethodCaller();

        #endregion

        /// <summary>
        /// Registrations in subscription order; Subscribe keeps at most one entry per subscriber.
        /// </summary>
        private readonly IList<SubscriptionEntry> _subscriberEntries = new List<SubscriptionEntry>();

        /// <summary>
        /// Latest reply per subscriber in the current round. OnCallbackSubscriber replaces an
        /// earlier tuple, so there is one per subscriber. CancelationPredicate also receives this
        /// list.
        /// </summary>
        private readonly IList<Tuple<IAsynchronousSubscriber<T>, T>> _subscribersCalledPublisher = new List<Tuple<IAsynchronousSubscriber<T>, T>>();

        #region Constructors and Destructors

        public AsynchronousPublisher()
        {
        }

        public AsynchronousPublisher(Dispatcher contextDispatcher)
        {
            ContextDispatcher = contextDispatcher;
        }

        #endregion

        #region Public Properties

        public Dispatcher ContextDispatcher { get; set; }

        public IEnumerable<IAsynchronousSubscriber<T>> Subscribers => _subscriberEntries.Select(e => e.Subscriber);

        #endregion

        #region Public Events

        public event Action AllSubscribersReplied;

        public event Action<object, T> Callback;

        /// <summary>
        /// Checked before each subscriber is notified: true notifies it, false skips it for this
        /// round. With no handler, every subscriber is notified.
        /// </summary>
        public event Func<IAsynchronousSubscriber<T>, IEnumerable<Tuple<IAsynchronousSubscriber<T>, T>>, bool> CancelationPredicate;

        #endregion

        #region Public Methods and Operators
        public void CallSubscribers()
        {
            // Without a dispatcher the call does nothing. With one, the round runs later on the
            // dispatcher's thread rather than the caller's.
            if (ContextDispatcher != null)
            {
                AsyncMethodCaller caller = CallSubscribersAsync;
                ContextDispatcher.BeginInvoke(caller);
            }
        }

        void CallSubscribersAsync()
        {
            // Without a Callback handler no subscriber is notified in this round.
            if (Callback == null)
            {
                return;
            }

            // OrderBy is stable, so equal priorities keep subscription order; for A=5, B=0, C=0
            // the order is B, C, A.
            foreach (SubscriptionEntry entry in _subscriberEntries.OrderBy(e => e.Priority))
            {
                if (CancelationPredicate == null
                    || CancelationPredicate(
                        entry.Subscriber,
                        _subscribersCalledPublisher))
                {
                    entry.Subscriber.OnPublisherNotification(OnCallbackSubscriber);
                }
            }
        }

        public void Clear()
        {
            _subscriberEntries.Clear();
            _subscribersCalledPublisher.Clear();
        }

        void OnCallbackSubscriber(object sender, T returnValue)
        {
            var subscriber = sender as IAsynchronousSubscriber<T>;

            if (subscriber == null)
            {
                return;
            }

            // A reply is recorded only while Callback has a handler.
            if (Callback != null)
            {
                Callback(sender, returnValue);

                // Replacing an earlier reply keeps one tuple per subscriber, which the count
                // comparison below relies on.
                Tuple<IAsynchronousSubscriber<T>, T> entry
                    = _subscribersCalledPublisher.FirstOrDefault(s => s.Item1 == subscriber);

                if (entry != null)
                {
                    _subscribersCalledPublisher.Remove(entry);
                }

                _subscribersCalledPublisher.Add(new Tuple<IAsynchronousSubscriber<T>, T>(subscriber, returnValue));
            }

            // A round is complete only when the replying subscriber is still subscribed and every
            // entry has a stored reply. With A and B subscribed and only A answered, the counts
            // are 2 and 1, so nothing happens.
            if (_subscriberEntries.FirstOrDefault(e => e.Subscriber == subscriber) != null
                && _subscribersCalledPublisher.FirstOrDefault(s => s.Item1 == subscriber) != null
                && _subscriberEntries.Count == _subscribersCalledPublisher.Count
                && _subscriberEntries.All(sub => _subscribersCalledPublisher.Any(t => t.Item1 == sub.Subscriber)))
            {
                // Clearing here makes the next round start with no replies.
                _subscribersCalledPublisher.Clear();

                // ToList takes a snapshot, so entries can be removed from the list during the
                // loop.
                foreach (SubscriptionEntry entryToRemove in _subscriberEntries.Where(e => e.Mode == CallMode.Single).ToList())
                {
                    _subscriberEntries.Remove(entryToRemove);
                }


                // Raised after cleanup, so handlers see the reduced subscriber list.
                AllSubscribersReplied?.Invoke();
            }
        }

        public void Subscribe(IAsynchronousSubscriber<T> subscriber)
        {
            // Priority 0 and Multiple mode, so the subscriber stays across rounds.
            Subscribe(subscriber, 0, CallMode.Multiple);
        }

        public void Subscribe(IAsynchronousSubscriber<T> subscriber, int priority, CallMode mode = CallMode.Multiple)
        {
            // A repeated subscription is ignored and keeps its first priority and mode.
            if (_subscriberEntries.All(e => e.Subscriber != subscriber))
            {
                var entry = new SubscriptionEntry
                {
                    Mode = mode,
                    Priority = priority,
                    Subscriber = subscriber
                };
                _subscriberEntries.Add(entry);
            }
        }

        public void Unsubscribe(IAsynchronousSubscriber<T> subscriber)
        {
            SubscriptionEntry entry = _subscriberEntries.FirstOrDefault(e => e.Subscriber == subscriber);

            if (entry != null)
            {
                _subscriberEntries.Remove(entry);
            }

            // A pending reply from a removed subscriber is also dropped, so it does not count
            // toward a later completeness check.
            Tuple<IAsynchronousSubscriber<T>, T> returningEntry
                = _subscribersCalledPublisher.FirstOrDefault(t => t.Item1 == subscriber);

            if (returningEntry != null)
            {
                _subscribersCalledPublisher.Remove(returningEntry);
            }
        }

        #endregion
    }

    public abstract class AsynchronousPublisher
    {
        #region Enumerations
        public enum CallMode
        {
            /// <summary>
            /// Stays subscribed after a completed round.
            /// </summary>
            Multiple,

            /// <summary>
            /// Removed once a round has received replies from every subscriber.
            /// </summary>
            Single,

            // Members that 016 uses (another version of this enum); added after the existing ones.
            Background,
            Sequential
        }

        #endregion
    }
}
