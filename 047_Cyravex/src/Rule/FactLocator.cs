/*
 * Keeps the working set of facts for rule evaluation and tracks which rules have looked for which
 * facts. The constructor seeds a hash set and a per-type cache from the given sender list. Assert
 * and Insert add to all three, and Retract removes from them. Resolve queries the cache and
 * records the asking rule either in the resolved map, keyed by fact, or in the unresolved map,
 * keyed by the requested type. The sender list and both maps are the caller's own instances, so
 * every change made here is visible to the caller. Update raises FactChanged with the rule that
 * inserted a fact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Rule.Fact;

namespace Cyravex.Rule
{
    public class FactLocator : IFactLocator
    {
        /// <summary>
        /// Membership test for facts. Assert and Insert touch the other structures only when Add
        /// here reports a new fact, so a fact equal by Equals to one already held is ignored.
        /// </summary>
        private readonly HashSet<object> _facts;
        private readonly IList<IFactSender> _factSenders;
        private readonly IList<object> _globals;
        private readonly IDictionary<IFactSender, IList<IRule>> _resolvedFacts;
        private readonly TypedCache _typeCache;
        private readonly IDictionary<Type, IList<IRule>> _unResolvedFacts;


        public FactLocator(IList<IFactSender> factSenders, IList<object> globals, IDictionary<IFactSender, IList<IRule>> resolvedFacts,
            IDictionary<Type, IList<IRule>> unResolvedFacts)
        {
            if (factSenders == null)
                throw new ArgumentNullException("factSenders");
            if (globals == null)
                throw new ArgumentNullException("globals");
            if (resolvedFacts == null)
                throw new ArgumentNullException("resolvedFacts");
            if (unResolvedFacts == null)
                throw new ArgumentNullException("unResolvedFacts");

            _factSenders = factSenders;
            _facts = new HashSet<object>(_factSenders.Select(fs => fs.Fact));
            // Groups the starting facts by exact runtime type. Every sender must carry a non-null
            // Fact, because GetType is called on it.
            _typeCache = new TypedCache(_factSenders.Select(fs => fs.Fact).GroupBy(f => f.GetType()).ToDictionary(g => g.Key, g => g.ToList()));
            _globals = globals;
            _resolvedFacts = resolvedFacts;
            _unResolvedFacts = unResolvedFacts;
        }

        #region IFactLocator Members

        public IEnumerable<object> Facts
        {
            get { return _facts; }
        }
        public event Action<object, IRule> FactChanged;


        private void AddToResolvedFacts<T>(IEnumerable<T> facts, IRule rule)
        {
            if (facts == null)
                throw new ArgumentNullException("facts");
            if (rule == null)
                throw new ArgumentNullException("rule");

            foreach (var fact in facts)
            {
                T localFact = fact;
                // Linear search by Equals on the fact, so each fact has one key. When no key
                // exists, one is created with the resolving rule as its Sender.
                var pair = _resolvedFacts.FirstOrDefault(f => Equals(f.Key.Fact, localFact));

                IList<IRule> value;
                if (pair.Key != null)
                    value = pair.Value;
                else
                {
                    value = new List<IRule>();
                    _resolvedFacts.Add(new FactSender {Fact = fact, Sender = rule}, value);
                }

                // A rule is listed once per fact, however often it resolves that fact.
                if (value.Contains(rule) == false)
                    value.Add(rule);
            }
        }


        private void AddToUnResolvedFacts(Type factType, IRule rule)
        {
            if (null == factType)
                throw new ArgumentNullException("factType");
            if (rule == null)
                throw new ArgumentNullException("rule");

            IList<IRule> value;
            // Keyed by the requested type. A rule appears at most once per type, whatever the
            // number of failed lookups.
            KeyValuePair<Type, IList<IRule>> pair = _unResolvedFacts.FirstOrDefault(f => f.Key == factType);
            if (null != pair.Key)
                value = pair.Value;
            else
            {
                value = new List<IRule>();
                _unResolvedFacts.Add(factType, value);
            }
            if (value.Contains(rule) == false) value.Add(rule);
        }


        public void Assert(params object[] facts)
        {
            foreach (object fact in facts)
            {
                if (fact == null)
                {
                    continue;
                }
                // Null facts are skipped. Asserted facts get a sender with no Sender rule, so
                // Update later reports null as the sender.
                if (_facts.Add(fact))
                {
                    _typeCache.Add(fact);
                    _factSenders.Add(new FactSender {Fact = fact});
                }
            }
        }


        public void Clear()
        {
            // Only the set and the type cache are emptied. The sender list and both maps keep
            // their entries.
            _facts.Clear();
            _typeCache.Clear();
        }


        public bool Exists<T>(IRule rule)
        {
            // Goes through Resolve, so it records the rule in the resolved or unresolved map just
            // as Resolve does.
            return Resolve<T>(rule).Any();
        }


        public void Insert(object fact, IRule rule)
        {
            if (fact == null)
                throw new ArgumentNullException("fact");
            if (rule == null)
                throw new ArgumentNullException("rule");

            if (_facts.Add(fact))
            {
                _typeCache.Add(fact);
                _factSenders.Add(new FactSender {Fact = fact, Sender = rule});
                // The waiting entry is looked up by the fact's exact runtime type. An entry a rule
                // made under a base or interface type therefore stays.
                RemoveFromUnResolvedFacts(fact.GetType(), rule);
            }
        }

        private void RemoveFromUnResolvedFacts(Type factType, IRule rule)
        {
            if (null == factType)
                throw new ArgumentNullException("factType");
            if (rule == null)
                throw new ArgumentNullException("rule");

            KeyValuePair<Type, IList<IRule>> pair = _unResolvedFacts.FirstOrDefault(kvp => kvp.Key == factType);
            if (null != pair.Key)
            {
                pair.Value.Remove(rule);
                // Drops the type key when its last waiting rule is gone, so the map only holds
                // types that are still awaited.
                if (pair.Value.Count == 0)
                    _unResolvedFacts.Remove(pair.Key);
            }
        }


        public IEnumerable<T> Resolve<T>(IRule rule)
        {
            // Materialised once, so the emptiness check, the bookkeeping and the returned sequence
            // all see the same facts. Example: if the cache holds no T, the rule is added under
            // typeof(T) and an empty list is returned. After a T is inserted, the next call lists
            // the rule against that fact and removes it from the waiting list.
            List<T> facts = _typeCache.Lookup<T>().ToList();

            if (facts.Any() == false)
                AddToUnResolvedFacts(typeof (T), rule);
            else
            {
                AddToResolvedFacts(facts, rule);
                RemoveFromUnResolvedFacts(typeof (T), rule);
            }
            return facts;
        }


        public T ResolveGlobal<T>()
        {
            // The first global assignable to T wins. With none, default(T) is returned, for
            // example null for a class or 0 for int.
            object global = _globals.FirstOrDefault(g => g is T);

            if (global == null)
                return default(T);
            else
                return (T) global;
        }


        public bool Retract(object fact)
        {
            // Matches by reference, unlike the Equals test used by the hash set. Returns false
            // when no sender holds this exact instance.
            IFactSender factSender = _factSenders.FirstOrDefault(fs => fs.Fact == fact);

            if (factSender != null)
            {
                _factSenders.Remove(factSender);
                _facts.Remove(fact);
                _typeCache.Remove(fact);

                KeyValuePair<IFactSender, IList<IRule>> pair = _resolvedFacts.FirstOrDefault(fs => fs.Key.Fact == fact);
                if (pair.Key != null)
                    _resolvedFacts.Remove(pair);

                return true;
            }

            return false;
        }


        public void Update(IFact fact)
        {
            if (fact == null)
                throw new ArgumentNullException("fact");

            // Throws FactLocatorException when this instance was never asserted or inserted.
            // Otherwise listeners get the fact and the rule that inserted it.
            IFactSender factSender = _factSenders.FirstOrDefault(fs => fs.Fact == fact);

            if (factSender == null)
                throw new FactLocatorException("fact not found");

            if (FactChanged != null)
                FactChanged(fact, factSender.Sender);
        }

        #endregion
    }


    public class FactLocatorException : Exception
    {
        public FactLocatorException(string message)
            : base(message)
        {
        }
    }
}
