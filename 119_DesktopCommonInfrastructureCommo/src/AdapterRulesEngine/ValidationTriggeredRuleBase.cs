/*
 * Base for storage-triggered rules that turn a per-object validation state into a status result.
 * When accepts every null change set and otherwise defers to StorageChangeHelper. Then picks the
 * business object ids to check and hands them to UpdateRelevantBusinessObjectResult. On a null
 * pass these are all graph devices and extensible groups of the rule's types; otherwise they are
 * the ids StorageChangeHelper extracts from the changes. That method asks the subclass for each
 * object's ValidationState and records either a pending flag or a built result under RuleId.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Cyravex.Plugin;

using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;

using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;

#endregion

namespace Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

[DebuggerDisplay("{Name}")]
public abstract class ValidationTriggeredRuleBase : IStorageTriggeredRule
{
    public abstract string Name
    {
        get;
    }

    /// <summary>
    /// Read only in the null-change full scan, where each Guid's string form is compared with a
    /// device's type id.
    /// </summary>
    public abstract Guid[]          DeviceorGroupTypeGuid
    {
        get;
    }

    /// <summary>
    /// Read only in the full scan, where extensible groups whose Type equals it are included.
    /// </summary>
    public abstract ExtensibleGroupType? ExtGroupType
    {
        get;
    }

    /// <summary>
    /// Key under which pending flags and results are stored with the status service.
    /// </summary>
    public abstract Guid RuleId
    {
        get;
    }

    /// <summary>
    /// Used by When to filter a change set and by Then to extract the affected object ids.
    /// </summary>
    public abstract IReadOnlyList<string> RelevantStoragePropertyNames
    {
        get;
    }

    /// <summary>
    /// Called for each id that exists in the graph; Pending and __Uninitialized__ are then handled
    /// without building a result.
    /// </summary>
    protected abstract ValidationState GetValidationState(IPersistentStorage storage,
                                                          string             businessObjectId);

    /// <summary>
    /// Reached only for states other than Pending and __Uninitialized__.
    /// </summary>
    protected abstract TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage,
                                                                       string             businessObjectId,
                                                                       ValidationState    validationState);

    public bool When(IEnumerable<PersistentStorageChange>? changeSet)
    {
        // Null is the initial pass from the listener's Initialize, so the rule always takes part
        // in it.
        if (null == changeSet)
        {
            return true;
        }

        return StorageChangeHelper.DoChangesContainRelevantChanges(changeSet,
                                                                   null,
                                                                   this.RelevantStoragePropertyNames);
    }

    public void Then(IStatusCalculationService               statusCalculationService,
                     IPersistentStorage                      storage,
                     IReadOnlyGraph                          graph,
                     IEnumerable<PersistentStorageChange>? changeSet)
    {
        IEnumerable<string> relevantObjectsIds;

        if (null == changeSet)
        {
            // A set, so an id is recorded once even if several type Guids match it.
            HashSet<string> relevantObjectsIdsSet = new();

            IEnumerable<IReadOnlyDevice> readOnlyDevices = graph.GetDevices();

            foreach (IReadOnlyDevice device in readOnlyDevices)
            {
                // Guid.ToString() yields the lowercase hyphenated form and == compares ordinally,
                // so a type id stored in another case or format does not match.
                if (this.DeviceorGroupTypeGuid.Any(typeGuid => typeGuid.ToString() == device.DeviceType.DeviceTypeId))
                {
                    relevantObjectsIdsSet.Add(device.Id);
                }
            }

            IEnumerable<IReadOnlyExtensibleGroup> readOnlyExtensibleGroups = graph.GetExtensibleGroups();

            foreach (IReadOnlyExtensibleGroup extensibleGroup in readOnlyExtensibleGroups)
            {
                // Groups are chosen by type alone; DeviceorGroupTypeGuid plays no part here.
                if (extensibleGroup.Type == this.ExtGroupType)
                {
                    relevantObjectsIdsSet.Add(extensibleGroup.Id);
                }
            }

            relevantObjectsIds = relevantObjectsIdsSet;
        }
        else
        {
            relevantObjectsIds =
                StorageChangeHelper.GetRelevantBusinessObjectIds(changeSet,
                                                                 this.RelevantStoragePropertyNames);
        }

        this.UpdateRelevantBusinessObjectResult(statusCalculationService,
                                                storage,
                                                graph,
                                                relevantObjectsIds);
    }

    public virtual void UpdateRelevantBusinessObjectResult(IStatusCalculationService statusCalculationService,
                                                           IPersistentStorage        storage,
                                                           IReadOnlyGraph            graph,
                                                           IEnumerable<string>       relevantBusinessObjectIds)
    {
        // The argument checks sit inside the loop, so an empty id list returns without error even
        // when the service or storage is null.
        foreach (string currentBusinessObjectId in relevantBusinessObjectIds)
        {
            if (null == statusCalculationService)
            {
                throw new ArgumentNullException(nameof(statusCalculationService));
            }

            if (string.IsNullOrEmpty(currentBusinessObjectId))
            {
                throw new ArgumentException("An object ID is needed",
                                            "relevantBusinessObjectId");
            }

            // An id that is neither a device nor a group is skipped, and the remaining ids are
            // still processed.
            if (graph.GetDevice(currentBusinessObjectId) == null && graph.GetExtensibleGroup(currentBusinessObjectId) == null)
            {
                continue;
            }

            // Storage is only checked once an id is known to exist in the graph.
            if (storage == null)
            {
                throw new ArgumentException("Setting an validation state to TST without a storage is not possible");
            }

            ValidationState validationState = this.GetValidationState(storage, currentBusinessObjectId);

            // Pending marks the object as waiting under this rule; __Uninitialized__ falls through
            // both branches and makes no service call.
            if (validationState == ValidationState.Pending)
            {
                statusCalculationService.SetPending(currentBusinessObjectId,
                                                    this.RuleId);
            }
            else if (validationState != ValidationState.__Uninitialized__)
            {
                TstCalculationResult tstCalculationResult =
                    this.CreateTstCalculationResult(storage, currentBusinessObjectId, validationState);

                statusCalculationService.UpdateResult(currentBusinessObjectId,
                                                      this.RuleId,
                                                      tstCalculationResult);
            }
        }
    }

    /// <summary>
    /// Irrelevant counts as Ok, Unknown as inconclusive. Any value not listed here, such as an uninitialized result, throws.
    /// </summary>
    public static CalculationResultType GetTstCalculationResultTypeForValidationResult(ValidationResult validationResult)
    {
        // A static mapping with no state, callable from any subclass or caller.
        switch (validationResult)
        {
            case ValidationResult.Ok:
            case ValidationResult.Irrelevant:
                return CalculationResultType.Ok;

            case ValidationResult.Warning:
                return CalculationResultType.Warning;

            case ValidationResult.Error:
                return CalculationResultType.Error;

            // A check that could not decide (103's cable rules print it as inconclusive).
            case ValidationResult.Unknown:
                return CalculationResultType.Inconclusive;

            // ValidationResult has no Info member (and no Conflict: Error stands for it).

            default:
                throw new ArgumentException("Cannot retrieve a TST calculation result from an uninitialized validation result",
                                            nameof(validationResult));
        }
    }
}
