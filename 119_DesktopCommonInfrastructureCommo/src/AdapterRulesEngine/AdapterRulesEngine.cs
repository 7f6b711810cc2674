/*
 * Collects adapter rules of three kinds and runs them when the services given to SetTstServices
 * report changes. Graph manipulation rules run on each transaction notification. Graph-triggered
 * rules run on change-tracker changes, and once with a null change set during Initialize.
 * Storage-triggered rules run on persistent storage changes whose object type and changed keys
 * match the rule. SetTstServices must come first, because Initialize, DeInitialize, GetGraph and
 * GetMotionControl throw without it, and rule names are appended to RuleNameLogger when one is
 * set.
 */
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

public class AdapterRulesEngine : IAdapterRulesEngine, IChangeTrackingListener, IPersistentStorageChangeListener
{
    /// <summary>
    /// Kept in insertion order, which is the order FireSolutionGraphRules evaluates them; names are
    /// unique within the list.
    /// </summary>
    private readonly List<IGraphManipulationRule> _graphManipulationRules = new List<IGraphManipulationRule>();
    private readonly List<IGraphTriggeredRule> _graphTriggeredRules = new List<IGraphTriggeredRule>();
    /// <summary>
    /// Keyed by the default string form of each GUID in a rule's DeviceorGroupTypeGuid, so one rule
    /// can sit in several lists. OnChanges looks up device type ids and group ids as text, and
    /// these match only in that same form.
    /// </summary>
    private readonly Dictionary<string, List<IStorageTriggeredRule>> _storageRules = new Dictionary<string, List<IStorageTriggeredRule>>();

    /// <summary>
    /// Looked up once for the type: the non-public instance property Id, which GetTypeId reads to
    /// turn a group type into a key.
    /// </summary>
    private static PropertyInfo _extensibleGroupIdAccessor = typeof(ExtensibleGroupType).GetProperty("Id",
        BindingFlags.Instance | BindingFlags.NonPublic)!;

    private IBackendServiceContainer _tstServices;
    private bool _wasInitialized = false;
    private ICollection<string>? _ruleNameLogger = null;

    /// <inheritdoc />
    public void SetTstServices(IBackendServiceContainer tstServices)
    {
        if (tstServices == null)
        {
            throw new ArgumentNullException(nameof(tstServices));
        }
        _tstServices = tstServices;
    }

    /// <summary>
    /// Removes all graph manipulation rules, checking rules and automation rules
    /// </summary>
    internal void ClearAllRules()
    {
        _storageRules.Clear();
        _graphTriggeredRules.Clear();
        _graphManipulationRules.Clear();
    }
    /// <inheritdoc />
    public void Initialize()
    {
        if (_tstServices == null)
        {
            throw new InvalidOperationException("Using this class without set TST services is not allowed");
        }
        _tstServices.TransactionNotification.Register(OnTransactionNotification);
        _tstServices.ChangeTracker.RegisterListener(this);
        _tstServices.SessionStorage.RegisterChangeListener(this);
        // Gives every graph-triggered rule a pass with a null change set, the path OnChange later
        // takes with real changes; each rule's When decides whether to run on null.
        FireGraphTriggeredRules(null);
        _wasInitialized = true;
    }
    /// <inheritdoc />
    public void DeInitialize()
    {
        if (_tstServices == null)
        {
            throw new InvalidOperationException("Using this class without set TST services is not allowed");
        }
        // Without a prior Initialize nothing is unregistered, so calling DeInitialize twice or
        // before Initialize only clears the flag.
        if (_wasInitialized)
        {
            _tstServices.TransactionNotification.UnRegister(OnTransactionNotification);
            _tstServices.ChangeTracker.UnregisterListener(this);
            _tstServices.SessionStorage.UnregisterChangeListener(this);
        }
        _wasInitialized = false;
    }
    /// <inheritdoc />
    public IReadOnlyGraph GetGraph()
    {
        if (_tstServices == null)
        {
            throw new InvalidOperationException("Using this class without set TST services is not allowed");
        }
        return _tstServices.Graph;
    }
    /// <inheritdoc />
    public IMotionControl GetMotionControl()
    {
        if (_tstServices == null)
        {
            throw new InvalidOperationException("Using this class without set TST services is not allowed");
        }
        return _tstServices.MotionControl;
    }

    private void OnTransactionNotification(IGraph graph, GraphChangeSet changeSet)
    {
        FireSolutionGraphRules(graph, changeSet);
    }

    public ICollection<string>? RuleNameLogger
    {
        // Returns the stored collection or null; calls in this class use the null-conditional
        // operator, so nothing is logged until a collection is assigned.
        get => _ruleNameLogger!;
        set => _ruleNameLogger = value;
    }

    #region solution graph rules fire ######################################################
    /// <summary>
    /// Asks every manipulation rule, in insertion order, When with the change set, and if true
    /// calls Then with the notifying graph and logs the rule's name.
    /// </summary>
    private void FireSolutionGraphRules(IGraph graph, GraphChangeSet changeSet)
    {
        foreach (var rule in _graphManipulationRules)
        {
            if (rule.When(changeSet))
            {
                rule.Then(graph, changeSet);
                RuleNameLogger?.Add(rule.Name);
            }
        }
    }
    /// <summary>
    /// Passes the container's graph rather than a notifying graph; changeSet is null only for the
    /// call from Initialize.
    /// </summary>
    private void FireGraphTriggeredRules(GraphChangeSet? changeSet)
    {
        foreach (var rule in _graphTriggeredRules)
        {
            if (rule.When(changeSet))
            {
                rule.Then(_tstServices.StatusCalculationService, _tstServices.Graph, changeSet);
                RuleNameLogger?.Add(rule.Name);
            }
        }
    }
    #endregion

    #region adding rules ############################################################################
    /// <inheritdoc />
    public void AddRules(IAdapterRuleProvider ruleProvider)
    {
        // Rules are added one at a time: manipulation, then storage, then graph-triggered. A
        // duplicate throws part way through, and the rules added before it stay in place.
        ArgumentNullException.ThrowIfNull(ruleProvider, nameof(ruleProvider));
        foreach (IGraphManipulationRule graphManipulationRule in ruleProvider.GraphManipulationRules)
        {
            AddRule(graphManipulationRule);
        }
        foreach (IStorageTriggeredRule storageRule in ruleProvider.StorageTriggeredRules)
        {
            AddRule(storageRule);
        }
        foreach (IGraphTriggeredRule graphTriggeredRule in ruleProvider.GraphTriggeredRules)
        {
            AddRule(graphTriggeredRule);
        }
    }

    private void AddRule(IGraphManipulationRule newRule)
    {
        ArgumentNullException.ThrowIfNull(newRule, nameof(newRule));
        // A rule counts as a duplicate if it is the same instance or has the same Name, so two
        // distinct rules with one name conflict.
        bool alreadyAdded = _graphManipulationRules.Any(x => x == newRule || x.Name == newRule.Name);
        if (alreadyAdded)
        {
            throw new InvalidOperationException("Adding a rule twice is not allowed. Rule " + newRule.Name + " was already added.");
        }
        _graphManipulationRules.Add(newRule);
    }
    private void AddRule(IStorageTriggeredRule newRule)
    {
        ArgumentNullException.ThrowIfNull(newRule, nameof(newRule));
        // The duplicate check is per type key. A rule whose GUID list repeats a GUID is stored
        // under the first entry and then throws on the second.
        foreach (Guid deviceorGroupTypeGuid in newRule.DeviceorGroupTypeGuid)
        {
            if (_storageRules.TryGetValue(deviceorGroupTypeGuid.ToString(), out List<IStorageTriggeredRule>? rules))
            {
                bool alreadyAdded = rules.Any(x => x == newRule || x.Name == newRule.Name);
                if (alreadyAdded)
                {
                    throw new InvalidOperationException("Adding a rule twice is not allowed. Rule " + newRule.Name + " was already added.");
                }
                rules.Add(newRule);
            }
            else
            {
                _storageRules.Add(deviceorGroupTypeGuid.ToString(), [newRule]);
            }
        }
    }
    private void AddRule(IGraphTriggeredRule newRule)
    {
        ArgumentNullException.ThrowIfNull(newRule, nameof(newRule));
        bool alreadyAdded = _graphTriggeredRules.Any(x => x == newRule || x.Name == newRule.Name);
        if (alreadyAdded)
        {
            throw new InvalidOperationException("Adding a rule twice is not allowed. Rule " + newRule.Name + " was already added.");
        }
        _graphTriggeredRules.Add(newRule);
    }
    #endregion

    #region POE status calculation ##################################################
    /// <inheritdoc />
    public void OnChange(GraphChangeSet changes)
    {
        if (changes is null)
        {
            throw new ArgumentNullException(nameof(changes));
        }
        FireGraphTriggeredRules(changes);
    }

    /// <summary>
    /// Returns the group's Id as text through the reflected accessor, or an empty string when there
    /// is no group type.
    /// </summary>
    private static string GetTypeId(ExtensibleGroupType? groupType)
    {
        if (groupType is not null)
        {
            return _extensibleGroupIdAccessor.GetValue(groupType)!.ToString()!;
        }

        return string.Empty;
    }

    /// <inheritdoc />
    public void OnChanges(IEnumerable<PersistentStorageChange> changes)
    {
        // Collects, per type id, the storage keys touched by value and remove changes; other
        // change kinds are ignored.
        Dictionary<string, HashSet<string>> relevantBusinessObjectPropertyChanges = new();
        if (changes == null)
        {
            return;
        }
        foreach (PersistentStorageChange change in changes)
        {
            if (string.IsNullOrEmpty(change.BusinessObjectId) == false)
            {
                // The device type id comes first. If there is no such device, or its type id is
                // null, the extensible group with that id supplies the key, and when neither
                // exists GetTypeId yields the empty string.
                string? typeId = _tstServices.Graph.GetDevice(change.BusinessObjectId)?.DeviceType.DeviceTypeId
                        ?? GetTypeId(_tstServices.Graph.GetExtensibleGroup(change.BusinessObjectId)?.Type);
                if (typeId != null)
                {
                    if (change is PersistenStorageValueChange valueChange)
                    {
                        if (relevantBusinessObjectPropertyChanges.TryGetValue(typeId, out HashSet<string>? changedProperties))
                        {
                            changedProperties.Add(valueChange.Key);
                        }
                        else
                        {
                            relevantBusinessObjectPropertyChanges.Add(typeId, [valueChange.Key]);
                        }


                    }
                    else if (change is PersistentStorageRemoveChange removeChange)
                    {
                        if (relevantBusinessObjectPropertyChanges.TryGetValue(typeId, out HashSet<string>? changedProperties))
                        {
                            changedProperties.Add(removeChange.Key);
                        }
                        else
                        {
                            relevantBusinessObjectPropertyChanges.Add(typeId, [removeChange.Key]);                            
                        }
                    }
                }
            }
        }
        // Example: a value change on key X for a type-A device and a remove change on key Y for
        // another type-A device give {A: {X, Y}}. A rule stored under A that lists Y matches,
        // while one listing only Z is skipped.
        foreach (var relevantBusinessObjectPropertyChange in relevantBusinessObjectPropertyChanges)
        {
            if (_storageRules.ContainsKey(relevantBusinessObjectPropertyChange.Key))
            {
                foreach (var rule in _storageRules[relevantBusinessObjectPropertyChange.Key])
                {
                    // The name is logged as soon as the properties intersect, before When runs.
                    // When and Then get the whole batch, and a rule stored under two changed type
                    // keys runs once per key.
                    if (rule.RelevantStoragePropertyNames.Intersect(relevantBusinessObjectPropertyChange.Value).Any())
                    {
                        RuleNameLogger?.Add(rule.Name);
                        if (rule.When(changes))
                        {
                            rule.Then(_tstServices.StatusCalculationService, _tstServices.SessionStorage, _tstServices.Graph, changes);
                        }
                    }
                }
            }
        }
    }
    #endregion
}
