/*
 * Prepares a reset of the geared motor configuration for the axis. The input is built from the
 * axis id alone, so StartCalc only marks the strategy calculable and passes its arguments on to
 * the base.
 */
using System.Globalization;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend.DriveSystem.ResetConfigurationController;

public class DriveSystemMotorResetConfigurationControllerStrategy(IAxis axis, IConfigInputBuilderFactory configInputBuilderFactory,
    CultureInfo cultureInfo)
    : AbstractConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult>(axis, cultureInfo)
{
    private bool _isCalculable;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory = configInputBuilderFactory;

    public override StartConfigurationInput GetInputData()
    {
        return new StartConfigurationInput(_configInputBuilderFactory.CreateForGearedMotor(Axis.Id, null, CultureInfo), ConfigurationUseCase.Reset);
    }

    public override ValidationState GetStateOfInputs()
    {
        // Validation stays impossible until StartCalc has run once and the axis has a motor. The
        // flag is never cleared afterwards.
        if (Motor == null || !_isCalculable)
        {
            return ValidationState.ValidationIsNotPossible;
        }

        // Alles ok, es ist was fertig zum rechnen
        return ValidationState.Valid;
    }

    public override void StartCalc(params object[] args)
    {
        _isCalculable = true;
        base.StartCalc(args);
    }
}
