using Shared.Cable.DomainServices.Interfaces;
namespace Shared.Cable.Infrastructure.Factories.Interfaces;

/// <summary>
/// Builds the motor data the power-cable selection needs for an axis.
/// </summary>
public interface IMotorDataForPowerCablesFactory
{
    IMotorDataForPowerCables GetMotorDataForPowerCables(string axisId);
}
