// Stand-in for Prism's Microsoft.Practices.Prism.PubSubEvents.EventBase and PubSubEvent<TPayload>, written from
// their callers: Publish hands the payload to every live subscriber whose filter accepts it, on the publisher's
// thread, the UI thread (the aggregator's synchronization context) or a background task. Without
// keepSubscriberReferenceAlive a subscriber is held weakly and dropped once collected.
using System.Reflection;

namespace Microsoft.Practices.Prism.PubSubEvents
{
    public abstract class EventBase
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public SynchronizationContext SynchronizationContext { get; set; }

        internal SubscriptionToken Add(Delegate action, Delegate filter, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            ArgumentNullException.ThrowIfNull(action);
            if (threadOption == ThreadOption.UIThread && SynchronizationContext == null)
            {
                throw new InvalidOperationException("To use the UIThread option for subscribing, the EventAggregator must be constructed on the UI thread.");
            }
            var token = new SubscriptionToken(Unsubscribe);
            lock (_subscriptions)
            {
                _subscriptions.Add(new Subscription(token, new DelegateReference(action, keepSubscriberReferenceAlive),
                    filter == null ? null : new DelegateReference(filter, keepSubscriberReferenceAlive), threadOption));
            }
            return token;
        }

        internal void PublishPayload(object payload)
        {
            List<Subscription> live;
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => !s.Action.IsAlive || (s.Filter != null && !s.Filter.IsAlive));
                live = _subscriptions.ToList();
            }
            foreach (var subscription in live)
            {
                var action = subscription.Action.Target;
                var filter = subscription.Filter?.Target;
                if (action == null || (subscription.Filter != null && filter == null))
                {
                    continue;
                }
                if (filter != null && !(bool)Invoke(filter, payload))
                {
                    continue;
                }
                switch (subscription.ThreadOption)
                {
                    case ThreadOption.UIThread:
                        SynchronizationContext.Post(_ => Invoke(action, payload), null);
                        break;
                    case ThreadOption.BackgroundThread:
                        Task.Run(() => Invoke(action, payload));
                        break;
                    default:
                        Invoke(action, payload);
                        break;
                }
            }
        }

        // Runs a subscriber with the subscriber's own exception, not the reflection wrapper.
        private static object Invoke(Delegate target, object payload)
        {
            try
            {
                return target.DynamicInvoke(payload);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.Token.Equals(token));
            }
        }

        public virtual bool Contains(SubscriptionToken token)
        {
            lock (_subscriptions)
            {
                return _subscriptions.Any(s => s.Token.Equals(token));
            }
        }

        internal SubscriptionToken Find(Delegate action)
        {
            lock (_subscriptions)
            {
                return _subscriptions.FirstOrDefault(s => Equals(s.Action.Target, action))?.Token;
            }
        }

        private sealed record Subscription(SubscriptionToken Token, DelegateReference Action, DelegateReference Filter, ThreadOption ThreadOption);

        // Holds a delegate strongly, or its target weakly (method and target kept apart) when the subscriber is not kept alive.
        private sealed class DelegateReference
        {
            private readonly Delegate _strong;
            private readonly WeakReference _weakTarget;
            private readonly MethodInfo _method;
            private readonly Type _delegateType;

            public DelegateReference(Delegate target, bool keepAlive)
            {
                if (keepAlive || target.Target == null)
                {
                    _strong = target;
                }
                else
                {
                    _weakTarget = new WeakReference(target.Target);
                    _method = target.Method;
                    _delegateType = target.GetType();
                }
            }

            public bool IsAlive => _strong != null || _weakTarget.IsAlive;

            public Delegate Target
            {
                get
                {
                    if (_strong != null)
                    {
                        return _strong;
                    }
                    var target = _weakTarget.Target;
                    return target == null ? null : Delegate.CreateDelegate(_delegateType, target, _method);
                }
            }
        }
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action) => Subscribe(action, ThreadOption.PublisherThread);

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption) => Subscribe(action, threadOption, false);

        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive) => Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive) => Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
            => Add(action, filter, threadOption, keepSubscriberReferenceAlive);

        public virtual void Publish(TPayload payload) => PublishPayload(payload);

        public virtual void Unsubscribe(Action<TPayload> subscriber)
        {
            var token = Find(subscriber);
            if (token != null)
            {
                Unsubscribe(token);
            }
        }

        public virtual bool Contains(Action<TPayload> subscriber) => Find(subscriber) != null;
    }
}
