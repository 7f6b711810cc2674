/*
 * Carries the data of one module row and classifies it by comparing ModuleType against fixed text
 * keys. The Is properties are recomputed on every read, so changing ModuleType changes all flags
 * at once. A null or unknown ModuleType makes every flag false.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;

internal class ModuleRowData
{
    public int ActualSignalCountInput { get; set; }
    public int ActualSignalCountOutput { get; set; }
    public int ActualMixedSignalCount { get; set; }
    public string? ConnectionType { get; set; }
    /// <summary>
    /// Input-output types count as both directions, so an AnalogInputOutput row is true for both
    /// IsAnalogInput and IsAnalogOutput.
    /// </summary>
    public bool IsAnalogInput => ModuleType is "PlantConfigurator.ModuleTypes.AnalogInput" or "PlantConfigurator.ModuleTypes.AnalogInputOutput";

    public bool IsAnalogModule => IsAnalogInput || IsAnalogOutput;

    public bool IsAnalogOutput => ModuleType is "PlantConfigurator.ModuleTypes.AnalogOutput" or "PlantConfigurator.ModuleTypes.AnalogInputOutput";

    public bool IsCommunication => ModuleType == "PlantConfigurator.ModuleTypes.Communication";

    public bool IsDigitalInput => ModuleType is "PlantConfigurator.ModuleTypes.DigitalInput" or "PlantConfigurator.ModuleTypes.DigitalInputOutput" or "PlantConfigurator.ModuleTypes.FailsafeDigitalInput" or "PlantConfigurator.ModuleTypes.FailsafeDigitalInputOutput";

    public bool IsDigitalOutput => ModuleType is "PlantConfigurator.ModuleTypes.DigitalOutput" or "PlantConfigurator.ModuleTypes.DigitalInputOutput" or "PlantConfigurator.ModuleTypes.FailsafeDigitalOutput" or "PlantConfigurator.ModuleTypes.FailsafeDigitalInputOutput";

    /// <summary>
    /// Only the three digital failsafe types are listed here, and each of them is also a digital
    /// input or a digital output row.
    /// </summary>
    public bool IsFailsafe => ModuleType is "PlantConfigurator.ModuleTypes.FailsafeDigitalInput" or "PlantConfigurator.ModuleTypes.FailsafeDigitalOutput" or "PlantConfigurator.ModuleTypes.FailsafeDigitalInputOutput";

    public bool IsInput => IsDigitalInput || IsAnalogInput;

    public bool IsOutput => IsDigitalOutput || IsAnalogOutput;

    /// <summary>
    /// Communication and Technology rows are not signal modules, and IsInput and IsOutput are false
    /// for them.
    /// </summary>
    public bool IsSignalModule => IsAnalogInput || IsAnalogOutput || IsDigitalInput || IsDigitalOutput;

    public bool IsTechnology => ModuleType is "PlantConfigurator.ModuleTypes.Technology";
    public string? Mlfb { get; set; }
    public int ModuleCount { get; set; }
    public string? ModuleType { get; set; }
    public int TargetSignalCountInput { get; set; }
    public int TargetSignalCountOutput { get; set; }
    public bool Temperature { get; set; }
}
