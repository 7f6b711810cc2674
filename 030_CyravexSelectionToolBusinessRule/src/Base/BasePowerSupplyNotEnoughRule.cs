/*
 * Reports an error for each power segment whose summed value exceeds its limit. OnDeviceSelected
 * gets the device of the selected graph and stops unless a module in its racks is a Cpu or an
 * interface module. It then asks the calculation service for the "Limist.PowerSegments" table and
 * checks every row. Each row over its limit adds one violation carrying the limit as a double, and
 * it also retracts the device and the graph.
 */
using System;
using System.Data;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public abstract class BasePowerSupplyNotEnoughRule : BaseDeviceRule
{
    protected BasePowerSupplyNotEnoughRule()
    {
        RuleType = "Error";
    }

    protected virtual ICalculationService CalculationService { get; }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        if (null == device)
        {
            return;
        }

        var modules = device.GetArticlesPluggedInRacks<Module>(SolutionGraph);

        // Because && binds tighter than ||, this returns when the module list is null, or when no
        // module is a Cpu and none is an interface module. A single Cpu is enough to continue.
        if (modules is null ||
            !modules.Any(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Cpu")) &&
            !modules.Any(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule"))) return;

        var dt = CalculationService.CalculateDataTable("Limist.PowerSegments", device, deviceGraph);
        if (dt == null) return;

        foreach (var row in dt.Rows)
        {
            var items = ((DataRow)row).ItemArray;

            // Rows are read by position: item 1 is the sum and item 2 is the limit. Item 0 is not
            // read, and rows of any other width are skipped.
            if (items.Length != 3) continue;

            var leftSum = (items[1] as CalculationResult)?.ValueWithUnit;
            var rightLimit = (items[2] as CalculationResult)?.ValueWithUnit;

            if (leftSum <= rightLimit) continue;

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object?[] { rightLimit?.AsDouble() }
            });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }
}
