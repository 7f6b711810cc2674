using System.ComponentModel;

namespace Shared.Motor.DomainModel.Enums;

/// <summary>
/// The cooling methods for the motors
/// </summary>
//prettier-ignore
public enum CoolingMethod
{
    /// <summary>
    /// UNKNOWN is 0 and is the default. The available methods follow as 1 to 5.
    /// </summary>
    [Description("Unknown")]
    UNKNOWN = 0,
    /// <summary>
    /// Forced ventilated (fan)
    /// </summary>
    [Description("Forced ventilated (fan)")]
    ForceVentilated,

    /// <summary>
    /// Self ventilated (attached fan)
    /// </summary>
    [Description("Self ventilated (attached fan)")]
    SelfVentilated,

    /// <summary>
    /// Water Cooling
    /// </summary>
    [Description("Water Cooling")]
    WaterCooling,

    /// <summary>
    /// Natural cooling
    /// </summary>
    [Description("Natural cooling")]
    NaturalCooling,
    
    /// <summary>
    /// Open circuit ventilation
    /// </summary>
    [Description("Open circuit ventilation")]
    OpenCircuitVentilation,
    
    /// <summary>
    /// Each not-available value is its available counterpart plus 100. For example, WaterCooling 3
    /// pairs with 103. The pairing holds for all five methods.
    /// </summary>
    [Description("Forced ventilated (fan) - not available")]
    ForceVentilatedNotAvailable = 101,

    [Description("Self ventilated (attached fan) - not available")]
    SelfVentilatedNotAvailable = 102,

    [Description("Water Cooling - not available")]
    WaterCoolingNotAvailable = 103,

    [Description("Natural cooling - not available")]
    NaturalCoolingNotAvailable = 104,
    
    [Description("Open circuit ventilation - not available")]
    OpenCircuitVentilationNotAvailable = 105,
}
