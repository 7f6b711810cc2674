using System.ComponentModel;

namespace Shared.Motor.DomainModel.Enums;

//DIMSIKFAKEOR-2421
public enum CoolingMethodLinearMotor
{
    /// <summary>
    /// The motor is actively cooled with a water system. All watercooling data for the gearbox is required for calculation on sizer side.
    /// </summary>
    [Description("WaterCooling")]
    WaterCooling,

    /// <summary>
    /// The motor is cooled by the cool air flowing around the motor. It is natural cooling only in the case that the gearbox is in an air conditioned environment.
    /// </summary>
    [Description("SelfCooling")]
    SelfCooling
}
