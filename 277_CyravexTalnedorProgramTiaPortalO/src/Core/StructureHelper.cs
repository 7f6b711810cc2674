/*
 * Looks up named entries of the user selection model held in an IGraph, passing fixed keys to
 * UserSelectionStructureHelper. A page is found by its name. A bool or string option is found on a
 * page by its key. Most lookups use the accessory page. The base unit lookups go one level deeper:
 * page, then the base unit composition on it, then a child of that composition. The helper keeps
 * no state, so its methods can be called in any order.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core;

internal static class StructureHelper
{
    public static UserSelectionConfiguratorComposition GetAccessoryPage(IGraph model)
    {
        return UserSelectionStructureHelper.GetPage(model, "AccessoryPage");
    }

    /// <summary>
    /// Resolves the accessory page first, because GetComposition needs that page to search within.
    /// </summary>
    public static UserSelectionConfiguratorComposition GetBaseUnitComposition(IGraph model)
    {
        var page = UserSelectionStructureHelper.GetPage(model, "AccessoryPage");
        return UserSelectionStructureHelper.GetComposition(model, page, "AccessoryPage_ET200SPAccessory_BaseUnitsOption");
    }

    /// <summary>
    /// The visibility flag is read directly from the page, as a sibling of the base unit
    /// composition and not one of its children.
    /// </summary>
    public static UserSelectionConfiguratorOptionalBool GetBaseUnitOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetBoolOnPage(model, "AccessoryPage", "AccessoryPage_ET200SPAccessory_BaseUnitsOptionsVisibility");
    }
    
    /// <summary>
    /// The conflict page is the only page besides the accessory page that has an option read from
    /// it here.
    /// </summary>
    public static UserSelectionConfiguratorComposition GetConflictPage(IGraph model)
    {
        return UserSelectionStructureHelper.GetPage(model, "ConflictPage");
    }

    public static UserSelectionConfiguratorOptionalString GetConflictRepairOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "ConflictPage", "ConflictRepairOption");
    }

    /// <summary>
    /// Each accessory option key follows the pattern
    /// "AccessoryPage_&lt;family&gt;Accessory_&lt;option&gt;", for example
    /// "AccessoryPage_ET200ISPAccessory_PowerSupplyOption" for the ET200ISP power supply.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString GetEt200IspPowerSupplyOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "AccessoryPage", "AccessoryPage_ET200ISPAccessory_PowerSupplyOption");
    }

    public static UserSelectionConfiguratorOptionalString GetEt200IspTerminalModuleOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "AccessoryPage", "AccessoryPage_ET200ISPAccessory_TerminalModuleOption");
    }

    public static UserSelectionConfiguratorOptionalString GetEt200MFrontPlugOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "AccessoryPage", "AccessoryPage_ET200MAccessory_FrontPlugOption");
    }

    public static UserSelectionConfiguratorOptionalString GetEt200MpFrontPlugOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "AccessoryPage", "AccessoryPage_ET200MPAccessory_FrontPlugOption");
    }

    public static UserSelectionConfiguratorOptionalString GetEt200SpBusAdapterOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "AccessoryPage", "AccessoryPage_ET200SPAccessory_BusAdapterOption");
    }

    /// <summary>
    /// The key ends in "MemoryCardMlfbOption" rather than "MemoryCardOption". The S7 memory card
    /// lookups below use the same form.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString GetEt200SpMemoryCardOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "AccessoryPage", "AccessoryPage_ET200SPAccessory_MemoryCardMlfbOption");
    }

    public static UserSelectionConfiguratorOptionalString GetEt200STerminalModuleOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "AccessoryPage", "AccessoryPage_ET200SAccessory_TerminalModuleOption");
    }

    /// <summary>
    /// The page key is "MlfbConvertPage", which differs from the method name, so keep the string
    /// when renaming.
    /// </summary>
    public static UserSelectionConfiguratorComposition GetMlfbConverterPage(IGraph model)
    {
        return UserSelectionStructureHelper.GetPage(model, "MlfbConvertPage");
    }

    /// <summary>
    /// Takes the same page-then-composition path as GetBaseUnitComposition, so name must be the key
    /// of a child of the base unit composition. A key that sits directly on the page is looked up
    /// with GetOptionalBool instead.
    /// </summary>
    public static UserSelectionConfiguratorOptionalBool GetOptionalBaseUnitBool(IGraph model, string name)
    {
        var page = UserSelectionStructureHelper.GetPage(model, "AccessoryPage");
        var composition = UserSelectionStructureHelper.GetComposition(model, page, "AccessoryPage_ET200SPAccessory_BaseUnitsOption");
        return UserSelectionStructureHelper.GetChildBool(model, composition, name);
    }

    /// <summary>
    /// Same three-step path as GetOptionalBaseUnitBool, but it reads a string child of the base
    /// unit composition.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString GetOptionalBaseUnitString(IGraph model, string name)
    {
        var page = UserSelectionStructureHelper.GetPage(model, "AccessoryPage");
        var composition = UserSelectionStructureHelper.GetComposition(model, page, "AccessoryPage_ET200SPAccessory_BaseUnitsOption");
        return UserSelectionStructureHelper.GetChildString(model, composition, name);
    }

    /// <summary>
    /// Looks up name directly on the accessory page, with no composition step in between.
    /// </summary>
    public static UserSelectionConfiguratorOptionalBool GetOptionalBool(IGraph model, string name)
    {
        return UserSelectionStructureHelper.GetBoolOnPage(model, "AccessoryPage", name);
    }

    public static UserSelectionConfiguratorOptionalString GetOptionalString(IGraph model, string name)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "AccessoryPage", name);
    }

    public static UserSelectionConfiguratorOptionalString GetS71500FrontPlugOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "AccessoryPage", "AccessoryPage_S71500Accessory_FrontPlugOption");
    }

    public static UserSelectionConfiguratorOptionalString GetS71500MemoryCardOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "AccessoryPage", "AccessoryPage_S71500Accessory_MemoryCardMlfbOption");
    }

    public static UserSelectionConfiguratorOptionalString GetS7300FrontPlugOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "AccessoryPage", "AccessoryPage_S7300Accessory_FrontPlugOption");
    }

    public static UserSelectionConfiguratorOptionalString GetS7300MemoryCardOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "AccessoryPage", "AccessoryPage_S7300Accessory_MemoryCardMlfbOption");
    }

    public static UserSelectionConfiguratorOptionalString GetS7400FrontPlugOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "AccessoryPage", "AccessoryPage_S7400Accessory_FrontPlugOption");
    }

    public static UserSelectionConfiguratorOptionalString GetS7400MemoryCardOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "AccessoryPage", "AccessoryPage_S7400Accessory_MemoryCardMlfbOption");
    }
    
    public static UserSelectionConfiguratorComposition GetUnknownDevicesPage(IGraph model)
    {
        return UserSelectionStructureHelper.GetPage(model, "UnknownDevicesPage");
    }


}
