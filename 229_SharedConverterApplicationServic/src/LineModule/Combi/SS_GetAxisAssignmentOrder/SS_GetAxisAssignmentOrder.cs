/*
 * Orders a Combi's axes for assignment to its six positions. JobFunction gives each axis one
 * current: the motor's effective current, else the required current, else the converter's rated
 * current, falling back to the rating of the Combi module that matches the axis's slot type. It
 * then sorts the axes by that current. GetResultByLargerAxesReordered puts up to two axes that
 * exceed the largest Feed1 rating into the last two positions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.LineModule.ProductData.Combi;
using Shared.Converter.DomainServices.Interfaces.Common;
using Siemens.Sizer.Significance;

namespace Shared.Converter.ApplicationServices.LineModule.Combi.SS_GetAxisAssignmentOrder;

/// <summary>
/// Implementation of <see cref="ISS_GetAxisAssignmentOrder"/>
/// </summary>
public class SS_GetAxisAssignmentOrder : ServiceBase<AxisAssignmentOrderInput, AxisAssignmentOrderResult>, ISS_GetAxisAssignmentOrder
{
    #region ctors

    /// <summary>
    /// Requests run at normal priority, and MaxRequestTableSize is handed to the base service.
    /// </summary>
    public SS_GetAxisAssignmentOrder(IServiceInfrastructure serviceInfrastructure)
        : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
    {
    }

    #endregion

    #region Methods

    /// <inheritdoc />
    protected override AxisAssignmentOrderResult JobFunction(AxisAssignmentOrderInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        // Check input parameters
        if (!CheckInputParameters(input))
        {
            // An input that is null or has no axes yields an empty order and no exception.
            return new AxisAssignmentOrderResult([]);
        }

        // Cast throws if any returned line module is not a CombiProductData.
        var selectedCombis = input.LineModuleData.GetLineModules(null, true).Cast<CombiProductData>();

        // This is null when no module has the input's order number, so slot-type fallbacks then
        // give null.
        var selectedCombi = selectedCombis.FirstOrDefault(x => x.GeneralData.OrderNumber == input.OrderNumber);

        // Get the (EffectiveCurrent or RatedCurrent) of each axis of the (CUA32,FEED) and store it in a list
        List<KeyValuePair<string, double?>> axesEffectiveCurrentsOrRatedCurrent = [];

        // The loop adds exactly one entry per input axis, with a null current if no source gives a
        // value.
        foreach (var (axisName, orderInfo) in input.Axes)
        {
            double? effectiveCurrentOrRatedCurrent = null;
            var effectiveCurrent = this.GetEffectiveCurrent(orderInfo, cancelToken);
            // A missing calculator gives null for all three currents.
            var (requiredCurrent, convertorRatedCurrent, _) = orderInfo.ConverterDimensioningCalculator?.GetCurrents(cancelToken) ?? (null, null, null);

            if (!convertorRatedCurrent.HasValue)
            {
                // The rated current is filled in from the Combi here, but it is only used below if
                // neither the effective nor the required current exists.
                convertorRatedCurrent = GetAdjustedRatedCurrentFromCombiSlotType(orderInfo.CombiSlotType, selectedCombi);
            }

            if (effectiveCurrent.HasValue)
            {
                effectiveCurrentOrRatedCurrent = effectiveCurrent.Value;
            }
            else if (requiredCurrent.HasValue)
            {
                effectiveCurrentOrRatedCurrent = requiredCurrent.Value;
            }
            else if (convertorRatedCurrent.HasValue)
            {
                effectiveCurrentOrRatedCurrent = convertorRatedCurrent.Value;
            }

            // The pair is keyed by axis name so the sorted order can be returned as names.
            axesEffectiveCurrentsOrRatedCurrent.Add(new KeyValuePair<string, double?>(axisName, effectiveCurrentOrRatedCurrent));
        }

        // Return the names of the axes in the descending ordered collection based on the effectiveCurrent

        // Sort the axes list by the RatedCurrent(or EffectiveCurrent) and put by position
        var axesOrdered = axesEffectiveCurrentsOrRatedCurrent.OrderByDescending(x => x.Value);
        // The threshold is the largest Feed1 (module 2) rating across all selected Combis, not
        // just the matched one.
        var axesSorted = GetResultByLargerAxesReordered(axesOrdered, selectedCombis.Max(x => x.CombiCombinationsData.CombiMotorModule2.RatedCurrent));
        return new AxisAssignmentOrderResult(axesSorted);
    }

    private IEnumerable<string> GetResultByLargerAxesReordered(IOrderedEnumerable<KeyValuePair<string, double?>> axes, SZDouble largestFeed1RatedCurrent)
    {
        // The largest axis always takes position 1.
        var position1Feed = new List<KeyValuePair<string, double?>> { axes.FirstOrDefault() };
        // Except compares whole name/current pairs and also drops duplicate pairs.
        var remainedAxes = axes.Except(position1Feed);

        // A null current never exceeds the threshold, so null-valued axes are never counted as
        // large.
        var largeAxes = remainedAxes.Where(x => x.Value > largestFeed1RatedCurrent.Value).Take(2);
        var leftAxes = remainedAxes.Except(largeAxes);

        var position1Axis = position1Feed.ElementAtOrDefault(0).Key;
        var position2Axis = leftAxes.ElementAtOrDefault(0).Key;
        var position3Axis = leftAxes.ElementAtOrDefault(1).Key;
        var position4Axis = leftAxes.ElementAtOrDefault(2).Key;

        // Example with threshold 10 and axes A=30, B=20, C=12, D=8, E=5: position 1 is A, B and C
        // are large, and the left axes are D and E. The order becomes A, D, E, null, B, C.
        var position5Axis = largeAxes.ElementAtOrDefault(0).Key ?? leftAxes.ElementAtOrDefault(3).Key;
        // When no second large axis exists, this takes the next left axis that position 5 did not
        // already use.
        var position6Axis = largeAxes.ElementAtOrDefault(1).Key ?? (position5Axis == leftAxes.ElementAtOrDefault(3).Key ? leftAxes.ElementAtOrDefault(4).Key : leftAxes.ElementAtOrDefault(3).Key);
        // The result always has six entries, and unfilled positions hold null names.
        return [position1Axis, position2Axis, position3Axis, position4Axis, position5Axis, position6Axis];
    }

    /// <summary>
    /// Get the effective current of the current order info
    /// </summary>
    /// <param name="orderInfo">Order info with all the needed data to calculate the effective current</param>
    /// <param name="cancelToken">Cancel token</param>
    /// <returns>Effective current</returns>
    private double? GetEffectiveCurrent(AxisAssignmentOrderInfo orderInfo, CancellationToken cancelToken)
    {
        // Without a motor module or its calculated voltages, there is no effective current.
        var converterData = orderInfo.MotorModuleData?.GetCalculatedVoltages();
        if (converterData == null) { return null; }

        // Get the motor currents
        var motorCurrents = orderInfo.MotorData?.GetMotorCurrentsForTerminalVoltage(
                            converterData.TerminalVoltage,
                            orderInfo.MotorModuleData.GetSelectedConverterSeriesId(),
                            converterData.DcLinkVoltage,
                            cancelToken);

        // A missing motor or missing motor currents both lead to a null result, so the caller
        // falls back to the required or rated current.
        if (motorCurrents == null) { return null; }

        // Get the required currents
        return motorCurrents.EffectiveCurrent;
    }

    // Get the adjusted rated current from the CombiSlotType
    private double? GetAdjustedRatedCurrentFromCombiSlotType(CombiSlotType type, CombiProductData selectedCombi)
    {
        // Spindle maps to module 1 and Feed1 to Feed3 map to modules 2 to 4. Module 4 may be
        // absent, and any other slot type gives null.
        return type switch
        {
            CombiSlotType.Spindle => selectedCombi?.CombiCombinationsData.CombiMotorModule1.RatedCurrent.Value,
            CombiSlotType.Feed1 => selectedCombi?.CombiCombinationsData.CombiMotorModule2.RatedCurrent.Value,
            CombiSlotType.Feed2 => selectedCombi?.CombiCombinationsData.CombiMotorModule3.RatedCurrent.Value,
            CombiSlotType.Feed3 => selectedCombi?.CombiCombinationsData.CombiMotorModule4?.RatedCurrent.Value,
            _ => null,
        };
    }

    private static bool CheckInputParameters(AxisAssignmentOrderInput input)
    {
        // Requires a non-null input with at least one axis.
        return input is { Axes: not null } && input.Axes.Any();
    }
    #endregion

    #region Fields
    /// <summary>
    /// Passed to the base service constructor as its request table size.
    /// </summary>
    private const int MaxRequestTableSize = 10;
    #endregion
}
