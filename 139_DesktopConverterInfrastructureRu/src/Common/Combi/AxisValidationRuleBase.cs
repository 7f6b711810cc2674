/*
 * An abstract base for sizer rules that turns stored axis validation data into one status entry
 * per configured rule id. UpdateRelevantBusinessObjectResult walks the given ids and reads each
 * object's stored integer state through GetValidationState. Depending on that state, it marks
 * every rule id pending, does nothing, or asks CreateTstCalculationResults to build results from
 * the stored AxisValidationStatus. Subclasses supply the map from slot type to rule id and
 * CheckValue, which turns one status item into a title, message and result type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.LineModule;

using Cyravex.Plugin;

using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.LineModule.Validation;

namespace Desktop.Converter.Infrastructure.Rules.Common.Combi;

public abstract class AxisValidationRuleBase : ValidationTriggeredRuleBase
{
    /// <summary>
    /// Keys select which stored status items are used, and values are the rule ids passed to the
    /// status service when setting pending or updating results.
    /// </summary>
    protected internal abstract IDictionary<CombiSlotType, Guid> RelevantRuleIds
    {
        get;
    }

    /// <summary>
    /// Called only for a rule whose slot type has a matching status item; the returned tuple
    /// becomes that rule id's TstCalculationResult.
    /// </summary>
    public abstract (string Title, string Message, CalculationResultType Type) CheckValue(AxisValidationStatusItem statusItem);


    /// <summary>
    /// Restricts the rule to the sizer device type.
    /// </summary>
    public override Guid[] DeviceorGroupTypeGuid => [ LineModuleDeviceType.SizerDeviceTypeId ];

    public override string Name => GetType().Name;

    public override ExtensibleGroupType ExtGroupType => null;

    /// <summary>
    /// only gets called in Converter => this TST item displays / contains all checks
    /// </summary>
    public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { "AxisValidationValidationState_LM" };

    /// <summary>
    /// The single-result hook always yields an empty result of type None; real results come from
    /// CreateTstCalculationResults.
    /// </summary>
    protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage,  string businessObjectId, ValidationState validationState) => new(string.Empty, string.Empty, CalculationResultType.None);

    protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
    {
        // Uses the first name in RelevantStoragePropertyNames. The int cast is unchecked, so a
        // stored number matching neither Pending nor Undefined reaches the default branch of the
        // switch below.
        if (!storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int validationState))
        {
            // no validation result has been stored => probably not a LineModule device or no rules have been executed yet
            return ValidationState.Undefined;
        }

        return(ValidationState)validationState;
    }

    public override void UpdateRelevantBusinessObjectResult(
        IStatusCalculationService statusCalculationService,
        IPersistentStorage storage,
        IReadOnlyGraph graph,
        IEnumerable<string> relevantBusinessObjectIds)
    {
        // Argument checks sit inside the loop. An empty id list returns without checking
        // statusCalculationService or storage, and an exception on a later id leaves the earlier
        // ids already updated.
        foreach(string obj_id in relevantBusinessObjectIds)
        {
            if(statusCalculationService == null)
            {
                throw new ArgumentNullException(nameof(statusCalculationService));
            }

            if(string.IsNullOrEmpty(obj_id))
            {
                throw new ArgumentException("An object ID is needed", "relevantBusinessObjectId");
            }

            if(graph.GetDevice(obj_id) == null &&
                graph.GetExtensibleGroup(obj_id) == null)
            {
                // An id that is neither a device nor an extensible group is skipped; the
                // following ids are still processed.
                continue;
            }

            // Storage is checked after the graph lookup, so an id unknown to the graph is skipped
            // even when storage is null.
            if(storage == null) // Storage fehlt!
            {
                throw new ArgumentException("Setting an validation state to TST without a storage is not possible");
            }

            // check if object has validation property
            if(GetValidationState(storage, obj_id) is var validationState)
            {
                // The `is var` pattern always matches, so this switch runs for every id found in
                // the graph.
                switch (validationState)
                {
                    // case: Page / object data changed => mark status bars / TST as pending
                    case ValidationState.Pending:
                        foreach (var ruleId in RelevantRuleIds)
                        {
                            // Pending marks each configured rule id without reading any stored
                            // results.
                            statusCalculationService.SetPending(obj_id, ruleId.Value);
                        }
                        break;

                    case ValidationState.Undefined:
                        break;

                    // device has some relevance for TST => proceed and update rules
                    default:
                        var tstResults = this.CreateTstCalculationResults(storage, obj_id, validationState);
                        foreach (var tstResult in tstResults)
                        {
                            statusCalculationService.UpdateResult(obj_id, tstResult.Key, tstResult.Value);
                        }
                        break;
                }
            }
        }
    }

    internal IEnumerable<KeyValuePair<Guid, TstCalculationResult>> CreateTstCalculationResults(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
    {
        var result_entries = new List<KeyValuePair<Guid, TstCalculationResult>>();

        const string property = "AxisValidationValidationResult_LM";

        // check if storage contains validation results
        if(storage.TryGetValue(businessObjectId, property, out AxisValidationStatus? axisStatus))
        {
            // produce TstCalculationResults out of the validations
            var axisValidationStatusItems = axisStatus.AxisValidationStatusList;

            // Only items whose slot type is a key of RelevantRuleIds are kept. Find takes the
            // first match, so a second item with the same slot type is ignored.
            List<CombiSlotType> relevantSlotTypes = RelevantRuleIds.Select(x => x.Key).ToList();
            List<AxisValidationStatusItem> relevantAxisValidationStatusItems = axisValidationStatusItems
                                                                              .Where(x => relevantSlotTypes.Contains(x.SlotType))
                                                                              .ToList();

            foreach(var ruleId in RelevantRuleIds)
            {
                AxisValidationStatusItem axisValidationStatusItem = relevantAxisValidationStatusItems.Find(x => x.SlotType == ruleId.Key);

                if(axisValidationStatusItem != null)
                {
                    var value = CheckValue(axisValidationStatusItem);
                    result_entries.Add(new(ruleId.Value, new TstCalculationResult(value.Title, value.Message, value.Type)));
                }
                else // validation with Id not found
                {
                    // A rule whose slot has no item still gets an empty None result. For example,
                    // slots A and B with a stored item only for A give two entries: CheckValue's
                    // result for A and an empty None for B.
                    result_entries.Add(new(ruleId.Value, new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.None)));
                }
            }
        }
        // no validation result has been stored => create TST message with an information, that no validation was performed yet
        else
        {
            // Without stored status, every rule id gets an empty None result, so each path returns
            // one entry per RelevantRuleIds entry.
            foreach (var ruleId in RelevantRuleIds)
            {
                result_entries.Add(new(ruleId.Value, new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.None)));
            }
        }

        return result_entries;
    }
}
