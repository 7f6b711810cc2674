using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.Interfaces.Transmission;

namespace Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;

/// <summary>
/// Interface for load imformation collector
/// </summary>
public interface ILoadDataProviderForRotaryMotors : ICloneable<ILoadDataProviderForRotaryMotors>
{
    /// <summary>
    /// Gets the value indicating whether this load data provider is used for a simple selection.
    /// </summary>
    bool IsSimpleSelection { get; }

    /// <summary>
    /// Gets the value indicating whether it should be tried to calculate a mechanical brake selection or not.
    /// </summary>
    bool IsMechanicalSystemAvailableForMechanicalBrake { get; }

    /// <summary>
    /// Gets the most asymmetric load data.
    /// </summary>
    /// <param name="ratedTorque">The rated torque.</param>
    /// <param name="ratedSpeed">The rated speed.</param>
    /// <param name="gearboxData">The gearbox data.</param>
    /// <param name="adapterData">The adapter data.</param>
    /// <param name="suppressGearboxThermalLosses">If true: gearbox thermal losses are suppressed</param>
    /// <returns>all asymmetric loads</returns>
    AllLoadsAtStage GetMostAsymmetricLoadData(
        double? ratedTorque,
        double? ratedSpeed,
        GearBoxProductData? gearboxData,
        GearBoxAdapterProductData? adapterData,
        bool suppressGearboxThermalLosses);

    /// <summary>
    /// Gets the load cycle at stage Motor Shaft
    /// </summary>
    /// <param name="motorTransmissionChain">A transmission chain starting at the motor</param>
    /// <returns>The load cycle at stage Motor Shaft</returns>
    ILoadCycleAtStage GetLoadCycleAtMotorShaft(ITransmissionChain motorTransmissionChain);

    /// <summary>
    /// Gets the symmetric load data.
    /// </summary>
    /// <param name="ratedTorque">The rated torque.</param>
    /// <param name="ratedSpeed">The rated speed.</param>
    /// <param name="gearboxData">The gearbox data.</param>
    /// <param name="adapterData">The adapter data.</param>
    /// <param name="suppressGearboxThermalLosses">If true: gearbox thermal losses are suppressed</param>
    /// <returns>all symmetric loads</returns>
    AllLoadsAtStage GetSymmetricLoadData(
        double? ratedTorque = null,
        double? ratedSpeed = null,
        GearBoxProductData? gearboxData = null,
        GearBoxAdapterProductData? adapterData = null,
        bool suppressGearboxThermalLosses = false);

    /// <summary>
    /// Gets the count of motors.
    /// </summary>
    /// <returns>count of motors</returns>
    int GetCountOfMotors();

    /// <summary>
    /// Apply calculated motor count to the calculated DC-link load
    /// </summary>
    /// <param name="discretizedLoad">The discretized load</param>
    /// <param name="calculatedLoadPoints">The calculated load points.</param>
    /// <returns>DC-link load, load points</returns>
    (IDiscretizedLoad, ICalculatedLoadPoints?) ApplyMotorCountToDcLinkLoad(
        IDiscretizedLoad discretizedLoad,
        ICalculatedLoadPoints? calculatedLoadPoints);

    /// <summary>
    /// Gets radial force
    /// </summary>
    /// <returns>radial force</returns>
    RadialForce? GetRadialForce();

    /// <summary>
    /// Gets radial force for a torque
    /// </summary>
    /// <param name="torque">torque</param>
    /// <returns>radial force for a torque</returns>
    double? GetRadialForceForTorque(double torque);

    /// <summary>
    /// Gets the tension torque for spindle mechanics
    /// </summary>
    /// <returns>tension torque</returns>
    double? GetTensionTorque();

    /// <summary>
    /// Gets the sum of the load inertia's for spindle mechanics
    /// </summary>
    /// <returns>sum of load inertia</returns>
    double? GetSumOfLoadInertia4SpindleMechanics();
}
