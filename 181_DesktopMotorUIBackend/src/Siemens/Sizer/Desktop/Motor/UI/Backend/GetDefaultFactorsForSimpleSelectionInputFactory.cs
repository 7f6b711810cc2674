/*
 * Builds the service inputs that ask for the default simple-selection factors of a motor product.
 * There are two variants: the standard motor case and the drive-system case. Both variants read
 * portfolio settings and geared dimensioning specifications from the axis and its motor through a
 * ServiceInputReaderFromAdapter. They then pack these values with the product id into an input
 * record. The standard variant also derives the supply system and its voltage and adds auxiliary
 * interfaces. The drive-system variant adds the permanently divergent supply voltage and the axis
 * data for the motor.
 */
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend;

/// <summary>
/// Factory to create the global input for <see cref="SS_GetDefaultFactorsForSimpleSelection"/>
/// </summary>
internal static class GetDefaultFactorsForSimpleSelectionInputFactory
{
  public static GetDefaultFactorsForSimpleSelectionInput GetInputData(MotorProductDataId motorProductDataId,
    IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
    IReadOnlyAxis? axis)
  {
    var inputReader = new ServiceInputReaderFromAdapter(axis, axis?.GetMotor());
    var portfolioSettings = inputReader.ReadMotorPortfolioSettings();
    // Without an axis the supply system falls back to 400 V 3AC 50 Hz. The voltage passed on below
    // is derived from this same enum value, so the two always match.
    var supplySystemType = axis?.GetPortfolioSettings().GetStandardSupplySystem() ?? StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz;
    var gdSpecs = inputReader.ReadGearedDimensioningSpecifications();
    // ?? binds tighter than ?:, so this reads (IsGearedMotor ?? false) ? geared specs : null. A
    // missing axis or motor counts as not geared and yields null.
    var gdUseCaseData = axis?.GetMotor()?.IsGearedMotor() ?? false ? gdSpecs.GearedSpecificDimSpecs : null;
    var auxiliaryInterfaces = auxiliaryInterfacesFactory.Create(axis);
    return new GetDefaultFactorsForSimpleSelectionInput(
      motorProductDataId,
      new PortfolioAndDimSpecSettings(
        portfolioSettings,
        gdSpecs.MotorDimSpecs,
        gdUseCaseData,
        new DataToDetermineMotorVoltages(
          supplySystemType,
          supplySystemType.GetVoltageFromStandardSupplySystemEnum())),
      auxiliaryInterfaces
    );
  }

  /// <summary>
  /// Method to create the input for <see cref="SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems"/>
  /// </summary>
  /// <returns>The input for drive system speed factor calculation.</returns>
  public static GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput GetInputDataOfDriveSystem(MotorProductDataId motorProductDataId,
    IAxisDataForMotorFactory axisDataForMotorFactory,
    IAxis? axis)
  {
    var inputReader = new ServiceInputReaderFromAdapter(axis, axis?.GetMotor());
    var portfolioSettings = inputReader.ReadMotorPortfolioSettings();
    // A missing axis gives 0 as the divergent supply voltage.
    var permanentlyDivergentSupplyVoltage = axis?.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value ?? 0;
    var gdSpecs = inputReader.ReadGearedDimensioningSpecifications();
    // Reads axis.Id without a null check, so callers must pass an axis here.
    var axisDataForMotors = axisDataForMotorFactory.GetAxisDataForMotor(axis!.Id);

    return new GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput(
      motorProductDataId,
      portfolioSettings,
      permanentlyDivergentSupplyVoltage,
      gdSpecs,
      axisDataForMotors
    );
  }
}
