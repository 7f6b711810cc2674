// Catalog ids that the AutomationML exchange reads from the product service (the literals that V110-V130 use inline).
namespace Cyravex.SelectionTool.Platform.AutomationMl.Model;

/// <summary>
/// Article group ids, each value spelled exactly as its name, "Interfacemodule" with its lowercase
/// m included. Being const, the values are copied into compiled callers, so a change reaches other
/// assemblies only once they are rebuilt.
/// </summary>
public static class ProductArticleGroupIds
{
    public const string AnalogInput = "AnalogInput";
    public const string AnalogOutput = "AnalogOutput";
    public const string AnalogInputOutput = "AnalogInputOutput";
    public const string Cpu = "Cpu";
    public const string DigitalInput = "DigitalInput";
    public const string DigitalOutput = "DigitalOutput";
    public const string DigitalInputOutput = "DigitalInputOutput";
    public const string FunctionModule = "FunctionModule";
    public const string Interfacemodule = "Interfacemodule";
    public const string OpenController = "OpenController";
}

/// <summary>
/// Property ids read per product; each value equals its constant's name.
/// </summary>
public static class ProductPropertyIds
{
    public const string AmlTypeIdentifier = "AmlTypeIdentifier";
    public const string AmlDeviceTypeIdentifier = "AmlDeviceTypeIdentifier";
    public const string AmlRackTypeIdentifier = "AmlRackTypeIdentifier";
    public const string AnalogInputCount = "AnalogInputCount";
    public const string AnalogOutputCount = "AnalogOutputCount";
    public const string DigitalInputCount = "DigitalInputCount";
    public const string DigitalOutputCount = "DigitalOutputCount";
}

/// <summary>Graph property names of the equipment identifiers (as V130 writes them).</summary>
public static class IdKeys
{
    /// <summary>
    /// The values match the constant names exactly.
    /// </summary>
    public const string EquipmentLocation = "EquipmentLocation";
    public const string EquipmentUnit = "EquipmentUnit";
    public const string EquipmentLabel = "EquipmentLabel";
}
