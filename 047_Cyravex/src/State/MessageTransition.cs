/*
 * A transition fired by messages of type TMessage arriving through an IMessenger. The constructor
 * compiles a predicate, stores it as Trigger and subscribes OnMessageReceived to the messenger, so
 * each instance listens from construction on. OnMessageReceived then raises EventTriggered when a
 * handler is attached and the predicate accepts the message.
 */
using Cyravex.Graph;
using Cyravex.Messaging;
using System;
using System.Linq.Expressions;

namespace Cyravex.State
{
    public class MessageTransition<TMessage> : TransitionBase, IEventBasedTransition, ITransition<TMessage> where TMessage : IMessage
    {
        public event Action<ITransitionBase> EventTriggered;
        protected readonly IMessenger _messenger;

        public MessageTransition(IState source, IState target, IMessenger messenger) : this(source, target, messenger, null)
        {
        }

        public MessageTransition(IState source, IState target, IMessenger messenger, Expression<Predicate<TMessage>> predicate) : base(source, target)
        {
            if (null == messenger)
            {
                throw new ArgumentNullException("messenger");
            }

            _messenger = messenger;
            Type = "MessageTransition";

            // A null predicate becomes an always-true expression, and the subscription has no
            // filter. Otherwise the compiled delegate is also passed to Subscribe as a filter.
            if (null == predicate)
            {
                Expression = (message => true);
                Trigger = new NormalizedPredicate<TMessage>(Expression.Compile());
                messenger.Subscribe<TMessage>(OnMessageReceived);
            }
            else
            {
                Expression = predicate;
                Trigger = new NormalizedPredicate<TMessage>(predicate.Compile());
                messenger.Subscribe<TMessage>(OnMessageReceived, (Predicate<TMessage>)Trigger.Delegate);
            }
        }

        public override object Clone()
        {
            // The clone is created with the same predicate, so it reacts to the same messages.
            MessageTransition<TMessage> clone = new MessageTransition<TMessage>(Source, Target, _messenger, Expression);
            CopyPropertiesTo(clone);
            return clone;
        }

        public Expression<Predicate<TMessage>> Expression { get; protected set; }

        /// <summary>
        /// MessageKeyValuesTransition overrides this and calls it after copying values. Nothing
        /// happens when no handler is attached, and a null Trigger lets every message through.
        /// </summary>
        protected virtual void OnMessageReceived(TMessage message)
        {
            if (null != EventTriggered)
            {
                if (null == Trigger || (null != Trigger && Trigger.Execute(message)))
                {
                    EventTriggered(this);
                }
            }
        }

        public Expression<Predicate<TMessage>> Predicate { get; protected set; }
        public NormalizedPredicate Trigger { get; protected set; }
        public Type TriggerType { get; protected set; }
    }
}
