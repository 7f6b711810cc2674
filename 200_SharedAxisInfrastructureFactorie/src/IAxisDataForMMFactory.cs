/*
 * Extends IAxisDataForConvertersFactory with a lookup of motor-module axis data by axis id.
 */
using Shared.Axis.DomainServices.Interfaces;

namespace Shared.Axis.Infrastructure.Factories
{
    public interface IAxisDataForMMFactory : IAxisDataForConvertersFactory
    {
        IAxisDataForMM GetAxisDataForMotorModules(string axisId);
    }
}
