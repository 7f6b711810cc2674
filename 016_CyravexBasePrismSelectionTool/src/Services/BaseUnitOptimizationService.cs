/*
 * Walks an ET200_SP device's modules in order and adds a base unit accessory to each module that
 * lacks one. Power supplies and intelligent link modules are skipped. For each remaining module it
 * decides whether an infeed base unit is preferred, based either on the change from the preceding
 * module or on the module belonging to no existing load group. It then asks
 * IBaseUnitCalculatorService for the order number and adds the result. The preceding module
 * carries state across the loop and changes only when a base unit was actually added.
 */
using System;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.ValueObjects;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;

namespace Cyravex.Base.Prism.SelectionTool.Services;

public class BaseUnitOptimizationService : IBaseUnitOptimizationService
{
    private readonly IBaseUnitCalculatorService _baseUnitCalculatorService;
    private readonly IProductService _productService;

    public BaseUnitOptimizationService(IProductService productService, IBaseUnitCalculatorService baseUnitCalculatorService)
    {
        _baseUnitCalculatorService = baseUnitCalculatorService;
        _productService = productService;
    }

    private static void AddAccessory(Article module, string resultBuMlfb, ISolutionGraph solutionGraph)
    {
        module.Add(SolutionFactory.CreateAccessory(resultBuMlfb), solutionGraph);
    }

    private static void CheckArgumentsForNull(BaseUnitSelection selection, IBusinessObject device)
    {
        ArgumentNullException.ThrowIfNull(selection);
        ArgumentNullException.ThrowIfNull(device);
    }

    private static void CheckDeviceForEt200Sp(Device device)
    {
        if (device.DeviceTypeId != "ET200_SP")
        {
            // Only ET200_SP devices are handled. Any other device type throws before anything is
            // changed.
            throw new InvalidOperationException($"Device {device.Name} is not a ET200SP device.");
        }
    }

    private bool IsAsiModule(IArticle precedingModule)
    {
        return _productService.IsMemberOfArticleGroup(precedingModule.Mlfb, "AsInterface");
    }

    /// <summary>
    /// Worked cases: with no predecessor the result is false. A non-U0 module after a U0 module
    /// gives true. A non-ASI module after an ASI module gives true, and an ASI module after a
    /// non-ASI module gives true. Two ASI modules in a row give false.
    /// </summary>
    private bool ModulePrefersInfeed(Article precedingModule, IArticle module)
    {
        if (precedingModule == null)
        {
            return false;
        }

        if (IsU0Module(precedingModule) && !IsU0Module(module))
        {
            return true;
        }

        if (IsAsiModule(precedingModule) && !IsAsiModule(module))
        {
            return true;
        }

        return !IsAsiModule(precedingModule) && IsAsiModule(module);
    }

    private bool IsU0Module(IArticle module)
    {
        var accessorytypePropertie = _productService.GetArticlePropertyValue(module.Mlfb, "AccessoryType")
            ?.AsString(null);

        // A missing property makes the ?. chain yield null, so the module counts as non-U0.
        return !string.IsNullOrEmpty(accessorytypePropertie) && accessorytypePropertie == "ET200_SP_AccessoryGroup_BaseUnit_U0";
    }

    public void AddBaseUnitBySelectionStructure(BaseUnitSelection selection, Device device, ISolutionGraph solutionGraph)
    {
        CheckArgumentsForNull(selection, device);
        CheckDeviceForEt200Sp(device);

        // The order of this list matters, because each module's infeed decision depends on the
        // module handled before it.
        var modules = device.GetArticlesAllWithOrderOnly<Module>(solutionGraph).ToList();

        if (!modules.Any())
        {
            return;
        }

        // Holds the last module that received a base unit in this loop. Modules that already had
        // one, were skipped, or got no MLFB leave it unchanged.
        Module precedingModule = null;
        foreach (var module in modules)
        {
            var needsBaseUnit = !module.GetAccessories(solutionGraph).Any(IsBaseUnit) && !IsPowerSupply(module) && !IsIntelligentLinkModule((module).Mlfb);
            //die Prüfung auf Powersupply ist nur bei der simpleselection relevant

            if (needsBaseUnit)
            {
                // For the first module handled, precedingModule is null, so only the load-group
                // check can request infeed.
                var prefersInfeed = ModulePrefersInfeed(precedingModule, module) || ModulesNeedLoadGroup(module, device, solutionGraph);

                var resultBuMlfb = _baseUnitCalculatorService.GetBuMlfb(solutionGraph, device, module, selection, prefersInfeed);
                // A null or empty MLFB leaves the module without a base unit and raises no
                // exception.
                if (!string.IsNullOrEmpty(resultBuMlfb))
                {
                    AddAccessory(module, resultBuMlfb, solutionGraph);
                    precedingModule = module;
                }
            }
        }
    }

    private bool IsBaseUnit(Accessory a)
    {
        return _productService.IsMemberOfArticleGroup(a.Mlfb, "BaseUnit");
    }

    private bool IsPowerSupply(Module module)
    {
        return _productService.IsMemberOfArticleGroup(module.Mlfb, "PowerSupply");
    }

    private bool IsIntelligentLinkModule(string mlfb)
    {
        return _productService.IsMemberOfArticleGroup(mlfb, "IntelligentLinkModule");
    }

    private bool ModulesNeedLoadGroup(Module module, Device device, ISolutionGraph solutionGraph)
    {
        // Modules in the 230 V group never request infeed through this check.
        if (_productService.IsMemberOfArticleGroup(module.Mlfb, "SupportsVoltageUpTo230V"))
        {
            return false;
        }

        // True when no load group computed for the device contains this module.
        return !CalculationServiceEt200Sp.GetLoadGroups(device, solutionGraph, _productService).Any(lg => lg.Modules.Contains(module));
    }
}
