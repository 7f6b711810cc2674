// Missing from the first commit: the per-family adapters that ImportConfiguratorFactory registers; each stores the accessory
// chosen on the accessory page under the family's device type id, keyed by the accessory kind that AccessoryCreator reads.
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions.AccessoryChangeAdapter;

/// <summary>
/// Triggered by the family's accessory options; maps each option to the accessory kind (the article group name that
/// AccessoryCreator and AccessoryCreationHelper switch on).
/// </summary>
internal abstract class FamilyOptionChanged : SelectionValueChanged
{
    /// <summary>
    /// The device type under which the chosen accessories are stored; the two ET200 SP adapters
    /// share "ET200_SP".
    /// </summary>
    private readonly string _deviceTypeId;
    /// <summary>
    /// Passed to SetSelectedAccessory; only the ET200 SP base unit adapter sets it, and every other
    /// adapter leaves it null.
    /// </summary>
    private readonly string? _prefix;
    /// <summary>
    /// Maps an accessory page option name to the accessory kind it is stored as; the same keys
    /// serve as the triggers.
    /// </summary>
    private readonly IDictionary<string, string> _accessoryKinds;

    protected FamilyOptionChanged(ServiceWrapper serviceWrapper, string deviceTypeId, IDictionary<string, string> accessoryKinds, string? prefix = null)
        : base(serviceWrapper)
    {
        _deviceTypeId = deviceTypeId;
        _accessoryKinds = accessoryKinds;
        _prefix = prefix;
    }

    /// <summary>
    /// The adapter reacts only to the option names listed as keys, so a new option needs its own
    /// entry in the family's map.
    /// </summary>
    public override IEnumerable<string> Triggers => _accessoryKinds.Keys;

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        // The changed options go through unchanged; the device type and prefix come from the
        // constructor.
        SetSelectedAccessory(_deviceTypeId, changedOptions, _prefix);
    }

    protected override string GetOptionName(UserSelectionConfiguratorOptionalValueBase option)
    {
        // Resolves the kind for one option: AccessoryPage_S7300Accessory_FrontPlugOption gives
        // FrontConnector, and a name that is not in the map gives null.
        return _accessoryKinds.TryGetValue(option.Name, out var kind) ? kind : null;
    }
}

/// <summary>
/// The three S7 families map their memory card and front plug options to MemoryCard and
/// FrontConnector; only the device type id and the option names differ.
/// </summary>
internal class S71500OptionChanged(ServiceWrapper serviceWrapper) : FamilyOptionChanged(serviceWrapper, "S7_1500", new Dictionary<string, string>
{
    ["AccessoryPage_S71500Accessory_MemoryCardMlfbOption"] = "MemoryCard",
    ["AccessoryPage_S71500Accessory_FrontPlugOption"] = "FrontConnector"
});

internal class S7300OptionChanged(ServiceWrapper serviceWrapper) : FamilyOptionChanged(serviceWrapper, "S7_300", new Dictionary<string, string>
{
    ["AccessoryPage_S7300Accessory_MemoryCardMlfbOption"] = "MemoryCard",
    ["AccessoryPage_S7300Accessory_FrontPlugOption"] = "FrontConnector"
});

internal class S7400OptionChanged(ServiceWrapper serviceWrapper) : FamilyOptionChanged(serviceWrapper, "S7_400", new Dictionary<string, string>
{
    ["AccessoryPage_S7400Accessory_MemoryCardMlfbOption"] = "MemoryCard",
    ["AccessoryPage_S7400Accessory_FrontPlugOption"] = "FrontConnector"
});

/// <summary>
/// ET200 SP has a bus adapter in place of a front connector. The base unit adapter that follows
/// also stores under ET200_SP, with its own map and prefix, and its map keeps each option under its
/// own name.
/// </summary>
internal class Et200SpOptionChanged(ServiceWrapper serviceWrapper) : FamilyOptionChanged(serviceWrapper, "ET200_SP", new Dictionary<string, string>
{
    ["AccessoryPage_ET200SPAccessory_MemoryCardMlfbOption"] = "MemoryCard",
    ["AccessoryPage_ET200SPAccessory_BusAdapterOption"] = "BusAdapter"
});

/// <summary>
/// The base unit wiring options keep their own names under the base unit prefix: AccessoryCreator reads them together
/// and hands them to the base unit optimization.
/// </summary>
internal class Et200SpBaseUnitOptionChanged(ServiceWrapper serviceWrapper) : FamilyOptionChanged(serviceWrapper, "ET200_SP", new Dictionary<string, string>
{
    ["AccessoryPage_ET200SPAccessory_BaseUnitsOption_DIConnectionOption"] = "AccessoryPage_ET200SPAccessory_BaseUnitsOption_DIConnectionOption",
    ["AccessoryPage_ET200SPAccessory_BaseUnitsOption_DQConnectionOption"] = "AccessoryPage_ET200SPAccessory_BaseUnitsOption_DQConnectionOption",
    ["AccessoryPage_ET200SPAccessory_BaseUnitsOption_AIConnectionOption"] = "AccessoryPage_ET200SPAccessory_BaseUnitsOption_AIConnectionOption",
    ["AccessoryPage_ET200SPAccessory_BaseUnitsOption_AQConnectionOption"] = "AccessoryPage_ET200SPAccessory_BaseUnitsOption_AQConnectionOption",
    ["AccessoryPage_ET200SPAccessory_BaseUnitsOption_TemperatureCompensation"] = "AccessoryPage_ET200SPAccessory_BaseUnitsOption_TemperatureCompensation"
}, "AccessoryPage_ET200SPAccessory_BaseUnitsOption");

/// <summary>
/// Terminalmodule is written with a lowercase m, the same string the ET200 ISP adapter uses, so
/// both families store terminal modules under one kind.
/// </summary>
internal class Et200SOptionChanged(ServiceWrapper serviceWrapper) : FamilyOptionChanged(serviceWrapper, "ET200_S", new Dictionary<string, string>
{
    ["AccessoryPage_ET200SAccessory_TerminalModuleOption"] = "Terminalmodule"
});

/// <summary>
/// ET200 M, like ET200 MP below, has only a front plug option, stored as FrontConnector as in the
/// S7 families.
/// </summary>
internal class Et200MOptionChanged(ServiceWrapper serviceWrapper) : FamilyOptionChanged(serviceWrapper, "ET200_M", new Dictionary<string, string>
{
    ["AccessoryPage_ET200MAccessory_FrontPlugOption"] = "FrontConnector"
});

internal class Et200MpOptionChanged(ServiceWrapper serviceWrapper) : FamilyOptionChanged(serviceWrapper, "ET200_MP", new Dictionary<string, string>
{
    ["AccessoryPage_ET200MPAccessory_FrontPlugOption"] = "FrontConnector"
});

/// <summary>
/// ET200 ISP stores two kinds, Terminalmodule and PowerSupply.
/// </summary>
internal class Et200IspOptionChanged(ServiceWrapper serviceWrapper) : FamilyOptionChanged(serviceWrapper, "ET200_ISP", new Dictionary<string, string>
{
    ["AccessoryPage_ET200ISPAccessory_TerminalModuleOption"] = "Terminalmodule",
    ["AccessoryPage_ET200ISPAccessory_PowerSupplyOption"] = "PowerSupply"
});
