// Missing from the first commit: the base unit choice of the ET 200SP HW Config import (ImportDevice calls GetBaseUnit), written from its caller, the class's AUX/temperature property names and the base unit filters of the plant configurator.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Platform.HwConfig.Import.ET200ImportHelper;

public static partial class HwConfigEt200SpImportHelper
{
    /// <summary>
    /// Of the base units that the module's accessory types offer for its slot: one with infeed on the first slot
    /// after the interface module (it opens the potential group), without infeed elsewhere; with AUX terminal and
    /// temperature capture as the import properties ask for the module's kind (analog or digital). A wish that no
    /// offered base unit meets falls back to the others. Null when no base unit is offered.
    /// </summary>
    private static string? GetBaseUnit(Device device, Module module, Slot slot, List<string> articleGroups,
        IReadOnlyDictionary<string, object> importPropertyDataList, IProductService productService, ISolutionGraph solutionGraph)
    {
        var accessoryTypeService = ServiceLocator.Current.GetInstance<IAccessoryTypeService>();
        IList<string> baseUnits = accessoryTypeService.CalculateAccessoryMlfbs(device, slot, module.Mlfb)
            .Where(mlfb => Et200SpHelper.IsBaseUnit(productService, mlfb))
            .Distinct()
            .ToList();

        var isAnalog = articleGroups.Any(group => group.StartsWith("Analog"));
        var chosenProperties = (isAnalog ? AnalogProperties : new[] { DigitalAuxTerminal })
            .Where(property => IsChosen(importPropertyDataList, property))
            .ToList();

        baseUnits = Prefer(baseUnits, Et200SpHelper.IsFirstSlotAfterIm(slot), mlfb => Et200SpHelper.HasInfeed(productService, mlfb));
        baseUnits = Prefer(baseUnits, chosenProperties.Contains(DigitalAuxTerminal) || chosenProperties.Contains(AnalogAuxTerminal),
            mlfb => productService.GetArticlePropertyValue(mlfb, "AuxTerminal").AsBool());
        baseUnits = Prefer(baseUnits, chosenProperties.Contains(TemperatureCapture),
            mlfb => productService.GetArticlePropertyValue(mlfb, "TemperatureCapture").AsBool());

        return baseUnits.FirstOrDefault();
    }

    /// <summary>
    /// The base units whose feature matches the wish; all of them when none does.
    /// </summary>
    private static IList<string> Prefer(IList<string> baseUnits, bool wanted, System.Func<string, bool> hasFeature)
    {
        var matching = baseUnits.Where(mlfb => hasFeature(mlfb) == wanted).ToList();
        return matching.Any() ? matching : baseUnits;
    }

    /// <summary>
    /// A property of the import counts as chosen when its value is true or "True".
    /// </summary>
    private static bool IsChosen(IReadOnlyDictionary<string, object> importPropertyDataList, string property)
    {
        if (importPropertyDataList == null || !importPropertyDataList.TryGetValue(property, out var value))
        {
            return false;
        }

        return value is true || (value is string text && bool.TryParse(text, out var chosen) && chosen);
    }
}
