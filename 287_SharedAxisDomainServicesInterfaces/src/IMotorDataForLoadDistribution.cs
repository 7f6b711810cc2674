using Shared.Common.DomainModel;

namespace Shared.Axis.DomainServices.Interfaces;

/// <summary>
/// Motor data of an axis for the load distribution checks.
/// </summary>
public interface IMotorDataForLoadDistribution : ICloneable<IMotorDataForLoadDistribution>
{
    string GetGearBoxId();
}
