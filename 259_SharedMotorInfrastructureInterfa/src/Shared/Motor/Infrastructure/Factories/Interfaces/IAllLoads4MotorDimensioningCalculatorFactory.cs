/*
 * Declares a factory creating the calculator for all motor dimensioning loads of one axis under a
 * given load distribution.
 */
using Shared.Load.DomainModel;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.Infrastructure.Factories.Interfaces
{
    public interface IAllLoads4MotorDimensioningCalculatorFactory
    {
        IAllLoads4MotorDimensioningCalculator Create(string axisId, LoadDistribution loadDistribution);
    }
}
