using Shared.Common.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;

/// <summary>
/// Interface for simple selection load data provider.
/// </summary>
public interface ISimpleSelectionLoadDataProviderForRotaryMotors : ICloneable<ISimpleSelectionLoadDataProviderForRotaryMotors>
{
    /// <summary>
    /// Gets the load data.
    /// </summary>
    /// <param name="ratedTorque">The rated torque.</param>
    /// <param name="ratedSpeed">The rated speed.</param>
    /// <param name="gearboxData">The gearbox data.</param>
    /// <param name="adapterData">The adapter data.</param>
    /// <param name="suppressGearboxThermalLosses">If true: gearbox thermal losses are suppressed</param>
    /// <returns>Load data</returns>
    AllLoadsAtStage GetLoadData(
        double? ratedTorque,
        double? ratedSpeed,
        GearBoxProductData? gearboxData,
        GearBoxAdapterProductData? adapterData,
        bool suppressGearboxThermalLosses);

    /// <summary>
    /// Gets the count of motors.
    /// </summary>
    /// <returns>count of motors</returns>
    int GetCountOfMotors();
}
