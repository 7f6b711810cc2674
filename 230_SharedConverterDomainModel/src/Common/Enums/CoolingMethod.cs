using System.ComponentModel.Design;

namespace Shared.Converter.DomainModel.Common.Enums;

/// <summary>
/// Defines the cooling method used for converter.
/// </summary>
public enum CoolingMethod
{
    /// <summary>
    /// Default value when no cooling method is set.
    /// </summary>
    UNKNOWN,
    
    /// <summary>
    /// This value provides the cooling method to select water as cooling method
    /// </summary>
    WaterCooling,
    
    
    /// <summary>
    /// Listed separately from WaterCooling and not treated as air cooled.
    /// </summary>
    WaterCooledColdPlate,

    /// <summary>
    /// This value provides the cooling method to select air as cooling method
    /// </summary>
    AirCooled,

    /// <summary>
    /// This value provides the cooling method to select air with push through covers as cooling method
    /// </summary>
    AirCooledPushThrough,

    SelfVentilated,

    Liquid,
}

/// <summary>
/// Groups cooling methods that rely on air.
/// </summary>
public static class CoolingMethodExtensions
{
    public static bool IsAirCooled(this CoolingMethod coolingMethod)
    {
        // Self-ventilated counts as air cooled; the water and liquid methods do not.
        return coolingMethod is CoolingMethod.AirCooled or CoolingMethod.AirCooledPushThrough
            or CoolingMethod.SelfVentilated;
    }
}
