/*
 * Keeps registered rules, groups, globals and asserted facts, and fires rules by running Then on
 * each one whose When holds. Facts flow through a FactLocator that is built over the engine's own
 * fact-sender collection and its resolved and unresolved maps, so both sides see the same data.
 * While rules fire, a handler on the fact-sender collection records each added, replaced or
 * removed sender. Each recorded sender then re-fires rules listed in the unresolved map under a
 * type the fact belongs to, and this repeats recursively. Rules left out of a run receive a
 * RulePassedFact, and FactChanged from the locator re-fires the rules mapped to the changed fact.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Collections.ObjectModel;
using Cyravex.Rule.Fact;

namespace Cyravex.Rule
{
	public class RulesEngine : IRulesEngine, IDisposable
	{
		private readonly IList<object> _globals = new List<object>();
		/// <summary>
		/// Its CollectionChanged handler is attached only while rules fire, so sender changes are
		/// recorded only then.
		/// </summary>
		private readonly System.Collections.ObjectModel.ObservableCollection<IFactSender> _factSenders = new System.Collections.ObjectModel.ObservableCollection<IFactSender>();
		private readonly IFactLocator _factLocator;
		private readonly IList<IRule> _firedRules = new List<IRule>();
		/// <summary>
		/// Created on first use and cleared before each rule fires, so it holds only the senders
		/// that one rule produced.
		/// </summary>
		private FactSenderWithActionRecordingStrategy _factSenderRecordingStrategy;
		private IList<IRulesGroup> _groups;
		/// <summary>
		/// Filled through the FactLocator and keyed by sender; OnFactChanged re-fires the rules
		/// listed for the changed fact.
		/// </summary>
		private readonly ObservableDictionary<IFactSender, IList<IRule>> _reslovedFacts = new ObservableDictionary<IFactSender, IList<IRule>>();
		private readonly IList<IRule> _rules = new List<IRule>();
		private readonly ObservableDictionary<Type, IList<IRule>> _unReslovedFacts = new ObservableDictionary<Type, IList<IRule>>();
		/// <summary>
		/// One RulePassedFact per rule type, reused across runs, so rules of the same type share an
		/// instance.
		/// </summary>
		private readonly Dictionary<Type, object> _rulePassedFacts = new Dictionary<Type, object>();

		public RulesEngine()
		{
			// The locator gets these very collections, so RetractAll clearing them also empties
			// what the locator reads.
			_factLocator = new FactLocator(_factSenders, _globals, _reslovedFacts, _unReslovedFacts);
			_factLocator.FactChanged += OnFactChanged;
		}

		public void AddGlobal(object global)
		{
			if (!_globals.Any(g => g.Equals(global)))
			{
				_globals.Add(global);
			}
		}

		public void AddGroup(IRulesGroup group)
		{
			if (Groups.Any(g => g == group))
			{
				throw new RulesEngineException(string.Format("group {0} does exist", group));
			}

			// Intersect yields the distinct registered rules that are also in the group, so its
			// count must equal the group's. A group with three rules, two registered, gives 2
			// against 3 and throws; a group listing one rule twice also throws.
			if (_rules.Intersect(@group.Rules)
				.ToList().Count != @group.Rules.Count)
			{
				throw new RulesEngineException("group has rules, which are not in the rules list.");
			}

			InternalGroups.Add(@group);
		}

		public void AddRule(IRule rule)
		{
			if (rule == null)
			{
				throw new ArgumentNullException("rule");
			}

			// The locator is set before the duplicate check, so a rejected rule still holds this
			// engine's locator.
			rule.FactLocator = _factLocator;

			// A rule counts as a duplicate when it is the same instance or has the same Name.
			if (_rules.Any(r => r == rule || r.Name == rule.Name))
			{
				throw new RulesEngineException("can not add rule. rule " + rule.Name + " exists");
			}
			_rules.Add(rule);
		}

		public void Assert(params object[] facts)
		{
			if (facts == null)
			{
				throw new ArgumentNullException("facts");
			}

			_factLocator.Assert(facts);
		}

		public void Clear()
		{
			RetractAll();
			RemoveAllGlobals();
			RemoveAllGroups();
			// RemoveAllRules retracts all facts again after the rules are gone.
			RemoveAllRules();

			// After this the locator's FactChanged no longer reaches this engine, even if rules
			// are added again.
			_factLocator.FactChanged -= OnFactChanged;
		}

		private void ClearRules()
		{
			foreach (var rule in Rules)
			{
				rule.Clear();
			}
		}

		public IEnumerable<RuleConstraintViolation> ConstraintViolations
		{
			get { return Rules.SelectMany(rule => rule.ConstraintViolations); }
		}

		public IEnumerable<RuleConformity> Conformities
		{
			get { return Rules.SelectMany(r => r.Conformities); }
		}

		public IEnumerable<object> Facts
		{
			get { return _factLocator.Facts; }
		}

		public IEnumerable<object> Globals
		{
			get { return _globals; }
		}

		private FactSenderWithActionRecordingStrategy FactSenderRecordingStrategy
		{
			get { return _factSenderRecordingStrategy ?? (_factSenderRecordingStrategy = new FactSenderWithActionRecordingStrategy()); }
		}


		public void FireAllRules()
		{
			FireAllRules(null, null, null);
		}

		public void FireAllRules(IEnumerable<IRulesGroup> initialRuleGroups, IEnumerable<IRulesGroup> groups, IEnumerable<IRulesGroup> finalRuleGroups)
		{
			_factSenders.CollectionChanged += OnFactSendersCollectionChanged;

			// Resetting the fired list and each rule's state lets every rule fire again in this
			// run.
			_firedRules.Clear();
			ClearRules();

			// A null argument yields all registered rules. For FireAllRules() all three lists hold
			// every rule, so no RulePassedFact is inserted and only ruleList is fired, because the
			// null checks below skip the other two.
			var initialRules = GetRulesFromGroups(initialRuleGroups).ToList();
			var ruleList = GetRulesFromGroups(groups).ToList();
			var finalList = GetRulesFromGroups(finalRuleGroups).ToList();

			SetRulePassedFacts(initialRules, ruleList, finalList);

			if (initialRuleGroups != null)
			{
				FireRules(initialRules);
			}
			FireRules(ruleList);
			if (finalRuleGroups != null)
			{
				FireRules(finalList);
			}

			_factSenders.CollectionChanged -= OnFactSendersCollectionChanged;
		}

		private void FireRules(IEnumerable<IRule> rules)
		{
			foreach (var rule in rules)
			{
				FactSenderRecordingStrategy.Clear();
				FireRule(rule, false);
				// Materialized with ToList because the recursive calls clear the recorder.
				var notResolvedFacts = FactSenderRecordingStrategy.GetFactSenders().ToList();
				foreach (var notResolvedFact in notResolvedFacts)
				{
					FireRulesFromNotResolvedFacts(notResolvedFact);
				}
			}
		}

		private IEnumerable<IRule> GetRulesFromGroups(IEnumerable<IRulesGroup> groups)
		{
			if (groups == null)
			{
				return _rules;
			}

			var groupList = groups.ToList();

			// An unregistered group, or the same group passed twice, makes the counts differ and
			// throws.
			var foundRuleGroupList = (from rg in Groups
				join tf in groupList on rg equals tf
				select rg).Distinct().ToList();

			if (groupList.Count != foundRuleGroupList.Count)
			{
				throw new RulesEngineException("group not in rules engine");
			}

			var rulesList = (from g in groupList
				from r in g.Rules
				select r).ToList();

			// Rules are matched by Name. Groups A{r1,r2} and B{r2} give three listed rules but two
			// found, so overlapping groups throw.
			var foundRulesList = (from def in Rules
				join def1 in rulesList on def.Name equals def1.Name
				select def).Distinct().ToList();

			if (rulesList.Count != foundRulesList.Count)
			{
				throw new RulesEngineException("rules not in rules engine");
			}

			// Rules come back in group order, not registration order.
			return rulesList;
		}

		public IEnumerable<IRule> FiredRules
		{
			get { return _firedRules; }
		}

		private void FireRule(IRule rule)
		{
			if (rule == null)
			{
				throw new ArgumentNullException("rule");
			}

			FireRule(rule, true);
		}

		private void FireRule(IRule rule, bool useCollectionChangedHandler)
		{
			if (rule == null)
			{
				throw new ArgumentNullException("rule");
			}

			// A rule fires at most once per run; one whose When was false is not recorded and can
			// be evaluated again by a later cascade.
			if (_firedRules.Contains(rule))
			{
				return;
			}

			if (useCollectionChangedHandler)
			{
				_factSenders.CollectionChanged += OnFactSendersCollectionChanged;
			}

			// Only rules whose When holds run Then and count as fired.
			if (rule.When())
			{
				rule.Then();
				_firedRules.Add(rule);
			}

			if (useCollectionChangedHandler)
			{
				_factSenders.CollectionChanged -= OnFactSendersCollectionChanged;
			}
		}

		private void FireRulesFromNotResolvedFacts(IFactSender factSender)
		{
			_factSenders.CollectionChanged += OnFactSendersCollectionChanged;

			var queue = _unReslovedFacts.ToQueue();

			while (0 < queue.Count)
			{
				var valuePair = queue.Dequeue();
				var type = valuePair.Key;
				var rules = valuePair.Value;
				// IsInstanceOfType also matches base classes and interfaces of the fact's runtime
				// type.
				if (!type.IsInstanceOfType(factSender.Fact))
				{
					continue;
				}
				var list = rules.ToQueue();
				while (0 < list.Count)
				{
					var rule = list.Dequeue();
					// The rule that produced the fact is skipped so it does not re-trigger itself.
					if (factSender.Sender == rule)
					{
						continue;
					}

					FactSenderRecordingStrategy.Clear();
					FireRule(rule, false);
					var notResolvedFacts = FactSenderRecordingStrategy.GetFactSenders().ToList();
					// Recursion stops once fired rules produce no new senders; an already-fired
					// rule returns at once and records nothing.
					foreach (var f in notResolvedFacts)
					{
						FireRulesFromNotResolvedFacts(f);
					}
				}
			}
			_factSenders.CollectionChanged -= OnFactSendersCollectionChanged;
		}

		public IEnumerable<IRulesGroup> Groups
		{
			get { return InternalGroups; }
		}

		public IRule GetRule(string name)
		{
			return Rules.FirstOrDefault(rule => rule.Name == name);
		}

		public IRule GetRule(Type type)
		{
			// This finds a rule only when it is named by its type's full name.
			return GetRule(type.FullName);
		}

		private IList<IRulesGroup> InternalGroups
		{
			get { return _groups ?? (_groups = new List<IRulesGroup>()); }
		}

		protected virtual void OnFactChanged(object fact, IRule rule)
		{
			// Facts are compared by reference; with no match the default pair has a null Key.
			var kvp = _reslovedFacts.FirstOrDefault(kvp1 => kvp1.Key.Fact == fact);

			if (kvp.Key == null)
			{
				throw new RulesEngineException("fact not found");
			}

			_factSenders.CollectionChanged += OnFactSendersCollectionChanged;

			var queue = kvp.Value.ToQueue();

			while (0 < queue.Count)
			{
				var r = queue.Dequeue();
				if (kvp.Key.Sender == r)
				{
					continue;
				}

				// This overload attaches the handler around the call, so senders this rule
				// produces are recorded.
				FireRule(r);
			}

			_factSenders.CollectionChanged -= OnFactSendersCollectionChanged;
		}

		private void OnFactSendersCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
		{
			// Only the first item of a change is recorded; Reset and Move are ignored, so clearing
			// the senders records nothing.
			switch (args.Action)
			{ 
				case NotifyCollectionChangedAction.Add:
				case NotifyCollectionChangedAction.Replace:
					FactSenderRecordingStrategy.AddObject(args.NewItems[0], args);
					break;
				case NotifyCollectionChangedAction.Remove:
					FactSenderRecordingStrategy.AddObject(args.OldItems[0], args);
					break;
			}
		}

		public void RemoveAllGlobals()
		{
			_globals.Clear();
		}

		public void RemoveAllGroups()
		{
			InternalGroups.Clear();
		}
		public void RemoveAllRules()
		{
			_rules.Clear();
			// Facts are retracted too, because the fact maps refer to rules.
			RetractAll();
		}

		public bool RemoveGlobal(object global)
		{
			return _globals.Remove(global);
		}

		public bool RemoveGroup(IRulesGroup group)
		{
			return InternalGroups.Any(g => g == group) &&
			       InternalGroups.Remove(group);
		}

		public bool RemoveRule(IRule rule)
		{
			// The rule is removed from every resolved and unresolved list and from every group
			// before it leaves the rule list.
			foreach (var resolvedFact in _reslovedFacts)
			{
				if (!resolvedFact.Value.Any(r => r == rule))
				{
					continue;
				}
				resolvedFact.Value.Remove(rule);
			}

			foreach (var unResolvedFact in _unReslovedFacts)
			{
				if (!unResolvedFact.Value.Any(r => r == rule))
				{
					continue;
				}
				unResolvedFact.Value.Remove(rule);
			}

			foreach (var group in InternalGroups)
			{
				if (group.Rules.Contains(rule))
				{
					group.Rules.Remove(rule);
				}
			}

			return _rules.Remove(rule);
		}

		public void Retract(object fact)
		{
			_factLocator.Retract(fact);
		}

		public void RetractAll()
		{
			_factSenders.Clear();
			_reslovedFacts.Clear();
			_unReslovedFacts.Clear();
			_factLocator.Clear();
		}

		public IEnumerable<IRule> Rules
		{
			get { return _rules; }
		}

		private void SetRulePassedFacts(IEnumerable<IRule> initialList, IEnumerable<IRule> ruleList, IEnumerable<IRule> finalList)
		{
			// Example: with rules r1, r2 and r3 and a run over a group holding only r1, r2 and r3
			// each get a passed fact of their own type inserted with themselves as sender.
			var currentExecutedRules = initialList.Concat(ruleList).Concat(finalList);
			var unexecutedRules = _rules.Except(currentExecutedRules);
			foreach (var rule in unexecutedRules)
			{
				object fact;
				var ruleType = rule.GetType();
				if (!_rulePassedFacts.TryGetValue(ruleType, out fact))
				{
					// The generic type is closed over the rule's runtime type and needs a
					// parameterless constructor.
					var ctor = typeof(RulePassedFact<>).MakeGenericType(ruleType).GetConstructor(Type.EmptyTypes);

					if (null == ctor)
					{
						throw new RulesEngineException("RulePassedFact needs a default constructor.");
					}

					fact = ctor.Invoke(new object[] {});
					_rulePassedFacts.Add(ruleType, fact);
				}

				_factLocator.Insert(fact, rule);
			}
		}

		public void Dispose()
		{
			Clear();
			// Dropping the recorder means a later run creates a fresh one.
			_factSenderRecordingStrategy = null;
		}
	}
}
