/*
 * Declares two factories for mechanical system load data providers, one for linear motors and one
 * for rotary motors, each built from an axis id and a load distribution.
 */
using Shared.Load.DomainModel;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.Infrastructure.Interfaces.Factories
{
    public interface IMechanicalSystemLoadDataProviderForMotorsFactory
    {
        IMechanicalSystemLoadDataProviderForLinearMotors CreateForLinearMotors(string axisId, LoadDistribution loadDistribution);
    }

    /// <summary>
    /// Rotary counterpart; its method is plain Create rather than CreateForLinearMotors.
    /// </summary>
    public interface IMechanicalSystemLoadDataProviderForRotaryMotorsFactory
    {
        IMechanicalSystemLoadDataProviderForRotaryMotors Create(string axisId, LoadDistribution loadDistribution);

    }
}
