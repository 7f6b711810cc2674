using Shared.Common.DomainModel;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor;

/// <summary>
/// Interface for simple selection load data provider.
/// </summary>
public interface ISimpleSelectionLoadDataProviderForLinearMotors
{
    /// <summary>
    /// Gets the load data.
    /// </summary>
    /// <param name="ratedForce">The rated force.</param>
    /// <param name="velocityAtRatedForce">The velocity at rated force.</param>
    /// <returns>All loads on motor</returns>
    AllLoadsAtStage GetLoadData(double ratedForce, double velocityAtRatedForce);
}
