/*
 * Graph-triggered rule base that warns when a device of the given type has no value in its filter
 * property, by default "OrdNmb_Basetype". When decides whether a change set concerns such devices,
 * and Then collects those devices and writes one result per device to the status calculation
 * service. A null change set stands for a full recalculation: When answers true and the whole
 * graph is scanned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;

namespace Desktop.Converter.Infrastructure.Rules.Common;

public abstract class EmptyConverterRuleBase : IGraphTriggeredRule
{
    public abstract string Name { get; }
    public abstract Guid RuleId { get; }
    protected virtual string FilterProperty { get; } = "OrdNmb_Basetype";
    protected abstract string DeviceTypeId { get; } // DevicetypeGuid
    protected abstract string TitleId { get; }
    protected abstract string MessageId { get; }

    /// <returns>Returns true if there is an interesting part of the graph changeSet to calculate anything</returns>
    public bool When(GraphChangeSet changeSet)
    {
        if (changeSet is null)
        {
            return true;
        }

        // Creation of a matching device counts whatever its properties are. A change counts only
        // when it touches FilterProperty, so edits to other properties never trigger the rule.
        var created = changeSet.CreatedDevices.Any(change => change.DeviceType.DeviceTypeId == DeviceTypeId);
        var changed = changeSet.DeviceChanges.Any(change => change.Device.DeviceType.DeviceTypeId == DeviceTypeId &&
                                                            change.PropertyName == FilterProperty);
        return created || changed;
    }

    /// <param name="statusCalculationService">StatusCalculationservice, with the statuscalculation method to update the calc status</param>
    public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
    {
        var relevantDevicesIds = GetRelevantDevices(graph, changeSet);
        Update(statusCalculationService, relevantDevicesIds);
    }

    private ISet<IReadOnlyDevice> GetRelevantDevices(IReadOnlyGraph graph, GraphChangeSet changeSet)
    {
        // A set is used, so a device that is both created and changed in one change set is updated
        // once, as far as the device objects compare equal.
        ISet<IReadOnlyDevice> relevantDevices = new HashSet<IReadOnlyDevice>();
        if (changeSet is null)
        {
            // Without a change set, every device of the type in the graph is re-evaluated.
            var relevantDevicesFromGraph = graph.GetDevices().Where(device => device.DeviceType.DeviceTypeId == DeviceTypeId);
            foreach (var device in relevantDevicesFromGraph)
            {
                relevantDevices.Add(device);
            }
        }
        else
        {
            var createdDevices = changeSet.CreatedDevices.Where(device => device.DeviceType.DeviceTypeId == DeviceTypeId);
            foreach (var device in createdDevices)
            {
                relevantDevices.Add(device);
            }

            var changedDevices = changeSet.DeviceChanges.Where(device => device.Device.DeviceType.DeviceTypeId == DeviceTypeId &&
                                                                         device.PropertyName == FilterProperty);
            foreach (var device in changedDevices)
            {
                relevantDevices.Add(device.Device);
            }
        }

        return relevantDevices;
    }

    private void Update(IStatusCalculationService statusCalculationService, IEnumerable<IReadOnlyDevice> devices)
    {
        foreach (var device in devices)
        {
            // A missing or empty value gives a Warning with MessageId. Any other value gives Info
            // with the same title and an empty message, so each visited device receives a result
            // either way.
            var inputBasetype = SerializationHelperCommons.RestoreString(device, FilterProperty);

            var title = TitleId;
            var message = "";
            CalculationResultType calculationResultType = CalculationResultType.Info;
            if (string.IsNullOrEmpty(inputBasetype))
            {
                message = MessageId;
                calculationResultType = CalculationResultType.Warning;
            }

            var tstCalculationResult = new TstCalculationResult(title, message, calculationResultType);

            statusCalculationService.UpdateResult(device.Id, RuleId, tstCalculationResult);
        }
    }
}
