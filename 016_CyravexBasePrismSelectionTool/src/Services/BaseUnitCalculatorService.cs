/*
 * Chooses the order number (MLFB) of an ET200_SP base unit for one module in a solution graph.
 * GetBuMlfb first drops interface modules, CPUs and DP master interfaces, which need none. It then
 * tries fixed rules for special article groups. Only if those give nothing does it build a
 * property set from the module's groups and the BaseUnitSelection and query the product catalog.
 * Where a module needs accessory-specific logic, candidates come from the selection engine if one
 * exists for the module, and otherwise from an accessory type reader. GetBuMlfb returns null when
 * no candidate is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.ValueObjects;
using Cyravex.Collections.Generic;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;

namespace Cyravex.Base.Prism.SelectionTool.Services;

internal partial class BaseUnitCalculatorService : IBaseUnitCalculatorService
{
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IProductService _productService;
    private readonly ITstServiceWrapper _tstServiceWrapper;

    public BaseUnitCalculatorService(IAccessoryTypeService accessoryTypeService, IProductService productService,
        ITstServiceWrapper tstServiceWrapper)
    {
        _accessoryTypeService = accessoryTypeService;
        _productService = productService;
        _tstServiceWrapper = tstServiceWrapper;
    }

    /// <summary>
    /// Order matters here: the special-module rules win over the property query. A placed motor
    /// starter, for example, always gets its base unit from the motor-starter rule and never
    /// reaches the catalog lookup.
    /// </summary>
    public string GetBuMlfb(ISolutionGraph solutionGraph, Device device, Module module, BaseUnitSelection selection, bool preferInfeed)
    {
        var articleGroups = _productService.GetArticleGroupNames(module.Mlfb).ToList();
        // Returns null, not an empty string, for modules that take no base unit. The caller in
        // BaseUnitOptimizationService treats both null and empty as nothing to add.
        if (!RequiresBaseUnit(module.Mlfb))
        {
            return null;
        }

        // Null or empty means no special rule applied, which includes a module that has no slot in
        // the graph.
        var mlfb = TryGetSpecialModuleBaseUnit(solutionGraph, articleGroups, device, module);
        if (!string.IsNullOrEmpty(mlfb))
        {
            return mlfb;
        }

        var buProperties = GetRequiredBaseUnitPropertiesByModule(articleGroups, selection, preferInfeed);

        mlfb = GetResultMlfb(articleGroups, device, module, buProperties, solutionGraph);

        // An empty result from the catalog path also becomes null, so GetBuMlfb returns either a
        // non-empty MLFB or null.
        if (!string.IsNullOrEmpty(mlfb))
        {
            return mlfb;
        }

        return null;
    }

    private static IDictionary<string, string> GetAnalogInputAuxBaseUnitsProperties(IEnumerable<string> articleGroups, BaseUnitSelection selection)
    {
        return GetAuxBaseUnitProperties(articleGroups, "AnalogInput", selection.AiPlugType);
    }

    /// <summary>
    /// An analog module whose selection asks for temperature compensation needs a base unit with temperature capture.
    /// </summary>
    private static IDictionary<string, string> GetAnalogModulesTemperatureCaptureBaseUnitsProperties(IEnumerable<string> articleGroups, BaseUnitSelection selection)
    {
        var properties = new Dictionary<string, string>();
        var groups = articleGroups.ToList();
        // Either analog group is enough. With TemperatureCompensation off, the set stays empty and
        // the merge adds nothing for temperature capture.
        if (selection.TemperatureCompensation && (groups.Contains("AnalogInput") || groups.Contains("AnalogOutput")))
        {
            properties.SetKeyValue("TemperatureCapture", bool.TrueString);
        }

        return properties;
    }

    private IDictionary<string, string> GetAnalogOutputAuxBaseUnitsProperties(IEnumerable<string> articleGroups, BaseUnitSelection selection)
    {
        return GetAuxBaseUnitProperties(articleGroups, "AnalogOutput", selection.AqPlugType);
    }

    private static IDictionary<string, string> GetAuxBaseUnitProperties(IEnumerable<string> articleGroups, string articleGroup, PlugType expectedPlugType)
    {
        var auxBuProperties = new Dictionary<string, string>();
        // A module outside the group contributes nothing, so a DigitalInput module, for example,
        // ignores the analog output plug type.
        if (!articleGroups.Contains(articleGroup))
        {
            return auxBuProperties;
        }

        // Only Aux sets a value. Any other plug type yields an empty set rather than AuxTerminal
        // False, so a False entry exists only in the defaults.
        if (expectedPlugType == PlugType.Aux)
        {
            auxBuProperties.SetKeyValue("AuxTerminal", bool.TrueString);
        }

        return auxBuProperties;
    }

    private static IDictionary<string, string> GetBaseUnitDefaultPropertiesWithoutInfeed()
    {
        // Baseline values: no aux terminal, no temperature capture, and "Ohne" under
        // "Einspeisung". GetRequiredBaseUnitPropertiesByModule merges the module-specific sets and
        // the "Mit" request after these.
        var defaultBaseUnitProperties = new Dictionary<string, string>();

        defaultBaseUnitProperties.SetKeyValue("AuxTerminal", bool.FalseString);
        defaultBaseUnitProperties.SetKeyValue("TemperatureCapture", bool.FalseString);
        defaultBaseUnitProperties.SetKeyValue("Einspeisung", "Ohne");

        return defaultBaseUnitProperties;
    }

    private IEnumerable<string> GetBaseUnitsByReader(Device device, string moduleMlfb, Slot slot, ISolutionGraph solutionGraph)
    {
        // A new factory is built on every call, on a wrapper bound to the given graph.
        var accessorySelectionFactory =
            new AccessorySelectionFactory(_tstServiceWrapper.WithLocalSolutionGraph(solutionGraph));
        // The selection engine takes precedence. The accessory type reader is the fallback for
        // modules without an accessory selection.
        if (accessorySelectionFactory.HasAccessorySelection(moduleMlfb))
        {
            return GetBaseUnitBySelectionEngine(accessorySelectionFactory, device, slot, moduleMlfb);
        }

        return GetBaseUnitByCat(device, moduleMlfb, slot, solutionGraph);
    }

    private IEnumerable<string> GetBaseUnitBySelectionEngine(AccessorySelectionFactory accessorySelectionFactory, Device device, Slot slot, string moduleMlfb)
    {
        var accessorySelection = accessorySelectionFactory.ProduceAccessorySelection(moduleMlfb, device, slot);
        var optionViewModelFactory = new DefaultOptionViewModelFactory();

        // Init must run before Result is read.
        accessorySelection.Init(optionViewModelFactory);

        return accessorySelection.Result().Select(r => r.Mlfb);
    }

    private IEnumerable<string> GetBaseUnitByCat(Device device, string moduleMlfb, Slot slot, ISolutionGraph solutionGraph)
    {
        var accessoryTypeReader = _accessoryTypeService.GetAccessoryTypeReader(moduleMlfb);
        // An invalid reader yields an empty sequence, so the callers' FirstOrDefault gives null.
        if (!accessoryTypeReader.IsValid)
        {
            return Array.Empty<string>();
        }

        // Filter receives the graph, device and slot before GetAdditionalAccessory is read; the
        // two calls keep this order.
        accessoryTypeReader.Filter(solutionGraph, device, slot);

        return accessoryTypeReader.GetAdditionalAccessory();
    }

    private static IDictionary<string, string> GetDigitalInputAuxBaseUnitsProperties(IEnumerable<string> articleGroups, BaseUnitSelection selection)
    {
        return GetAuxBaseUnitProperties(articleGroups, "DigitalInput", selection.DiPlugType);
    }

    private static IDictionary<string, string> GetDigitalOutputAuxBaseUnitsProperties(IEnumerable<string> articleGroups, BaseUnitSelection selection)
    {
        return GetAuxBaseUnitProperties(articleGroups, "DigitalOutput", selection.DqPlugType);
    }

    private string GetMotorStarterBaseUnit(ISolutionGraph solutionGraph, Device device, Module module, Slot slot)
    {
        // All three flags are computed up front, even when the predecessor check alone decides the
        // result.
        var isPreceedingModuleAMotorStarter = IsPredecessorModuleMotorStarter(solutionGraph, _productService, slot);
        var loadGroup_infeedFull = CalculationServiceEt200Sp.CalculateLoadGroupIsFull(device, solutionGraph, module, _productService);
        var loadGroup500V_infeedFull = CalculationServiceEt200Sp.CalculateLoadGroup500VIsFull(device, solutionGraph, module, _productService);

        // Worked cases follow. A module with no motor starter before it gives ...0AP0, whatever
        // the load groups. A motor-starter predecessor with both flags true also gives ...0AP0.
        // With only loadGroup_infeedFull true it gives ...0BP0. With only the 500V flag true, or
        // both flags false, it gives ...0DP0.
        if (!isPreceedingModuleAMotorStarter || (loadGroup_infeedFull && loadGroup500V_infeedFull)) //no connection with feed line - Load Group 500 V is full - Neue Baugruppe
        {
            return "3RK1908-0AP00-0AP0";
        }

        if (loadGroup_infeedFull) //Load Group 400V is full - Einspeiseneue BG Grad B
        {
            return "3RK1908-0AP00-0BP0";
        }

        return "3RK1908-0AP00-0DP0"; // ongoing line for motor starter- Standard BG Grad D
    }

    private Dictionary<string, string> GetRequiredBaseUnitPropertiesByModule(ICollection<string> articleGroups, BaseUnitSelection selection, bool preferInfeed)
    {
        var requiredBaseUnitProperties = new Dictionary<string, string>();

        var defaultBaseUnitProperties = GetBaseUnitDefaultPropertiesWithoutInfeed();

        var digitalInputAuxBu = GetDigitalInputAuxBaseUnitsProperties(articleGroups, selection);
        var digitalOutputAuxBu = GetDigitalOutputAuxBaseUnitsProperties(articleGroups, selection);
        var analogInputAuxBu = GetAnalogInputAuxBaseUnitsProperties(articleGroups, selection);
        var analogOutputAuxBu = GetAnalogOutputAuxBaseUnitsProperties(articleGroups, selection);
        var analogModulesTemperatureCaptureBu = GetAnalogModulesTemperatureCaptureBaseUnitsProperties(articleGroups, selection);

        // requiredBaseUnitProperties holds only the infeed request, and only when preferInfeed is
        // set; otherwise it stays empty.
        if (preferInfeed)
        {
            requiredBaseUnitProperties.Add("Einspeisung", "Mit");
        }

        // The sets are merged in a fixed sequence: defaults, the four aux sets, temperature
        // capture, then the infeed request. ToDictionary produces the Dictionary that the catalog
        // query takes.
        return defaultBaseUnitProperties.Aggregate(digitalInputAuxBu)
            .Aggregate(digitalOutputAuxBu)
            .Aggregate(analogInputAuxBu)
            .Aggregate(analogOutputAuxBu)
            .Aggregate(analogModulesTemperatureCaptureBu)
            .Aggregate(requiredBaseUnitProperties).ToDictionary(p => p.Key, p => p.Value);
    }

    private string GetResultMlfb(IEnumerable<string> articleGroups, Device device, Article article, Dictionary<string, string> buProperties, ISolutionGraph solutionGraph)
    {
        // Catalog candidates come first, so after filtering, FirstOrDefault prefers them over the
        // reader results appended below.
        var directBuMlfbs = GetPossibleBaseUnitsByProperties(buProperties).ToList();

        if (articleGroups.Contains("DigitalOutputRelay"))
        {
            // Wird die Baugruppe hinter einer Relaisbaugruppe gesteckt, wird automatisch eine erweiterte G0-Baugruppe benötigt
            var slot = solutionGraph.GetSlot(article);
            // An article not placed in the graph gets only the catalog candidates.
            if (null != slot)
            {
                directBuMlfbs.AddRange(GetBaseUnitsByReader(device, article.Mlfb, slot, solutionGraph));
            }
        }

        // Null when no candidate was found or when MlfbFilterHelper.ExceptBaseOn removes every
        // candidate.
        return MlfbFilterHelper.ExceptBaseOn(_productService, directBuMlfbs).FirstOrDefault();
    }

    public IEnumerable<string> GetPossibleBaseUnitsByProperties(Dictionary<string, string> buProperties)
    {
        // Limited to ET200_SP articles of the BaseUnit group, with EditionsFilterMode.None and the
        // given properties as the filter.
        return _productService.GetArticlesByProperties("ET200_SP", "BaseUnit", EditionsFilterMode.None, buProperties);
    }

    private string TryGetSpecialModuleBaseUnit(ISolutionGraph solutionGraph, IList<string> articleGroups, Device device, Module module)
    {
        var slot = solutionGraph.GetSlot(module);
        // Without a slot no special rule can be checked, so GetBuMlfb falls through to the
        // property query.
        if (null == slot)
        {
            return null;
        }

        // Rules are checked in this order and the first match returns. A module in several of
        // these groups gets the base unit of the earliest matching rule.
        if (articleGroups.Contains("MotorStarter"))
        {
            return GetMotorStarterBaseUnit(solutionGraph, device, module, slot);
        }

        // "EnergyMeter".Contains tests whether a group name is a substring of the literal. It
        // matches "EnergyMeter" itself and also any shorter piece of it; the other
        // Any(...Contains) checks below work the same way.
        if (articleGroups.Any("EnergyMeter".Contains)) //Energiemeter => G0
        {
            return "6ES7193-6BP00-0BD0";
        }

        // A power module at rack position 0 skips this rule and goes on to the later checks.
        if (articleGroups.Any("PowermoduleElectronic".Contains) && slot.SlotPositionInRack != 0)
        {
            return "6ES7193-6BP20-0DC0";
        }

        if (articleGroups.Any("BA-Send".Contains))
        {
            return "6ES7193-6BN00-0NE0";
        }

        if (articleGroups.Contains("TechnologyModulePulse"))
        {
            return "6ES7193-6BP20-0BB1"; //Standard BG Grad D
        }

        if (articleGroups.Any("SupportsVoltageUpTo230V".Contains))
        {
            // The module's IsFailsafe property decides between the two base units for the 230 V
            // group.
            if (!_productService.GetArticlePropertyValue(module.Mlfb, "IsFailsafe").AsBool())
            {
                return "6ES7193-6BP20-0BB1"; //Standard BG Grad D
            }
            return "6ES7193-6BP20-0BF0"; //Fehlersichere Standard BG Grad D
        }

        // These groups need accessory-specific logic. Any other module ends here with null and is
        // handled by the property query.
        var artGroupsNeedingAuxBu = new List<string> { "AsiModule", "DigitalOutputRelay", "BaseUnitCover" };

        if (!articleGroups.Intersect(artGroupsNeedingAuxBu).Any())
        {
            return null;
        }

        // Only the first candidate is used, and an empty list yields null. In that case, for
        // DigitalOutputRelay, GetResultMlfb queries the reader again alongside the catalog.
        var mlfbBySelectionEngine = GetBaseUnitsByReader(device, module.Mlfb, slot, solutionGraph)
            .FirstOrDefault();

        return mlfbBySelectionEngine;
    }

    private static bool IsPredecessorModuleMotorStarter(ISolutionGraph solutionGraph, IProductService productService, Slot currentSlot)
    {
        // False when there is no preceding slot or nothing is plugged into it.
        var preceedingSlot = solutionGraph.GetPredecessorSlot(currentSlot);
        if (null == preceedingSlot)
        {
            return false;
        }

        var preceedingModule = preceedingSlot.PluggedModule(solutionGraph);

        if (null == preceedingModule)
        {
            return false;
        }

        return productService.IsMemberOfArticleGroup(preceedingModule.Mlfb, "MotorStarter");
    }

    private bool RequiresBaseUnit(string mlfb)
    {
        // Interface modules, CPUs and DP master interfaces take no base unit. Every other module
        // is treated as needing one, even if no MLFB is found later.
        return !(_productService.IsMemberOfArticleGroup(mlfb, "Interfacemodule")
                 || _productService.IsMemberOfArticleGroup(mlfb, "Cpu")
                 || _productService.IsMemberOfArticleGroup(mlfb, "DpMasterInterface"));
    }
}
