/*
 * Provides shared triggering and data access for graph-triggered rules that check the stored
 * product options of an axis. When fires on a created extensible group, or on a change to a
 * gearbox, motor or frequency-converter options property. GetAxisIds turns the same change set
 * into the axis ids a derived Then should process. TryGetAllPossibleOptions reads the three
 * JSON-serialized option lists from an axis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons.Axis;

namespace Desktop.Axis.Infrastructure.Rules;

public abstract class PossibleSolutionRuleBase : IGraphTriggeredRule
{
    public abstract Guid RuleId { get; }
    public abstract string Name { get; }

    public abstract void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet? changeSet);

    public bool When(GraphChangeSet? changeSet)
    {
        if (changeSet == null)
            return false;

        return changeSet.CreatedGroups.OfType<IReadOnlyExtensibleGroup>().Any() ||
               changeSet.GroupChanges.Any(IsStartsWithCriteria);
    }

    protected static bool TryGetAllPossibleOptions(IReadOnlyPropertyContainer axis,
        out IList<PossibleOptionBase> gearboxOptions, out IList<PossibleOptionBase> motorOptions,
        out IList<PossibleOptionBase> freqConvOptions)
    {
        // A missing string becomes an empty list but makes the method return false, so a caller
        // can tell an unset list from a stored empty one.
        var gearboxOptionsString = axis.RestoreString("GearboxOptions");
        var motorOptionsString = axis.RestoreString("MotorOptions");
        var freqConvOptionsString = axis.RestoreString("FrequencyConverterOptions");

        gearboxOptions = gearboxOptionsString is null ? new List<PossibleOptionBase>() : JsonConvert.DeserializeObject<List<PossibleOptionBase>>(gearboxOptionsString)!;
        motorOptions = motorOptionsString is null ? new List<PossibleOptionBase>() : JsonConvert.DeserializeObject<List<PossibleOptionBase>>(motorOptionsString)!;
        freqConvOptions = freqConvOptionsString is null ? new List<PossibleOptionBase>() : JsonConvert.DeserializeObject<List<PossibleOptionBase>>(freqConvOptionsString)!;

        return gearboxOptionsString is not null && motorOptionsString is not null && freqConvOptionsString is not null;
    }

    protected static string[] GetAxisIds(GraphChangeSet changeSet)
    {
        var returnValue = Enumerable.Empty<string>();
        //if there is a new axis, we must use this one
        if (changeSet.CreatedGroups.Count > 0)
        {
            // Only created groups of AxisGroupType count, and option changes in the same change
            // set are then ignored; a change set that creates only non-axis groups yields no ids.
            returnValue = changeSet.CreatedGroups
                .OfType<IReadOnlyExtensibleGroup>()
                .Where(c => c.Type is AxisGroupType)
                .Select(c => c.Id);
        }
        //otherwise the possible options will change
        else if (changeSet.GroupChanges.Count > 0)
        {
            // Changed groups are not filtered by group type here.
            returnValue = changeSet.GroupChanges
                .Where(IsStartsWithCriteria)
                .Select(c => c.Group.Id);
        }

        // Distinct collapses an axis reported by several properties, for example when
        // GearboxOptions and MotorOptions changed together.
        return returnValue.Distinct().ToArray();
    }

    /// <summary>
    /// This is a prefix match, so any property name beginning with one of the three keys counts.
    /// </summary>
    private static bool IsStartsWithCriteria(GroupChange change) => change.PropertyName.StartsWith("GearboxOptions") || change.PropertyName.StartsWith("MotorOptions") || change.PropertyName.StartsWith("FrequencyConverterOptions");
}
