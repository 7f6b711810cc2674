/*
 * Base for status rules driven by a boolean flag in persistent storage. When decides whether a
 * storage change batch concerns the flag, and Then writes one status result per relevant business
 * object to the status calculation service under RuleId. A null change set means a full refresh
 * over every device of a listed type and every extensible group of ExtGroupType. Only the first
 * entry of RelevantStoragePropertyNames serves as the flag key.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

/// <summary>
/// Add base class for logical checking rules (status)
/// Flag triggered rule base.
/// </summary>
[DebuggerDisplay("{" + nameof(Name) + "}")]
public abstract class FlagTriggeredRuleBase : IStorageTriggeredRule, IStatusRuleBase
{
    public abstract string Name { get; }
    public abstract Guid[] DeviceorGroupTypeGuid { get; }
    public abstract ExtensibleGroupType ExtGroupType { get; }
    public abstract Guid RuleId { get; }
    /// <summary>
    /// Only the first entry is read, by When and Then; indexing it throws when the list is empty.
    /// </summary>
    public abstract IReadOnlyList<string> RelevantStoragePropertyNames { get; }

    protected abstract CalculationResultType Status { get; }
    protected abstract string Title { get; }
    protected abstract string Description { get; }

    protected virtual string GetDescription(IPersistentStorage storage, string relevantBusinessObjectId) => Description;
    public bool When(IEnumerable<PersistentStorageChange>? changeSet)
    {
        // A null batch always qualifies, matching the full refresh in Then.
        if (changeSet == null)
        {
            return true;
        }
        else
        {
            return StorageChangeHelper.DoChangesContainRelevantChanges(changeSet, null, new List<string>(1) { RelevantStoragePropertyNames[0] });
        }
    }

    public void Then(IStatusCalculationService statusCalculationService, IPersistentStorage storage, IReadOnlyGraph graph, IEnumerable<PersistentStorageChange>? changeSet)
    {
        IEnumerable<string> relevantBusinessObjectIds;
        //When change ALL on milestone load/save/others we need to update all  
        if (changeSet == null)
        {
            // The set keeps each id once, so no object is updated twice in a refresh.
            HashSet<string> allOffshoreSolutionHsa = [];

            foreach (IReadOnlyDevice device in graph.GetDevices())
            {
                // Device type ids are compared with each GUID's default string form.
                if (DeviceorGroupTypeGuid.Any(typeGuid => typeGuid.ToString() == device.DeviceType.DeviceTypeId))
                {
                    allOffshoreSolutionHsa.Add(device.Id);
                }
            }

            foreach (IReadOnlyExtensibleGroup group in graph.GetExtensibleGroups())
            {
                if (group.Type == ExtGroupType)
                {
                    allOffshoreSolutionHsa.Add(group.Id);
                }

            }
            relevantBusinessObjectIds = allOffshoreSolutionHsa;
        }
        else
        {
            relevantBusinessObjectIds = StorageChangeHelper.GetRelevantBusinessObjectIds(changeSet, new List<string>(1) { RelevantStoragePropertyNames[0] });
        }

        // The argument checks sit inside the loop, so with no relevant ids nothing is validated
        // and nothing is thrown.
        foreach (string relevantBusinessObjectId in relevantBusinessObjectIds)
        {
            if (statusCalculationService == null)
            {
                throw new ArgumentNullException(nameof(statusCalculationService));
            }

            if (string.IsNullOrEmpty(relevantBusinessObjectId))
            {
                throw new ArgumentException("An object ID is needed", nameof(relevantBusinessObjectId));
            }

            if (storage == null)
            {
                throw new ArgumentNullException("Setting an validation state to TST without a storage is not possible");
            }

            string title = Title;
            string status = string.Empty;
            CalculationResultType calculationResultType = default;

            // A flag stored as true gives Status and the description, while a missing or false value
            // writes an empty result of the default type and so clears the status.
            if (storage.TryGetValue(relevantBusinessObjectId, RelevantStoragePropertyNames[0], out bool checkActivated) && checkActivated)
            {
                status = GetDescription(storage, relevantBusinessObjectId);
                calculationResultType = Status;
            }

            // The title is written in both cases; only the status text and result type follow the
            // flag.
            statusCalculationService.UpdateResult(relevantBusinessObjectId, RuleId, new TstCalculationResult(title, status, calculationResultType));
        }
    }
}
