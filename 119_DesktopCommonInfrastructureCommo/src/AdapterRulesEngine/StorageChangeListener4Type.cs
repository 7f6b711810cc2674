/*
 * Runs storage-triggered rules when session storage changes. AddRule stores each rule with a copy
 * of its property names. Initialize registers with the session storage and runs every rule once
 * with a null change set. OnChanges afterwards reruns only rules whose names overlap the keys of
 * incoming value or remove changes and whose When accepts the set. Initialize and DeInitialize
 * throw if no services were given.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Plugin;

#endregion

namespace Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

public class StorageChangeListener4Type : IPersistentStorageChangeListener
{
    /// <summary>
    /// One entry per rule, holding its own copy of the property names.
    /// </summary>
    private readonly Dictionary<IStorageTriggeredRule, List<string>> _dictRule2Properties = new();
    private readonly Guid                                            _storageType;
    private          IBackendServiceContainer                        _tstServices;

    public StorageChangeListener4Type(Guid typeGuid, IBackendServiceContainer tstServices)
    {
        _storageType = typeGuid;

        _tstServices = tstServices;
    }

    /// <summary>
    ///     Initialise the StorageChangeListener. This method needs to be called once before it will receive any storage change events.
    /// </summary>
    public void Initialize()
    {
        if (null == _tstServices)
        {
            throw new InvalidOperationException("Using this class without set TST services is not allowed");
        }

        _tstServices.SessionStorage.RegisterChangeListener(this);
        // The null change set bypasses the property filter, so each rule whose When accepts null
        // runs against the current state.
        FireStorageTriggeredRules(null);
    }

    public void DeInitialize()
    {
        if (null == _tstServices)
        {
            throw new InvalidOperationException("Using this class without set TST services is not allowed");
        }

        _tstServices.SessionStorage.UnregisterChangeListener(this);
    }

    public void SetTstServices(IBackendServiceContainer tstServices)
    {
        ArgumentNullException.ThrowIfNull(tstServices);

        _tstServices = tstServices;
    }

    public void OnChanges(IEnumerable<PersistentStorageChange> changes)
    {
        ArgumentNullException.ThrowIfNull(changes);

        // With no rules, the change set is not even scanned.
        if (0 >= this._dictRule2Properties.Count)
        {
            return;
        }

        FireStorageTriggeredRules(changes);
    }

    public ICollection<string>? RuleNameLogger
    {
        get;
        set;
    }
    
    private void FireStorageTriggeredRules(IEnumerable<PersistentStorageChange>? changeSet)
    {
        bool                         isChangeSetNull       = null == changeSet;
        HashSet<string>?             relevantPropertyNames = new();
        IEnumerable<PersistentStorageChange>? enumPersistentStorageChange = changeSet;
        if (null != enumPersistentStorageChange)
        {
            foreach (PersistentStorageChange persistentStorageChange in enumPersistentStorageChange)
            {
                // Only value and remove changes contribute keys; other change types on their own
                // never trigger a rule.
                if (persistentStorageChange is PersistenStorageValueChange valueChange)
                {
                    relevantPropertyNames.Add(valueChange.Key);
                }

                if (persistentStorageChange is PersistentStorageRemoveChange removeChange)
                {
                    relevantPropertyNames.Add(removeChange.Key);
                }
            }
        }

        foreach (KeyValuePair<IStorageTriggeredRule, List<string>> keyValuePair in this._dictRule2Properties)
        {
            List<string> propertiySet = keyValuePair.Value;
            // Example: a rule on A and B, given changes keyed B and C, overlaps on B and reaches
            // When; changes keyed only C skip it.
            if (!isChangeSetNull && !propertiySet.Intersect(relevantPropertyNames).Any())
            {
                continue;
            }

            if (!keyValuePair.Key.When(changeSet))
            {
                continue;
            }

            keyValuePair.Key.Then(this._tstServices.StatusCalculationService,
                                  this._tstServices.SessionStorage,
                                  this._tstServices.Graph,
                                  changeSet);
                // Logged only after Then returns, and only when a logger is set.
                RuleNameLogger?.Add(keyValuePair.Key.Name);
        }
    }

    public void AddRule(IStorageTriggeredRule newRule)
    {
        if (null == newRule)
        {
            throw new ArgumentNullException(nameof(newRule));
        }

        // Without property names a rule could never match a non-null change set.
        if (0 == newRule.RelevantStoragePropertyNames.Count)
        {
            throw new InvalidOperationException("No relevant property names defined for storage triggered rule.");
        }

        List<string> relevantPropertyNames = new(newRule.RelevantStoragePropertyNames);

        List<string>? existingProperties = null;

        // A rule already present keeps its first property list, and the new copy is dropped.
        if (!_dictRule2Properties.TryGetValue(newRule, out existingProperties))
        {
            _dictRule2Properties[newRule] = relevantPropertyNames;
        }
    }
}
