/*
 * Checks that the converters on the two axes of a load-distribution pair carry the same order
 * numbers, and records Ok or Warning for each. When fires if either subclass query,
 * GetAffectedDevices or GetNoLongerLeadingFollowingDevices, yields anything. Then runs both
 * queries again. For each pair it compares the primary article numbers and the remaining article
 * numbers, and writes one shared result to both devices under RuleId. Devices from the second
 * query get Ok, which replaces any earlier warning from this rule.
 */
namespace Desktop.Axis.Infrastructure.Rules.LoadDistribution;

using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Cyravex.Plugin;
using Shared.Common.DomainModel;
using Shared.Common.Infrastructure.Commons;

public abstract class LoadDistributionConverterEqualOrderNumbersRuleBase : IGraphTriggeredRule
{
    public abstract Guid RuleId { get; }

    public abstract string Name { get; }

    public abstract string TitleTextId { get; }

    public abstract string MessageTextId { get; }

    public bool When(GraphChangeSet changeSet)
    {
        if (changeSet == null)
        {
            return false;
        }

        // Any stops at the first element, so each query runs only far enough to decide.
        return GetAffectedDevices(changeSet)
                   .Any() ||
               GetNoLongerLeadingFollowingDevices(changeSet)
                   .Any();
    }

    public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
    {
        ArgumentNullException.ThrowIfNull(statusCalculationService);

        foreach (var (nullableStatusRelevantDevice1, nullableStatusRelevantDevice2) in
                 GetAffectedDevices(changeSet))
        {
            // A pair with no converter on either side has nothing to update.
            if (nullableStatusRelevantDevice1 == null && nullableStatusRelevantDevice2 == null)
            {
                continue;
            }

            // A missing device gives an empty string, so a one-sided pair differs unless the other
            // side also lacks a primary article.
            var dmmMlfbLeading = GetPrimaryDmmMlfb(nullableStatusRelevantDevice1);
            var dmmMlfbFollowing = GetPrimaryDmmMlfb(nullableStatusRelevantDevice2);

            // All article numbers except the primary one; a null device gives an empty sequence.
            // Example: articles A, B, C with primary A give B, C.
            var dmmMlfbDifferenceFromLeading =
                nullableStatusRelevantDevice1?.GetAllArticles()
                    .Select(x => x.Mlfb)
                    .Where(x => x != dmmMlfbLeading) ?? Array.Empty<string>();

            var dmmMlfbDifferenceFromFollowing =
                nullableStatusRelevantDevice2?.GetAllArticles()
                    .Select(x => x.Mlfb)
                    .Where(x => x != dmmMlfbFollowing) ?? Array.Empty<string>();

            // Starts as Ok and is replaced only when a difference is found.
            var result = new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.Ok);
            // The primary numbers are compared directly, and the remaining numbers through
            // SequenceEqualsSafeOrderNoMatters.
            if (dmmMlfbLeading != dmmMlfbFollowing ||
                !dmmMlfbDifferenceFromLeading.SequenceEqualsSafeOrderNoMatters(dmmMlfbDifferenceFromFollowing))
            {
                result = new TstCalculationResult(TitleTextId,
                    MessageTextId,
                    CalculationResultType.Warning);
            }

            // Both present devices get the same result object, so leading and following show one
            // shared state.
            if (nullableStatusRelevantDevice1 != null)
            {
                statusCalculationService.UpdateResult(nullableStatusRelevantDevice1,
                    RuleId,
                    result);
            }

            if (nullableStatusRelevantDevice2 != null)
            {
                statusCalculationService.UpdateResult(nullableStatusRelevantDevice2,
                    RuleId,
                    result);
            }
        }

        // This query runs anew, separate from the loop above.
        foreach (var statusRelevantDevice in GetNoLongerLeadingFollowingDevices(changeSet))
        {
            statusCalculationService.UpdateResult(statusRelevantDevice,
                RuleId,
                new TstCalculationResult(TitleTextId,
                    MessageTextId,
                    CalculationResultType.Ok));
        }
    }

    protected abstract IEnumerable<(IReadOnlyDevice? Leading, IReadOnlyDevice? Following)>
        GetAffectedDevices(GraphChangeSet changeSet);

    protected abstract IEnumerable<IReadOnlyDevice?> GetNoLongerLeadingFollowingDevices(GraphChangeSet changeSet);

    /// <summary>
    /// Returns the first device of the group that is a frequency converter or a motor module, or
    /// null for a null group or when there is none.
    /// </summary>
    protected static IReadOnlyDevice? GetConverterDeviceFromGroup(IReadOnlyGroup? group)
    {
        if (group == null)
        {
            return null;
        }

        return group.GetDevices()
            .FirstOrDefault(device => device.DeviceType.DeviceTypeId ==
                                          FrequencyConverterDeviceType.SizerDeviceTypeId.ToString() ||
                                      device.DeviceType.DeviceTypeId ==
                                      MotorModuleDeviceType.SizerDeviceTypeId.ToString());
    }

    protected static string GetPrimaryDmmMlfb(IReadOnlyDevice? converter)
    {
        if (converter == null)
        {
            return string.Empty;
        }

        // A primary article has isPrimaryArticle equal to "1". If the converter has none, the
        // search moves to the target of its double-motor-module connection whose source is this
        // converter.
        var dmmMlfb =
            converter.GetAllArticles()
                .FirstOrDefault(x => x.GetProperty("isPrimaryArticle") == "1")
            ??
            (converter.GetLogicalConnections(LogicalConnectionGuids
                    .DoubleMotorModuleConnection)
                .FirstOrDefault(x => x.Source.Id == converter.Id)
                ?.Target as IReadOnlyDevice)?.GetAllArticles()
            .FirstOrDefault(x => x.GetProperty("isPrimaryArticle") == "1");

        // With no primary article found the result is empty, which equals another empty result.
        return dmmMlfb?.Mlfb ?? string.Empty;
    }
}
