/*
 * Searches a device's racks for an infeed base unit that is an accessory of a module marked
 * "WithoutBaseUnit" and is followed, later in the same rack, by a module whose base unit has no
 * infeed. GetFirstOrNullBaseUnit walks racks and slots in graph order and calls
 * IsBaseUnitOrderedWithoutInfeed for each later slot position. UseConfigurationControl separately
 * reads the device's "ConfigurationControl" flag.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;

internal class ConfigurationControlHelper
{
    private readonly IProductService _productService;

    public ConfigurationControlHelper(IProductService productService)
    {
        _productService = productService;
    }

    /// <summary>
    /// Returns the first matching infeed base unit article, or null when no rack yields one.
    /// Example: slot 0 holds a "WithoutBaseUnit" module whose accessories include a base unit with
    /// "Einspeisung" = "Mit", and slot 2 holds a module whose base unit is "Ohne"; the slot-0
    /// accessory is returned.
    /// </summary>
    public Article GetFirstOrNullBaseUnit(ISolutionGraph deviceGraph, Device device)
    {
        foreach (var rack in deviceGraph.GetRacks(device))
        {
            // Materialised so that Count can bound the later scan over slot positions.
            var slots = deviceGraph.GetSlots(rack).ToList();

            foreach (var slot in slots)
            {
                var baseUnit = deviceGraph.GetModule(slot);

                if (baseUnit == null)
                {
                    continue;
                }

                // A missing or non-string value gives null, which differs from "WithoutBaseUnit",
                // so that slot is skipped as well.
                var withBaseUnit = baseUnit["ConfigurationControlBaseUnit"] as string != "WithoutBaseUnit";

                if (withBaseUnit)
                {
                    continue;
                }

                var infeedBaseUnits = deviceGraph.GetAccessories(baseUnit).Where(
                        article =>
                            _productService.IsMemberOfArticleGroup(article.Mlfb, "BaseUnit"))
                    .Where(
                        article => _productService
                            .GetArticlePropertyValue(article.Mlfb, "Einspeisung")
                            .AsString() == "Mit").ToList();

                foreach (var infeedBaseUnit in infeedBaseUnits)
                {
                    // The scan starts just after the current position and stops below Count, so it
                    // covers positions up to Count − 1. Positions with no slot simply return
                    // false.
                    for (var i = slot.SlotPositionInRack+1; i < slots.Count; i++)
                    {
                        if (IsBaseUnitOrderedWithoutInfeed(deviceGraph, rack, i))
                        {
                            return infeedBaseUnit;
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// True only when the slot exists and holds a module not marked "WithoutBaseUnit" that has a
    /// "BaseUnit" accessory with "Einspeisung" = "Ohne".
    /// </summary>
    private bool IsBaseUnitOrderedWithoutInfeed(ISolutionGraph deviceGraph, Rack rack, int slotId)
    {
        var slot = deviceGraph.GetSlot(rack, slotId);

        if (slot == null)
        {
            return false;
        }

        var module = deviceGraph.GetModule(slot);

        if (module == null)
        {
            return false;
        }

        var withoutBaseUnit = module["ConfigurationControlBaseUnit"] as string == "WithoutBaseUnit";

        if (withoutBaseUnit)
        {
            return false;
        }

        var accessories = deviceGraph.GetAccessories(module);

        foreach (var accessory in accessories)
        {
            if (_productService.IsMemberOfArticleGroup(accessory.Mlfb, "BaseUnit") &&
                _productService.GetArticlePropertyValue(accessory.Mlfb, "Einspeisung")
                    .AsString() == "Ohne")
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reads the device's boolean "ConfigurationControl" property through GraphPropertiesHelper.
    /// </summary>
    public bool UseConfigurationControl(Device device) => GraphPropertiesHelper.GetBooleanProperty(device, "ConfigurationControl");
}
