/*
 * Sets Max4ExtendedOrAdvancedOnOneLineError for the first line that has four or more Extended or
 * Advanced axes and breaks an axis-count rule. Axes are gathered from motor module or frequency
 * converter endpoints, and more than five of them is an error. Exactly five is rejected if the
 * endpoint chosen by its lowest safety category is an invalid DMM, or if even that lowest category
 * is Extended or Advanced. Five on a line with a booksize line module is also rejected. Each error
 * returns at once, skipping the remaining lines.
 */
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Validation.Commons.Topology;

namespace Shared.DQ.DomainServices.Validation.SinamicsS120.Topology;

public sealed class Max4ExtendedOrAdvancedSafetyOnOneLine : PipeBase<TopologyValidationPipeInput, TopologyValidationPipeResult>
{
    private const int OperatableAxisCount = 5;

    protected override TopologyValidationPipeResult HandleRequest(TopologyValidationPipeInput input, TopologyValidationPipeResult prevResult)
    {
        if (input == null || input.ActualLines == null)
        {
            return prevResult;
        }

        foreach (DriveCliqLine line in input.ActualLines)
        {
            // motorModules and axes are lazy queries, re-evaluated by every Count and MinBy below.
            var motorModules = line.Endpoints
                .Where(ep => ep.EndpointDevice.IsMotorModuleOrFrequencyConverter());

            var axes = motorModules.SelectMany(c => c.GetAxes());

            // Lines with three or fewer Extended or Advanced axes skip every rule below.
            if (axes.Count(axis => axis.SafetyCategory.IsExtendedOrAdvanced()) >= 4)
            {
                var axisCount = axes.Count();

                if (axisCount == OperatableAxisCount)
                {
                    // Picks the endpoint whose smallest axis safety category is lowest in the
                    // enum's ordering.
                    var mostlyUsedDriveObjectInLine = motorModules.MinBy(c => c.GetAxes().Min(axis => axis.SafetyCategory));

                    if (mostlyUsedDriveObjectInLine.EndpointDevice == EndpointDevice.DMM
                        && !IsValidDoubleMotorModule(mostlyUsedDriveObjectInLine))
                    {
                        prevResult.ValidationFlags.Max4ExtendedOrAdvancedOnOneLineError = true;
                        return prevResult;
                    }

                    // Reached by a non-DMM or a valid DMM: if the chosen endpoint's lowest
                    // category is still Extended or Advanced, the line is rejected.
                    if (mostlyUsedDriveObjectInLine.GetAxes().Min(axis => axis.SafetyCategory).IsExtendedOrAdvanced())
                    {
                        prevResult.ValidationFlags.Max4ExtendedOrAdvancedOnOneLineError = true;
                        return prevResult;
                    }
                }
                else if (axisCount > OperatableAxisCount)
                {
                    prevResult.ValidationFlags.Max4ExtendedOrAdvancedOnOneLineError = true;
                    return prevResult;
                }

                // More than five axes already returned above, so only exactly five reach this
                // branch; fewer skip it.
                if (axisCount >= OperatableAxisCount)
                {
                    if (line.CheckFlags(flags => flags.HasBooksizeLineModule))
                    {
                        prevResult.ValidationFlags.Max4ExtendedOrAdvancedOnOneLineError = true;
                        return prevResult;
                    }
                }
            }
        }

        return prevResult;
    }

    /// <summary>
    /// True only for exactly two axes where one is Extended or Advanced and the other is None or
    /// Basic. Example: Master Extended with Slave Basic gives true; both Extended gives false; any
    /// count other than two gives false.
    /// </summary>
    private static bool IsValidDoubleMotorModule(DriveCliqEndpoint dmm)
    {
        AxesForDriveCliq axes = dmm.GetAxes();

        if (axes.Count != 2)
        {
            return false;
        }
        else
        {
            SafetyCategory firstSafetyCategory = axes.Master.SafetyCategory;
            SafetyCategory secondSafetyCategory = axes.Slave.SafetyCategory;

            return (firstSafetyCategory.IsExtendedOrAdvanced() && secondSafetyCategory.IsNoneOrBasic())
                || (secondSafetyCategory.IsExtendedOrAdvanced() && firstSafetyCategory.IsNoneOrBasic());
        }
    }
}
