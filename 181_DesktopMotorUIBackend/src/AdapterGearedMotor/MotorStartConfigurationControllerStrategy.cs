/*
 * Builds the start-configuration input for the axis's motor, carrying a drive-train flag chosen by
 * the caller. The boolean StartCalc stores the flag and then starts the base calculation. Until it
 * has been called, GetStateOfInputs reports InputMissing and GetInputData throws. The
 * configuration inputs come from a builder factory keyed by axis id and culture, and the use case
 * is always Other.
 */
using System;
using System.Globalization;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor;

public class MotorStartConfigurationControllerStrategy : AbstractConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult>
{
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
    /// <summary>
    /// Null means no flag has been given yet; the boolean StartCalc sets it.
    /// </summary>
    private bool? _isDriveTrain = null;

    public MotorStartConfigurationControllerStrategy(IAxis axis, CultureInfo cultureInfo, IConfigInputBuilderFactory configInputBuilderFactory) : base(axis, cultureInfo)
    {
        _configInputBuilderFactory = configInputBuilderFactory;
    }

    public override StartConfigurationInput GetInputData()
    {
        if(!_isDriveTrain.HasValue)
        {
            throw new InvalidOperationException("_isDriveTrain must not be null");
        }
        var configInput4DriveTrainFlag = new ConfigInput4DriveTrainFlag(_isDriveTrain.Value);
        // The drive-train flag is the only extra input handed to the builder along with the axis
        // id and culture.
        var configInputs = _configInputBuilderFactory.CreateForMotor(Axis.Id, [configInput4DriveTrainFlag], CultureInfo);
        var startConfigurationInput = new StartConfigurationInput(configInputs, ConfigurationUseCase.Other);
        return startConfigurationInput;
    }

    public override ValidationState GetStateOfInputs()
    {
        if (Motor == null || 
            _isDriveTrain == null)
        {
            return ValidationState.InputMissing;
        }
        return ValidationState.Valid;
    }
    public override void StartCalc(params object[] args)
    {
        // The generic overload is rejected so that every start goes through the overload that
        // supplies the drive-train flag.
        throw new NotSupportedException();
    }

    public void StartCalc(bool isDriveTrain)
    {
        _isDriveTrain = isDriveTrain;

        // The flag is stored first because the base calculation may call GetStateOfInputs and
        // GetInputData; calling through base skips the override that throws.
        base.StartCalc();
    }
}
