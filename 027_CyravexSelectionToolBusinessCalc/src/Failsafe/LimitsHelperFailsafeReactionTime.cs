/*
 * Builds the tables that show the failsafe safety reaction time. The summary table holds one
 * total-maximum row. The detailed table breaks the time into input module, optional input bus
 * time, CPU runtime, optional output bus time and output module, plus a cycle-time row when the
 * new failsafe feature mode is active. ShouldRemoveTopic lets callers hide failsafe topics when
 * the racks hold a plain interface module. CreateDetailedDataTableFrom stores the feature service
 * in a static field that FillDetailedDataTable reads afterwards, so that call must come first, and
 * all callers share that field.
 */
using System.Data;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.Failsafe.Features;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Failsafe;

/// <summary>
/// Helper class for took limits - safety reaction time.
/// </summary>
internal static class LimitsHelperFailsafeReactionTime
{
    /// <summary>
    /// Shared static state: overwritten by every CreateDetailedDataTableFrom call and read only by
    /// FillDetailedDataTable. It is null until the first call.
    /// </summary>
    private static IFeatureService? _featureService;

    /// <summary>
    /// Creates the data table (topic value in column value and unit in the second column) 
    /// for the calculation result of failsafe device timing.
    ///  (without header columns) of specified device.
    /// </summary>
    public static DataTable CreateDataTableFrom(IFailsafeDeviceTimingData failsafeTimingData)
    {
        // Summary layout: a text id for the description, then the value with its unit.
        var columns = new[] { "Limits.ModuleDescription", "Limits.SafetyReactionTime.Unit" };

        var table = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);
        
        // Null input yields a table with column headers and no rows.
        if (failsafeTimingData == null)
        {
            return table;
        }

        if (!failsafeTimingData.Valid)
        {
            // Invalid data yields one row of two null string cells, unlike the detailed table,
            // which stays empty.
            return AddEmtyValueRow(table);
        }

        // IsTextId marks the first cell as a translation key rather than literal text.
        table.Rows.Add(new CalculationResult(ValueWithUnit.Create("Limits.SafetyReactionTime.TotalMax", Unit.String)) { IsTextId = true }, new CalculationResult(failsafeTimingData.TotalReactionTimeMax));

        return table;
    }

    /// <summary>
    /// Creates the data table for detailed calculation of failsafe timing of specified device.
    /// </summary>
    public static DataTable CreateDetailedDataTableFrom(IFailsafeDeviceTimingData failsafeTimingData, IFeatureService? featureService = null)
    {
        // Falls back to the global flag service when none is passed, so tests can inject their
        // own.
        _featureService = featureService ?? FeatureFlags.Service;
        
        var columns = new[] { "Limits.OrderNumber", "Limits.SafetyReactionTime", "Limits.SafetyReactionTime.Unit" };

        var table = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);
        
        // Invalid data returns headers only, with no placeholder row.
        if (!failsafeTimingData.Valid)
        {
            return table;
        }
        
        FillDetailedDataTable(table, failsafeTimingData);

        return table;
    }
    
    /// <summary>
    /// Tells whether a topic should be removed from the calculations.
    /// </summary>
    public static bool ShouldRemoveTopic(ISolutionGraph solutionGraph, IProductService productService, Device currentDevice, string topic)
    {
        // Short-circuits, so the rack query runs only for one of the three failsafe topics, and
        // all other topics are never removed.
        return IsFailSafeTopic(topic) && HasIm(solutionGraph, productService, currentDevice);
    }
    
    private static DataTable AddEmtyValueRow(DataTable table)
    {
        table.Rows.Add(new CalculationResult(ValueWithUnit.CreateNull(Unit.String)),
            new CalculationResult(ValueWithUnit.CreateNull(Unit.String)));
        return table;
    }

    private static bool HasIm(ISolutionGraph solutionGraph, IProductService productService, Device currentDevice)
    {
        const string interfaceModulGroupId = "Interfacemodule";

        // An article counts only if it is in the interface-module group and in neither the Cpu nor
        // the ImWithCpu group, e.g. an interface module that is also in ImWithCpu does not trigger
        // removal.
        return currentDevice.GetArticlesPluggedInRacks(solutionGraph)
            .Any(article => productService.IsMemberOfArticleGroup(article.Mlfb, interfaceModulGroupId)
                            && !productService.IsMemberOfArticleGroup(article.Mlfb, "Cpu")
                            && !productService.IsMemberOfArticleGroup(article.Mlfb, "ImWithCpu"));
    }

    private static bool IsFailSafeTopic(string topic)
    {
        // Exact, case-sensitive comparison against the three topic ids.
        return topic == "Limits.SafetyReactionTime" || topic == "Limits.CpuLoad.FailsafeRuntime" ||
               topic == "Limits.CpuLoad.Utilization";
    }

    /// <summary>
    /// Fills in the mlfb, the translated / localized description and the limits value into the specified table.
    /// </summary>
    private static void FillDetailedDataTable(DataTable table, IFailsafeDeviceTimingData deviceData)
    {
        // Rows follow the signal path: input module, input bus, CPU, output bus, output module,
        // then the optional cycle time.
        var maxTimesDescription = ValueWithUnit.Create("Limits.SafetyReactionTime.MaxInput", Unit.String);
        table.Rows.Add(new CalculationResult(ValueWithUnit.Create(deviceData.InputReactionTimeMaxModuleMlfb, Unit.String)),
            new CalculationResult(maxTimesDescription) { IsTextId = true },
            new CalculationResult(deviceData.InputReactionTimeMax));

        // Bus rows appear only when a bus runtime exists; their order-number cell is null because
        // no module is attached.
        if (!deviceData.InputBusRuntime.IsNull)
        {
            var bustime = ValueWithUnit.Create("Limits.SafetyReactionTime.Bustime", Unit.String);
            table.Rows.Add(new CalculationResult(ValueWithUnit.CreateNull(Unit.String)),
                new CalculationResult(bustime) { IsTextId = true },
                new CalculationResult(deviceData.InputBusRuntime));
        }

        var runtime = ValueWithUnit.Create("Limits.SafetyReactionTime.CpuRuntime", Unit.String);
        table.Rows.Add(new CalculationResult(ValueWithUnit.Create(deviceData.CpuMlfb, Unit.String)),
            new CalculationResult(runtime) { IsTextId = true },
            new CalculationResult(deviceData.CpuTotalRuntime));

        if (!deviceData.OutputBusRuntime.IsNull)
        {
            // Reuses the same text id as the input bus row, so only the position in the table
            // tells the two bus rows apart.
            var bustime = ValueWithUnit.Create("Limits.SafetyReactionTime.Bustime", Unit.String);
            table.Rows.Add(new CalculationResult(ValueWithUnit.CreateNull(Unit.String)),
                new CalculationResult(bustime) { IsTextId = true },
                new CalculationResult(deviceData.OutputBusRuntime));
        }

        var maxTimesOutDescription = ValueWithUnit.Create("Limits.SafetyReactionTime.MaxOutput", Unit.String);
        table.Rows.Add(new CalculationResult(ValueWithUnit.Create(deviceData.OutputReactionTimeMaxModuleMlfb, Unit.String)),
            new CalculationResult(maxTimesOutDescription) { IsTextId = true },
            new CalculationResult(deviceData.OutputReactionTimeMax));

        // Relies on CreateDetailedDataTableFrom having set the field. The cycle-time row is added
        // only when the mode equals EnabledMode; DefaultMode or any other mode omits it.
        if (_featureService!.GetMode(NewFailsafeCalculationsFeature.Instance) == NewFailsafeCalculationsFeature.EnabledMode)
        {
            var cycleTime = ValueWithUnit.Create("Limits.SafetyReactionTime.CycleTime", Unit.String);
            table.Rows.Add(new CalculationResult(ValueWithUnit.CreateNull(Unit.String)),
                new CalculationResult(cycleTime) { IsTextId = true },
                new CalculationResult(deviceData.FailsafeCycleTime));
        }
    }
}
