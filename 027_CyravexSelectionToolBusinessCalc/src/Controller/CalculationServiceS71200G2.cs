/*
 * Computes backplane bus figures for one device type. Width is the sum of the "Width" properties
 * of the modules plugged into the device's racks, leaving out power supplies. Current is the sum
 * of the consumption values of the filtered modules in the first rack only. Both read properties
 * through ProductService by article number and total them with CalculationHelper's summing
 * methods.
 */
namespace Cyravex.SelectionTool.Business.Calculation.Controller;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Shared.Units;

using static Cyravex.SelectionTool.Business.Calculation.CalculationHelper;

public class CalculationServiceS71200G2(IProductService productService, ICpuLoadCalculatorFactory cpuLoadCalculatorFactor)
    : CalculationServiceS71200Base(productService, cpuLoadCalculatorFactor)
{
    protected override string DeviceTypeName => "S7_1200_G2";

    protected override CalculationResult CalculateBackplaneBusWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        // A module is skipped if any of its article group names is in this list.
        List<string> noBackplaneModules = ["PowerSupply"];

        return CalculateTotalSumFromPropertiesInDouble(
            currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph)
                .Where(module => !ProductService.GetArticleGroupNames(module.Mlfb)
                    .Any(noBackplaneModules.Contains))
                .Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Width")),
            Unit.Meter);
    }

    protected override CalculationResult CalculateBackplaneBusCurrentCurrent(Device device, ISolutionGraph solutionGraph)
    {
        var firstRack = solutionGraph.GetRacks(device)
            .FirstOrDefault();

        // With no rack, the result is a null ampere value, not zero.
        if (firstRack == null)
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));

        // Each module adds exactly one entry. It uses the backplane-bus current if present, else
        // the maximum value, else a null ampere value.
        var currents = GetAllFilteredArticlesInRack(device, solutionGraph, firstRack)
            .Select(module => (ProductService.GetArticlePropertyValue(module.Mlfb, "CurrentConsumptionBackplaneBus") ??
                               ProductService.GetArticlePropertyValue(module.Mlfb, "CurrentConsumptionMaxBackplaneBus") ??
                               ValueWithUnit.CreateNull(Unit.Ampere)))
            .ToList();

        // The sum uses the first entry's unit. An empty list returns a null result.
        return currents.Any() ? CalculateTotalSumFromPropertiesInInt(currents, currents.First().Unit) : new(ValueWithUnit.CreateNull(Unit.Ampere));
    }
}
