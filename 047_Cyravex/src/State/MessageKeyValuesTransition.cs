/*
 * Message transitions that copy mapped message properties into the target state's key-value store
 * when a message arrives, before raising the transition's event. The generic class holds the
 * mappings and the clone logic. The string-keyed subclass does the reflection copy in
 * OnMessageReceived, then hands over to MessageTransition for the predicate check and
 * EventTriggered.
 */
using Cyravex.Graph;
using Cyravex.Messaging;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace Cyravex.State
{
    public class MessageKeyValuesTransition<TMessage, TKey> : MessageTransition<TMessage>, IKeyValuesTransition<TKey> where TMessage : IMessage
    {
        protected IDictionary<TKey, TKey> _mappings;

        /// <summary>
        /// Passes a null predicate, so the base subscribes to every message of type TMessage.
        /// </summary>
        public MessageKeyValuesTransition(IState source, IState target, IMessenger messenger, IDictionary<TKey, TKey> messageProperties) : this(source, target, messenger, null, messageProperties)
        {
        }

        /// <summary>
        /// Mappings are required here, unlike in KeyValuesTransition. The base constructor, which
        /// already subscribes to the messenger, runs before this check.
        /// </summary>
        public MessageKeyValuesTransition(IState source, IState target, IMessenger messenger, Expression<Predicate<TMessage>> predicate, IDictionary<TKey, TKey> mappings) : base(source, target, messenger, predicate)
        {
            if (null == mappings)
            {
                throw new ArgumentNullException("mappings");
            }

            _mappings = mappings;
        }

        public override object Clone()
        {
            // The clone shares the same messenger and the same mapping dictionary instance.
            MessageKeyValuesTransition<TMessage, TKey> clone = new MessageKeyValuesTransition<TMessage, TKey>(Source, Target, _messenger, _mappings);
            CopyPropertiesTo(clone);
            return clone;
        }

        public IEnumerable<KeyValuePair<TKey, TKey>> Mappings
        {
            get
            {
                return _mappings;
            }
        }

        /// <summary>
        /// The same IKeyValuesState view as in KeyValuesTransition: null if the target does not
        /// implement it.
        /// </summary>
        new public IKeyValuesState Target
        {
            get { return base.Target as IKeyValuesState; }
            set { base.Target = value; }
        }
    }

    public class MessageKeyValuesTransition<TMessage> : MessageKeyValuesTransition<TMessage, string> where TMessage : IMessage
    {
        public MessageKeyValuesTransition(IState source, IState target, IMessenger messenger, IDictionary<string, string> messageProperties) : base(source, target, messenger, messageProperties)
        {
        }

        public MessageKeyValuesTransition(IState source, IState target, IMessenger messenger, Expression<Predicate<TMessage>> predicate, IDictionary<string, string> mappings) : base(source, target, messenger, predicate, mappings)
        {
        }

        public override object Clone()
        {
            MessageKeyValuesTransition<TMessage> clone = new MessageKeyValuesTransition<TMessage>(Source, Target, _messenger, _mappings);
            CopyPropertiesTo(clone);
            return clone;
        }

        /// <summary>
        /// Each mapping key names a public property of TMessage, and each value names the target
        /// key; an empty value reuses the property name. The copy runs before
        /// base.OnMessageReceived, so EventTriggered handlers already see the new values.
        /// </summary>
        protected override void OnMessageReceived(TMessage message)
        {
            Type type = typeof(TMessage);

            foreach (var mapping in _mappings)
            {
                if (string.IsNullOrEmpty(mapping.Key))
                {
                    throw new MessageKeyValuesTransitionException("message property must not be empty");
                }

                PropertyInfo property = type.GetProperty(mapping.Key);

                if (null == property)
                {
                    throw new MessageKeyValuesTransitionException(string.Format("message {0} has no property {1}", type.Name, mapping.Key));
                }

                object value = property.GetValue(message, null);

                string key;
                if (string.IsNullOrEmpty(mapping.Value))
                {
                    key = mapping.Key;
                }
                else
                {
                    key = mapping.Value;
                }

                Target.AddKeyValue(key, value);
            }

            // If any mapping throws, this call is not reached and EventTriggered is not raised for
            // that message.
            base.OnMessageReceived(message);
        }
    }
}
