/*
 * Computes the backplane bus current and the backplane bus width for an S7_1200 device. Both start
 * from the device's first rack and check for the slot named "103". Each then sums article
 * properties that the product service returns for modules in that rack. With no rack, both return
 * a null value carrying their unit. A missing slot 103 yields a null ampere value for current but
 * throws for width.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Controller;

internal class CalculationServiceS71200 : CalculationServiceS71200Base
{
    public CalculationServiceS71200(IProductService productService, ICpuLoadCalculatorFactory? cpuLoadCalculatorFactor) : base(productService, cpuLoadCalculatorFactor)
    {
    }


    protected override CalculationResult CalculateBackplaneBusCurrentCurrent(Device device, ISolutionGraph solutionGraph)
    {
        var rack = solutionGraph.GetRacks(device).FirstOrDefault();
        if (rack == null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
        }
        // Slot 103 serves only as a presence check in this method; the modules summed come from
        // GetAllFilteredArticlesInRack.
        var slot = rack.GetSlot(solutionGraph, s => s.Name == "103");
        if (slot == null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
        }
        var filteredArticles = GetAllFilteredArticlesInRack(device, solutionGraph, rack);
        var currentConsumptions = filteredArticles.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "CurrentConsumptionBackplaneBus")).ToList();
        // The sum takes its unit from the first property value; an empty module list gives a null
        // ampere value.
        return currentConsumptions.Any() ? CalculationHelper.CalculateTotalSumFromPropertiesInInt(currentConsumptions, currentConsumptions.First().Unit) : new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
    }
    protected override string DeviceTypeName => "S7_1200";
    protected override CalculationResult CalculateBackplaneBusWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var rack = solutionGraph.GetRacks(currentDevice).FirstOrDefault();
        if (rack == null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
        }
        var slotCpu = rack.GetSlot(solutionGraph, s => s.Name == "103");
        if (slotCpu is null)
        {
            // Width needs slot 103 as its starting position, so its absence is raised as an error
            // rather than returned as null.
            throw new CalculationServiceException("No Slot 103 in Device " + currentDevice.Name);
        }
        var numberOfSlot = slotCpu.SlotPositionInRack;
        var gerateSrack = new List<Module>();
        // Visits positions from slot 103's position up to the rack's slot count; e.g. position 1
        // with 4 slots visits 1, 2 and 3.
        for (var i = numberOfSlot; i < solutionGraph.GetSlots(rack).Count(); i++)
        {
            var slot = rack.GetSlots(solutionGraph, false).FirstOrDefault(s => s.SlotPositionInRack == i);
            var module = slot?.PluggedModule(solutionGraph);
            if (module is not null)
            {
                //Without CPU
                if (!ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"))
                {
                    gerateSrack.Add(module);
                }
            }
        }
        var widths = gerateSrack.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Width")).ToList();
        // Summed in meters; if no non-CPU module was found, a null meter value is returned.
        return widths.Any() ? CalculationHelper.CalculateTotalSumFromPropertiesInDouble(widths, Unit.Meter) : new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
    }
}
