/*
 * Immutable record carrying a motor's linear and alien flags and order number.
 */
using Shared.Motor.DomainModel;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation
{
    /// <summary>
    /// Being a record, instances with equal fields compare equal.
    /// </summary>
    public record SelectedMotorInfo4AuxCurrent(
  bool IsLinearMotor,
  bool IsAlienMotor,
  string MotorOrderNumber
);
}
