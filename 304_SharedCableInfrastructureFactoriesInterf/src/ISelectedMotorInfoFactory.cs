using Shared.Cable.DomainServices.Interfaces;
namespace Shared.Cable.Infrastructure.Factories.Interfaces;

/// <summary>
/// Builds the cable-relevant information on the motor selected at an axis.
/// </summary>
public interface ISelectedMotorInfoFactory
{
    ISelectedMotorInfo GetSelectedMotorInfo(string axisId);
}
