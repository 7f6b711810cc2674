/*
 * Contract for getting, by axis id, the motor data that an axis contributes to load distribution.
 */
using Shared.Axis.DomainServices.Interfaces;

namespace Shared.Axis.Infrastructure.Factories
{
    public interface IMotorDataForLoadDistributionFactory
    {
        IMotorDataForLoadDistribution GetMotorDataForLoadDistribution(string axisId);
    }
}
