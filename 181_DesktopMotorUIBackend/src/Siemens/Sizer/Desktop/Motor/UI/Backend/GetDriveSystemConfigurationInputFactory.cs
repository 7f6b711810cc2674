using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using System.Globalization;

namespace Desktop.Motor.UI.Backend;

/// <summary>
/// This class is used to create the <see cref="GetConfigurationInput"/> for both the motor and the converter.
/// </summary>
public class GetDriveSystemConfigurationInputFactory
{
  /// <summary>
  /// The axis, motor and culture are fixed for the factory's lifetime, so every input it builds
  /// refers to the same axis.
  /// </summary>
  public GetDriveSystemConfigurationInputFactory(
    IReadOnlyAxis axis,
    IReadOnlyMotor motor,
    IConfigInputBuilderFactory configInputBuilderFactory,
    CultureInfo culture
  )
  {
    Axis = axis;
    Motor = motor;
    ConfigInputBuilderFactory = configInputBuilderFactory;
    Culture = culture;
  }

  private IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }
  private IReadOnlyMotor Motor { get; }
  private IReadOnlyAxis Axis { get; }
  private CultureInfo Culture { get; }

  /// <summary>
  /// Create a <see cref="GetConfigurationInput"/> for a geared or base type motor of Drive system.
  /// </summary>
  /// <returns>Input for the configurator in the Drive systems context</returns>
  public GetConfigurationInput GetDriveSystemMotorInputData()
  {
    // The geared-motor builder is used for both geared and base type motors of a drive system, and
    // both requests run under the CAESAR_DM use case.
    return new GetConfigurationInput(
      ConfigInputBuilderFactory.CreateForGearedMotor(Axis.Id, null, Culture),
      ConfigurationUseCase.Other
    );
  }

  /// <summary>
  /// Create the input data for a converter belonging to a drive system.
  /// </summary>
  /// <param name="converterOrderNumber">The order number being used.</param>
  /// <returns>Specialized input for the configurator related to a drive system.</returns>
  public GetConfigurationInput GetDriveSystemConverterInputData(string converterOrderNumber)
  {
    // The converter input is keyed by the axis and the given order number. The order number is
    // passed on unchecked, so an empty or unknown value reaches the configurator as is.
    return new GetConfigurationInput(
      ConfigInputBuilderFactory.CreateForDriveSystem(Axis.Id, converterOrderNumber, null, Culture),
      ConfigurationUseCase.Other
    );
  }
}
