/*
 * Assembles the inputs for the services that compute the torque factor of a simple motor
 * selection, starting from a speed factor the caller has already chosen. The standard variant
 * gathers the portfolio selection settings, the supply system, the geared dimensioning specs, a
 * converter data provider and the axis data for the motor. The drive-system variant passes the
 * full geared specs and the permanently divergent supply voltage in place of a supply system.
 */
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelectionOfDriveSystems;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend;

public static class GetTorqueFactorForSimpleSelectionInputFactory
{
  public static GetTorqueFactorForSimpleSelectionInput GetInputData(
    double speedFactor,
    MotorProductDataId motorProductDataId,
    IConverterDataProviderFactory converterDataProviderFactory,
    IAxisDataForMotorFactory axisDataForMotorFactory,
    IAxis? axis)
  {
    var portfolioSettings = axis?.GetPortfolioSettings().GetMotorPortfolioSelectionSettings();
    // Falls back to 400 V 3AC 50 Hz when no axis is given.
    var supplySystemType = axis?.GetPortfolioSettings().GetStandardSupplySystem() ?? StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz;
    var inputReader = new ServiceInputReaderFromAdapter(axis, axis?.GetMotor());
    var gdSpecs = inputReader.ReadGearedDimensioningSpecifications();
    // ?? is evaluated before ?:, so the geared-specific specs are passed only when the motor
    // reports itself as geared; otherwise null is passed.
    var gdUseCaseData = axis?.GetMotor()?.IsGearedMotor() ?? false ? gdSpecs.GearedSpecificDimSpecs : null;
    // Both providers are looked up by axis id, so a non-null axis is needed from this point on.
    var converterDataProvider = converterDataProviderFactory.GetConverterDataProvider(axis!.Id);
    var axisDataForMotors = axisDataForMotorFactory.GetAxisDataForMotor(axis?.Id);

    return new GetTorqueFactorForSimpleSelectionInput(
      motorProductDataId,
      portfolioSettings,
      speedFactor,
      gdSpecs.MotorDimSpecs,
      gdUseCaseData,
      supplySystemType,
      converterDataProvider,
      axisDataForMotors);
  }


  /// <summary>
  /// Method to create the input for <see cref="SS_GetTorqueFactorForSimpleSelectionOfDriveSystems"/>
  /// </summary>
  /// <returns>The input for drive system torque factor calculation.</returns>
  public static GetTorqueFactorForSimpleSelectionOfDriveSystemsInput GetInputDataOfDriveSystem(
    double speedFactor,
    MotorProductDataId motorProductDataId,
    IAxisDataForMotorFactory axisDataForMotorFactory,
    IAxis? axis)
  {

    var inputReader = new ServiceInputReaderFromAdapter(axis, axis?.GetMotor());
    var portfolioSettings = inputReader.ReadMotorPortfolioSettings();
    var gdSpecs = inputReader.ReadGearedDimensioningSpecifications();
    var axisDataForMotors = axisDataForMotorFactory.GetAxisDataForMotor(axis!.Id);
    // Takes the voltage straight from the axis portfolio settings, with no default value.
    var permanentlyDivergentSupplyVoltage = axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value;
    return new GetTorqueFactorForSimpleSelectionOfDriveSystemsInput(
      motorProductDataId,
      portfolioSettings,
      speedFactor,
      permanentlyDivergentSupplyVoltage,
      gdSpecs,
      axisDataForMotors);
  }
}
