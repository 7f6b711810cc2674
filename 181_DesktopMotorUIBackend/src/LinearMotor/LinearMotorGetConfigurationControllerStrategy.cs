// Reads the current option configuration of a linear motor (missing from the first commit): the rotary strategy with the linear motor's input builder.
using System.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend.LinearMotor;

/// <summary>
/// Registers for the same axis and motor notifications as the rotary strategy; the configuration
/// input is built from the linear base type and the order numbers the motor holds for configuration.
/// </summary>
public class LinearMotorGetConfigurationControllerStrategy(
    IAxis axis,
    IChangeObserver changeObserver,
    IConfigInputBuilderFactory configInputBuilderFactory,
    CultureInfo culture)
    : GetConfigurationControllerStrategy(axis, changeObserver, configInputBuilderFactory, culture), IGetConfigurationControllerStrategy
{
    /// <summary>
    /// Without a motor on the axis the input is built from the axis alone.
    /// </summary>
    public new GetConfigurationInput GetInputData()
    {
        var motor = axis.GetMotor();
        var configInputBuilder = motor == null
            ? configInputBuilderFactory.CreateForLinearMotor(axis.Id, null, null, culture)
            : configInputBuilderFactory.CreateForLinearMotor4CurrentConfig(axis.Id, motor.GetSelectedLinearBaseTypeDataId(),
                motor.GetOrderNumbersForConfiguration(), culture);
        return new GetConfigurationInput(configInputBuilder, ConfigurationUseCase.Other);
    }
}
