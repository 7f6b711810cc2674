/*
 * Graph-triggered rule base that attaches the same continuous-operation Info hint to every created
 * or changed device of a given type. When checks the change set by the parsed type Guid, and Then
 * writes the fixed title and message for each affected device id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.Converter.Infrastructure.Rules.Common;

public abstract class HintLowOutputFrequencyRuleBase : IGraphTriggeredRule
{
    public string Name => GetType().Name;
    public abstract Guid RuleId { get; }

    protected abstract string DeviceTypeId { get; }                                     // DevicetypeGuid
    
    protected string TitleId => "ID_Converter_Info_ContinuousOperation_Title";
    protected string MessageId => "ID_Converter_Info_ContinuousOperation";

    /// <returns>Returns true if there is an interesting part of the graph changeSet to calculate anything</returns>
    public bool When(GraphChangeSet? changeSet)
    {
        // With no change set the rule stays inactive, so Then relies on receiving a non-null
        // change set.
        if (changeSet == null)
        {
            return false;
        }

        // Guid.Parse throws FormatException if DeviceTypeId is not a valid Guid string.
        var parsedDeviceTypeGuid = Guid.Parse(DeviceTypeId);

        return changeSet.IsDeviceCreated(parsedDeviceTypeGuid) ||
               changeSet.IsDeviceChanged(parsedDeviceTypeGuid);
    }

    internal List<string> GetAffectedDeviceIds(GraphChangeSet changeSet)
    {
        var affectedDevices = new List<IReadOnlyDevice>();

        affectedDevices.AddRange(changeSet.CreatedDevices.Where(x => x.DeviceType.DeviceTypeId.Equals(DeviceTypeId)));
        // A device that is both created and changed appears twice in the list, so it receives the
        // same Info result twice.
        affectedDevices.AddRange(changeSet.DeviceChanges.Where(x => x.Device.DeviceType.DeviceTypeId.Equals(DeviceTypeId)).Select(x => x.Device));

        return affectedDevices.Select(x => x.Id).ToList();
    }

    /// <param name="statusCalculationService">StatusCalculationservice, with the statuscalculation method to update the calc status</param>
    public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
    {
        //Adds the status
        var affectedDeviceIds = GetAffectedDeviceIds(changeSet);
        foreach (var affectedDeviceId in affectedDeviceIds)
        {
            var tstCalculationResult = new TstCalculationResult(TitleId, MessageId, CalculationResultType.Info);
            statusCalculationService.UpdateResult(affectedDeviceId, RuleId, tstCalculationResult);
        }
    }
}
