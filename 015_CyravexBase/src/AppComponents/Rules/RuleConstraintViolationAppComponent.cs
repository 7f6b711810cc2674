/*
 * Keeps an in-memory store of rule constraint violations, keyed by the id of the object each
 * violation was raised against, and answers queries per object, per project or for the whole
 * solution. UpdateRuleConstraintViolations is where new rule results arrive. Under a lock on the
 * store it drops corrected, superseded and orphaned entries, merges the incoming violations and
 * restores unhandled flags. After the lock is released it raises RuleConstraintViolationsRaised
 * and RuleStateChanged. SerializeState and DeserializeState write the same dictionary to JSON and
 * rebuild it from JSON, and the solution graph supplies project children and detects deleted
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Rule;
using Cyravex.ServiceLocation;
using Newtonsoft.Json;

namespace Cyravex.Base.AppComponents.Rules
{
	public class RuleConstraintViolationAppComponent : IViolationReceiver, IStateSerializable
	{
		/// <summary>
		/// Pairs a violation with the id it is stored under, and Rule is a shortcut to the
		/// violation's rule. Remove relies on reference equality for these entries, since no
		/// equality members are defined.
		/// </summary>
		[DebuggerDisplay("Id: {Id} Rule: {Violation.RuleType} {Violation.RuleName}")]
		private sealed class ViolationEntry
		{
			public string Id { get; }

			public IRule Rule => Violation.Rule;

			public RuleConstraintViolation Violation { get; }

			public ViolationEntry(string id, RuleConstraintViolation violation)
			{
				Id = id;
				Violation = violation;
			}
		}
        /// <summary>
        /// These three services are used only in ToViolationEntries, to rebuild violations from
        /// their serialized state.
        /// </summary>
        private readonly IRulesEngine _rulesEngine;
        private readonly Cyravex.Base.Rules.IRulesManager _rulesManager;
        private readonly IRuleEngineService _ruleEngineService;

        /// <summary>
        /// Maps a tested-object id to its entries. Remove deletes a key once its list becomes
        /// empty. Duplicate entries for the same id and rule can coexist, because Add never checks.
        /// </summary>
        private readonly Dictionary<string, IList<ViolationEntry>> _violations = new Dictionary<string, IList<ViolationEntry>>();

        /// <summary>
        /// An update passes only the incoming violations it received, not the whole store.
        /// RaiseRuleConstraintViolationsChanged(facts) passes the violations of the given facts.
        /// </summary>
        public event Action<IEnumerable<RuleConstraintViolation>> RuleConstraintViolationsRaised;

        public event EventHandler<RuleStateChangedEventArgs> RuleStateChanged;

        public RuleConstraintViolationAppComponent(IRulesEngine rulesEngine, Cyravex.Base.Rules.IRulesManager rulesManager, IRuleEngineService ruleEngineService, ISolutionGraph graph)
        {
            _rulesEngine = rulesEngine;
            _rulesManager = rulesManager;
            _ruleEngineService = ruleEngineService;
            _graph = graph;
        }

        /// <summary>
        /// The SelectMany is lazy and only reads the dictionary when enumerated, so each caller in
        /// this class enumerates it while it still holds the lock on _violations.
        /// </summary>
        private IEnumerable<ViolationEntry> AllViolationsEntries
		{
			get
			{
				lock (_violations)
				{
					return _violations.SelectMany((KeyValuePair<string, IList<ViolationEntry>> v) => v.Value);
				}
			}
		}

		public IEnumerable<RuleConstraintViolation> RuleConstraintViolations
		{
			get
			{
				lock (_violations)
				{
					return AllViolationsEntries.Select((ViolationEntry tuple) => tuple.Violation).ToList();
				}
			}
		}

		/// <summary>
		/// The caller must hold the lock. The list for an id is created on first use.
		/// </summary>
		private void Add(ViolationEntry violation)
		{
			if (!_violations.ContainsKey(violation.Id))
			{
				_violations[violation.Id] = new List<ViolationEntry>();
			}
			_violations[violation.Id].Add(violation);
		}

		public void Clear()
		{
			lock (_violations)
			{
				_violations.Clear();
			}
		}

		/// <summary>
		/// Checks the states in a fixed priority order and returns the first one present. For
		/// example, {"Warning", "Error"} yields "Error" and {"Info", "Inconclusive"} yields "Info".
		/// It returns null for an empty set or one holding only unlisted states.
		/// </summary>
		private static string GetHighestRuleState(ICollection<string> ruleTypes)
		{
			if (ruleTypes.Contains("Pending"))
			{
				return "Pending";
			}
			if (ruleTypes.Contains("CalculationError"))
			{
				return "CalculationError";
			}
			if (ruleTypes.Contains("Error"))
			{
				return "Error";
			}
			if (ruleTypes.Contains("UnobtrusiveError"))
			{
				return "UnobtrusiveError";
			}
			if (ruleTypes.Contains("Unknown"))
			{
				return "Unknown";
			}
			if (ruleTypes.Contains("Warning"))
			{
				return "Warning";
			}
			if (ruleTypes.Contains("Info"))
			{
				return "Info";
			}
			if (ruleTypes.Contains("Inconclusive"))
			{
				return "Inconclusive";
			}
			return null;
		}

		/// <summary>
		/// For a project, this adds the non-acknowledged violations of its direct Device and
		/// ExtensibleGroup children before the project's own violations. For any other object, only
		/// its own stored violations are used. Acknowledgement is decided by the rule violations
		/// information service.
		/// </summary>
		public IEnumerable<RuleConstraintViolation> GetNonAcknowledgedRuleConstraintViolations(IIdentifiable<string> identifiable)
        {
            ArgumentNullException.ThrowIfNull(identifiable);
            lock (_violations)
            {
                List<RuleConstraintViolation> list = new List<RuleConstraintViolation>();

                if (identifiable is Project project)
                {
                    var children = _graph.GetChildren<Identifiable>(project, false).ToList();
                    var devices = children.OfType<Device>();

                    list.AddRange(
                            devices.SelectMany(d => GetRuleConstraintViolations(d)
                            .Where(v => !RuleViolationsInformationService.IsAcknowledged(v))));

                    var extensibleGroups = children.OfType<ExtensibleGroup>();
                    // Each group's non-acknowledged list is narrowed to violations whose Parent,
                    // or Object when Parent is null, equals that group.
                    list.AddRange(extensibleGroups.SelectMany(e => GetRuleConstraintViolations(e, GetNonAcknowledgedRuleConstraintViolations(e))));
                }

                list.AddRange(GetViolations(identifiable, null).Where(v => !RuleViolationsInformationService.IsAcknowledged(v)));

                return list;
            }
        }

        /// <summary>
        /// The cast through object compiles for any Object type, but it throws InvalidCastException
        /// when Object is non-null and not an IIdentifiable&lt;string&gt;. A null Object gives
        /// null.
        /// </summary>
        private static IIdentifiable<string> GetTestedObject(RuleConformity conformity)
		{
			return (IIdentifiable<string>)(object)conformity.Object;
		}

		/// <summary>
		/// Parent takes precedence over Object, so a violation on a child object is keyed under its
		/// parent's id.
		/// </summary>
		private static IIdentifiable<string> GetTestedObject(RuleConstraintViolation violation)
		{
			return violation.Parent as IIdentifiable<string> ?? (IIdentifiable<string>)(object)violation.Object;
		}

		/// <summary>
		/// The caller must hold the lock. It returns a new list, or an empty one for an unknown id,
		/// so callers never enumerate the stored list directly.
		/// </summary>
		private IEnumerable<RuleConstraintViolation> GetViolations(IIdentifiable<string> identifiable, IIdentifiable<string> module)
		{
			if (_violations.ContainsKey(identifiable.Id))
			{
				IEnumerable<RuleConstraintViolation> enumerable = _violations[identifiable.Id].Select((ViolationEntry v) => v.Violation);
				if (module != null)
				{
					enumerable = FilterViolations(enumerable, module);
				}
				return enumerable.ToList();
			}
			return new List<RuleConstraintViolation>();
		}

        /// <summary>
        /// A violation passes only if its InvolvedObjects contains an object with the module's Id.
        /// Violations with null InvolvedObjects are always dropped when a module is given.
        /// </summary>
        private static IEnumerable<RuleConstraintViolation> FilterViolations(IEnumerable<RuleConstraintViolation> violations, IIdentifiable<string> module)
        {
            if (module == null)
            {
                return violations;
            }

            return violations.Where(v => v.InvolvedObjects != null && v.InvolvedObjects.OfType<IIdentifiable<string>>().Any(obj => obj.Id == module.Id));
        }

        /// <summary>
        /// Materialises the sequence so that handlers receive a fixed list rather than a lazy query
        /// over state that may change afterwards.
        /// </summary>
        private void RaiseRuleConstraintViolationsChanged(IEnumerable<RuleConstraintViolation> ruleConstraintViolations)
        {
            var copiedViolations = ruleConstraintViolations.ToList();
            RuleConstraintViolationsRaised?.Invoke(copiedViolations);
        }

        /// <summary>
        /// The caller must hold the lock. Removal is by reference, and the id key is dropped once
        /// its last entry is gone.
        /// </summary>
        private void Remove(ViolationEntry tuple)
		{
			if (_violations.ContainsKey(tuple.Id))
			{
				_violations[tuple.Id].Remove(tuple);
				if (_violations[tuple.Id].Count == 0)
				{
					_violations.Remove(tuple.Id);
				}
			}
		}

		/// <summary>
		/// Removes every entry for the fact ids except those produced by IConformityRule rules,
		/// which only a matching RuleConformity clears. It returns the affected ids, possibly
		/// repeated, and the caller merges them into a set.
		/// </summary>
		private IEnumerable<string> RemoveCorrectedRuleConstraintViolations(IEnumerable<IIdentifiable<string>> facts)
		{
			IEnumerable<ViolationEntry> source = AllViolationsEntries.Where((ViolationEntry rule) => rule.Rule is IConformityRule);
			// The matches are copied into a list before removal, because Remove mutates the lists
			// the lazy query reads.
			List<ViolationEntry> list = AllViolationsEntries.Except(source).Intersect(facts, (ViolationEntry tuple) => tuple.Id, (IIdentifiable<string> i) => i.Id, (ViolationEntry tuple, IIdentifiable<string> id) => tuple).ToList();
			foreach (ViolationEntry tuple2 in list)
			{
				Remove(tuple2);
			}
			return list.Select((ViolationEntry c) => c.Id);
		}

		private IEnumerable<string> RemoveCorrectedRuleConstraintViolations(IEnumerable<RuleConformity> conformities)
		{
			// Conformities whose tested object is null are skipped. An entry is cleared only when
			// both the id and the rule name match. For example, a conformity for object "A" and
			// rule "R1" removes A's R1 entry but leaves A's R2 entry.
			List<Tuple<string, RuleConformity>> conformitiesEntries = conformities.Where((RuleConformity conformity) => GetTestedObject(conformity) != null).Select((RuleConformity conformity) => Tuple.Create(GetTestedObject(conformity)?.Id, conformity)).ToList();
			List<ViolationEntry> correctedEntries = new List<ViolationEntry>();
			// Matches are collected first and removed afterwards, so the lists are not modified
			// while AllViolationsEntries is being enumerated.
			using (IEnumerator<ViolationEntry> entryEnumerator = AllViolationsEntries.GetEnumerator())
			{
				while (entryEnumerator.MoveNext())
				{
					ViolationEntry entry = entryEnumerator.Current;
					if (conformitiesEntries.Any((Tuple<string, RuleConformity> c) => c.Item1 == entry.Id && c.Item2.Rule.Name == entry.Rule.Name))
					{
						correctedEntries.Add(entry);
					}
				}
			}
			foreach (ViolationEntry correctedEntry in correctedEntries)
			{
				Remove(correctedEntry);
			}
			return correctedEntries.Select((ViolationEntry v) => v.Id);
		}

		private IEnumerable<string> RemoveRuleConstraintViolationsForRemovedIdentifiables()
		{
			// An entry counts as orphaned when the graph no longer resolves its id. Entries whose
			// violation object is a ModuleIdentifiable are kept even without a graph node.
			List<ViolationEntry> list = AllViolationsEntries.Where((ViolationEntry v) => _graph.GetIdentifiable<Identifiable>(v.Id) == null && !(v.Violation.Object is ModuleIdentifiable)).ToList();
			foreach (ViolationEntry violationEntry in list)
			{
				Remove(violationEntry);
			}
			return list.Select((ViolationEntry v) => v.Id);
		}

		/// <summary>
		/// Called only when an update carries facts. It discards every entry flagged
		/// IsNewEngineViolation before the new results are merged.
		/// </summary>
		private void RemoveNewEngineViolations()
		{
			foreach (ViolationEntry item in (from x in _violations.Select((KeyValuePair<string, IList<ViolationEntry>> x) => x.Value).SelectMany((IList<ViolationEntry> x) => x)
				where x.Violation.IsNewEngineViolation == true
				select x).ToList())
			{
				Remove(item);
			}
		}

		/// <summary>
		/// Incoming violations without a tested object are dropped. Stored entries with the same id
		/// and rule name are replaced by the incoming ones. For example, stored (A,R1),(A,R2) plus
		/// incoming (A,R1') leaves (A,R2),(A,R1'). If two incoming violations share an id and rule
		/// name, both are added.
		/// </summary>
		private IEnumerable<string> SyncExistingRuleConstraintViolations(IEnumerable<RuleConstraintViolation> ruleConstraintViolations)
		{
			List<ViolationEntry> incomingEntries = ruleConstraintViolations.Where((RuleConstraintViolation violation) => GetTestedObject(violation) != null).Select((RuleConstraintViolation violation) => new ViolationEntry(GetTestedObject(violation).Id, violation)).ToList();
			List<ViolationEntry> replacedEntries = new List<ViolationEntry>();
			using (IEnumerator<ViolationEntry> entryEnumerator = AllViolationsEntries.GetEnumerator())
			{
				while (entryEnumerator.MoveNext())
				{
					ViolationEntry entry = entryEnumerator.Current;
					if (incomingEntries.FirstOrDefault((ViolationEntry c) => c.Id == entry.Id && c.Rule.Name == entry.Rule.Name) != null)
					{
						replacedEntries.Add(entry);
					}
				}
			}
			foreach (ViolationEntry replacedEntry in replacedEntries)
			{
				Remove(replacedEntry);
			}
			foreach (ViolationEntry incomingEntry in incomingEntries)
			{
				Add(incomingEntry);
			}
			return incomingEntries.Select((ViolationEntry v) => v.Id);
		}

		/// <summary>
		/// The unhandled entries are captured before any removal. For each one, the first stored
		/// entry with the same id and rule name is flagged UnHandled, which may be a freshly added
		/// replacement. This way the flag survives a re-report of the same violation.
		/// </summary>
		private IEnumerable<string> SyncWithUnhandledRuleConstraintViolations(IEnumerable<ViolationEntry> unhandled)
		{
			List<string> list = new List<string>();
			foreach (ViolationEntry v in unhandled)
			{
				string id = v.Id;
				string ruleName = v.Rule.Name;
				ViolationEntry tuple = (_violations.ContainsKey(id) ? _violations[id].FirstOrDefault((ViolationEntry v) => v.Rule.Name == ruleName) : null);
				if (tuple != null)
				{
					tuple.Violation.UnHandled = true;
					list.Add(tuple.Id);
				}
			}
			return list;
		}

		public string GetIdentifiableCheckState(IIdentifiable<string> identifiable)
        {
            return GetIdentifiableCheckState(identifiable, null);
        }

        /// <summary>
        /// Applies the module filter, when given, to the non-acknowledged violations. It then
        /// reduces their RuleType values to a distinct set and picks the highest state, or null if
        /// there is none.
        /// </summary>
        public string GetIdentifiableCheckState(IIdentifiable<string> identifiable, IIdentifiable<string> module)
		{
			ArgumentNullException.ThrowIfNull(identifiable);
			IEnumerable<RuleConstraintViolation> enumerable = GetNonAcknowledgedRuleConstraintViolations(identifiable);
			if (module != null)
			{
				enumerable = FilterViolations(enumerable, module);
			}
			return GetHighestRuleState(enumerable.Select((RuleConstraintViolation r) => r.RuleType).ToHashSet());
		}

		public IEnumerable<RuleConstraintViolation> GetRuleConstraintViolations(IIdentifiable<string> identifiable)
        {
			return GetRuleConstraintViolations(identifiable, (IIdentifiable<string>)null);
        }

		/// <summary>
		/// A Solution returns every stored violation and ignores the module. A Project gathers its
		/// direct device and group children with the module filter applied, then adds its own
		/// entries. Any other object returns only its own entries.
		/// </summary>
		public IEnumerable<RuleConstraintViolation> GetRuleConstraintViolations(IIdentifiable<string> identifiable, IIdentifiable<string> module)
		{
			ArgumentNullException.ThrowIfNull(identifiable);
			lock (_violations)
			{
				List<RuleConstraintViolation> list = new List<RuleConstraintViolation>();
				if (identifiable is Solution)
				{
					list.AddRange(_violations.SelectMany((KeyValuePair<string, IList<ViolationEntry>> x) => x.Value).Select((ViolationEntry v) => v.Violation));
					return list;
				}
				else if (identifiable is Project project)
				{
					var children = _graph.GetChildren<Identifiable>(project, false).ToList();
					var devices = children.OfType<Device>();

					list.AddRange(
                        devices.SelectMany(device => GetRuleConstraintViolations(device, module)));

					var extensibleGroups = children.OfType<ExtensibleGroup>();
					// Each group's full violation list is fetched first. The module filter and the
					// parent-or-object match are then applied by the three-argument overload.
					list.AddRange(extensibleGroups.SelectMany(e => GetRuleConstraintViolations(e, module, GetRuleConstraintViolations(e))));
				}
				list.AddRange(GetViolations(identifiable, module));
				return list;
			}
		}

		/// <summary>
		/// Matching uses object.Equals, so it follows the Equals of the parent or object type.
		/// Violations whose Object is not an IIdentifiable&lt;string&gt; and whose Parent is null
		/// never match.
		/// </summary>
		public IEnumerable<RuleConstraintViolation> GetRuleConstraintViolations(IIdentifiable<string> identifiable, IEnumerable<RuleConstraintViolation> constraints)
		{
			ArgumentNullException.ThrowIfNull(identifiable);
			return constraints.Where((RuleConstraintViolation constraint) => object.Equals(constraint.Parent ?? (constraint.Object as IIdentifiable<string>), identifiable));
		}

		public IEnumerable<RuleConstraintViolation> GetRuleConstraintViolations(IIdentifiable<string> identifiable, IIdentifiable<string> module, IEnumerable<RuleConstraintViolation> constraints)
		{
			ArgumentNullException.ThrowIfNull(identifiable);
			constraints = FilterViolations(constraints, module);
			return constraints.Where((RuleConstraintViolation constraint) => object.Equals(constraint.Parent ?? (constraint.Object as IIdentifiable<string>), identifiable));
		}

		/// <summary>
		/// Each fact's lookup takes the lock separately. The private overload copies the combined
		/// sequence before invoking handlers.
		/// </summary>
		public void RaiseRuleConstraintViolationsChanged(params IIdentifiable<string>[] facts)
		{
			IEnumerable<RuleConstraintViolation> ruleConstraintViolations = facts.SelectMany(GetRuleConstraintViolations);
			RaiseRuleConstraintViolationsChanged(ruleConstraintViolations);
		}

		/// <summary>
		/// The order matters. Unhandled entries are captured before any removal, so their flags can
		/// be restored. Removals run before the sync, so a re-reported violation is re-added rather
		/// than deleted. The full snapshot is taken inside the lock, and both events fire after it
		/// is released. The returned list holds every stored violation, not only the incoming ones.
		/// </summary>
		public IEnumerable<RuleConstraintViolation> UpdateRuleConstraintViolations(IEnumerable<IIdentifiable<string>> facts, IEnumerable<RuleConstraintViolation> ruleConstraintViolations, IEnumerable<RuleConformity> conformities)
		{
			HashSet<string> changedIds = new HashSet<string>();
			List<RuleConstraintViolation> violations;
			List<RuleConstraintViolation> allViolations;
			lock (_violations)
			{
				List<ViolationEntry> unhandled = AllViolationsEntries.Where((ViolationEntry t) => t.Violation.UnHandled).ToList();
				if (facts.Any())
				{
					RemoveNewEngineViolations();
				}
				changedIds.UnionWith(RemoveCorrectedRuleConstraintViolations(facts));
				changedIds.UnionWith(RemoveCorrectedRuleConstraintViolations(conformities));
				changedIds.UnionWith(RemoveRuleConstraintViolationsForRemovedIdentifiables());

                violations = ruleConstraintViolations.ToList();
                changedIds.UnionWith(SyncExistingRuleConstraintViolations(violations));
				changedIds.UnionWith(SyncWithUnhandledRuleConstraintViolations(unhandled));

				allViolations = AllViolationsEntries.Select((ViolationEntry v) => v.Violation).ToList();
            }
			RaiseRuleConstraintViolationsChanged(violations);
			RuleStateChanged?.Invoke(this, new RuleStateChangedEventArgs(changedIds));
			return allViolations;
		}

		/// <summary>
		/// Expects a JSON dictionary from id to a list of RuleConstraintViolationState. It replaces
		/// the whole store and then raises both events with empty arguments.
		/// </summary>
		public void DeserializeState(string serializedData)
		{
			JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings
			{
				TypeNameHandling = TypeNameHandling.None,
				ReferenceLoopHandling = ReferenceLoopHandling.Ignore
			};
			Dictionary<string, IList<ViolationEntry>> items = (from s in JsonConvert.DeserializeObject<Dictionary<string, List<RuleConstraintViolationState>>>(serializedData, jsonSerializerSettings).AsEnumerable()
				select new KeyValuePair<string, IList<ViolationEntry>>(s.Key, ToViolationEntries(s.Key, s.Value))).ToDictionary();
			lock (_violations)
			{
				_violations.Clear();
				_violations.AddRange(items, true);
			}
			RaiseRuleConstraintViolationsChanged(Array.Empty<IIdentifiable<string>>());
			RuleStateChanged?.Invoke(this, new RuleStateChangedEventArgs(Array.Empty<string>()));
		}

		/// <summary>
		/// Each entry is written as a RuleConstraintViolationState with type names embedded, under
		/// the same id key. The lock keeps the dictionary stable while it is serialized.
		/// </summary>
		public string SerializeState()
		{
			lock (_violations)
			{
				JsonSerializerSettings settings = new JsonSerializerSettings
				{
					TypeNameHandling = TypeNameHandling.All,
					ReferenceLoopHandling = ReferenceLoopHandling.Ignore
				};
				return JsonConvert.SerializeObject((from v in _violations.AsEnumerable()
					select new KeyValuePair<string, List<RuleConstraintViolationState>>(v.Key, v.Value.Select((ViolationEntry r) => new RuleConstraintViolationState(r.Violation)).ToList())).ToDictionary(), settings);
			}
		}

		/// <summary>
		/// Rebuilds each state into a violation using the injected rule services and stores it
		/// under the key it was saved with.
		/// </summary>
		private IList<ViolationEntry> ToViolationEntries(string key, List<RuleConstraintViolationState> value)
		{
			return value.Select((RuleConstraintViolationState violationState) => new ViolationEntry(key, violationState.ConvertToRuleConstraintViolation(_rulesEngine, _rulesManager, _ruleEngineService))).ToList();
		}
		private Services.IRuleViolationsInformationService _ruleViolationsInformationService;
        private readonly ISolutionGraph _graph;

        /// <summary>
        /// The service is resolved from the ServiceLocator on first access and cached in
        /// _ruleViolationsInformationService afterwards.
        /// </summary>
        private Services.IRuleViolationsInformationService RuleViolationsInformationService => _ruleViolationsInformationService ?? (_ruleViolationsInformationService = ServiceLocator.Current.GetInstance<Services.IRuleViolationsInformationService>());
    }
}
