/*
 * Transitions that copy properties of a trigger object into the target state's key-value store.
 * Each mapping pairs a trigger property name with a target key. The string-keyed subclass does the
 * copying by reflection, on the caller's request.
 */
using Cyravex.Graph;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace Cyravex.State
{
    public class KeyValuesTransition<TTrigger, TKey> : Transition<TTrigger>, IKeyValuesTransition<TKey>
    {
        protected IDictionary<TKey, TKey> _mappings;

        public KeyValuesTransition(IState source, IState target, IDictionary<TKey, TKey> mappings) : base(source, target)
        {          
            _mappings = mappings;
        }

        public KeyValuesTransition(IState source, IState target, Expression<Predicate<TTrigger>> predicate, IDictionary<TKey, TKey> mappings) : base(source, target, predicate)
        {
            _mappings = mappings;
        }

        public override object Clone()
        {
            KeyValuesTransition<TTrigger, TKey> clone = new KeyValuesTransition<TTrigger, TKey>(Source, Target, _mappings);
            CopyPropertiesTo(clone);
            return clone;
        }

        /// <summary>
        /// Returns the dictionary handed to the constructor itself, not a copy.
        /// </summary>
        public IEnumerable<KeyValuePair<TKey, TKey>> Mappings
        {
            get
            {
                return _mappings;
            }
        }

        /// <summary>
        /// Hides the base Target with an IKeyValuesState view. It is null when the target does not
        /// implement that interface.
        /// </summary>
        new public IKeyValuesState Target
        {
            get { return base.Target as IKeyValuesState; }
            set { base.Target = value; }
        }
    }

    public class KeyValuesTransition<TTrigger> : KeyValuesTransition<TTrigger, string>
    {
        public KeyValuesTransition(IState source, IState target, IDictionary<string, string> mappings) : base(source, target, mappings)
        {
        }

        public KeyValuesTransition(IState source, IState target, Expression<Predicate<TTrigger>> predicate, IDictionary<string, string> mappings) : base(source, target, predicate, mappings)
        {
        }

        /// <summary>
        /// For each mapping, reads the public property named by the key from trigger. It stores the
        /// value under the mapping value, or under the property name when the value is empty. For
        /// example, Amount mapped to Total stores trigger.Amount as Total, and Amount mapped to an
        /// empty string stores it as Amount.
        /// </summary>
        protected void CopyValuesFromSourceToTarget(TTrigger trigger)
        {
            Type type = typeof(TTrigger);

            foreach (var mapping in _mappings)
            {
                if (string.IsNullOrEmpty(mapping.Key))
                {
                    throw new KeyValuesTransitionException("trigger property must not be empty");
                }

                System.Reflection.PropertyInfo property = type.GetProperty(mapping.Key);

                if (null == property)
                {
                    throw new KeyValuesTransitionException(string.Format("trigger {0} has no property {1}", type.Name, mapping.Key));
                }

                object value = property.GetValue(trigger, null);

                string key;
                if (string.IsNullOrEmpty(mapping.Value))
                {
                    key = mapping.Key;
                }
                else
                {
                    key = mapping.Value;
                }

                // If a later mapping throws, the values from earlier mappings are already in the
                // target.
                Target.AddKeyValue(key, value);
            }
        }
    }
}
