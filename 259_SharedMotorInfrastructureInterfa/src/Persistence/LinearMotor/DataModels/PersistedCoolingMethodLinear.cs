/*
 * Linear motor cooling method, read as a nullable value and set by SetCoolingMethod; implicit
 * values make WaterCooling 0, the default.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.LinearMotor.DataModels
{
    public enum PersistedCoolingMethodLinear
    {
        WaterCooling,
        SelfCooling,
    }
}
