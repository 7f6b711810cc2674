using Shared.Common.DomainModel;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor;

/// <summary>
/// Interface for simple selection load data provider.
/// </summary>
public interface ILoadDataProviderForLinearMotors : ICloneable<ILoadDataProviderForLinearMotors>
{
    /// <summary>
    /// Gets the value indicating whether this load data provider is used for a simple selection.
    /// </summary>
    bool IsSimpleSelection { get; }

    /// <summary>
    /// Gets the load data.
    /// </summary>
    /// <param name="motorWeight">The motor weight.</param>
    /// <param name="attractionForce">The attraction force.</param>
    /// <param name="ratedForce">The rated force.</param>
    /// <param name="velocityAtRatedForce">The velocity at rated force.</param>
    /// <returns>All loads on linear motor</returns>
    AllLoadsAtStage GetLoadData(double motorWeight, double attractionForce, double ratedForce, double velocityAtRatedForce);
}
