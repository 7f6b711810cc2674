/*
 * Runs a two-step reset of a drive system. The motor configuration is recalculated first, and its
 * result names the frequency converter whose configuration is reset next. ResetOptions starts the
 * motor strategy with the selected base type data id. The motor state handler then starts the
 * converter strategy with the part number read from the motor result. The converter result handler
 * writes both configurations back to the motor and only then reports success. Initialize must run
 * before ResetOptions, or no handler reacts to the strategies.
 */
using System;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Desktop.Motor.UI.Backend.DriveSystem.ResetConfigurationController;

public class DriveSystemResetConfigurationController : AbstractDriveSystemConfigurationController
{
    private IAxis Axis { get; }
    private IMotor? Motor { get; }
    private Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> MotorStrategy { get; }
    private Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> ConverterStrategy { get; }
    private ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult> MotorStateMachine { get; }
    private ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult> ConverterStateMachine { get; }

    /// <summary>
    /// Motor is read once in the constructor and is dereferenced here with the null-forgiving
    /// operator, so an axis without a motor throws.
    /// </summary>
    private void OnRelevantInputChanged(object? sender, EventArgs e)
    {
        var motorInformation = Motor!.GetSelectedBaseTypeDataId();
        MotorStrategy.StartCalc(motorInformation);
    }

    private void OnConverterResetStateChanged(object? sender, EventArgs e)
    {
        if (ConverterStrategy == null)
        {
            return;
        }
        // ServiceSucceeded is not passed on here, since the controller is only done after the
        // converter result has been saved.
        if (ConverterStrategy.State != SearchServiceState.ServiceSucceeded)
        {
            State = ConverterStrategy.State;
        }
    }

    private void OnConverterResetResultChanged(object? sender, EventArgs e)
    {
        if (ConverterStrategy?.Result == null)
        {
            return;
        }

        // The result is cast to GetConfigurationResult. The converter configuration is stored
        // before saving because SaveConfigurationResults writes it together with the motor
        // configuration.
        ConverterConfiguration = ((GetConfigurationResult)ConverterStrategy.Result)?.Configuration;

        SaveConfigurationResults();
        State = SearchServiceState.ServiceSucceeded;
    }

    private void OnMotorResetResultChanged(object? sender, EventArgs e)
    {
        if (MotorStrategy?.Result == null)
        {
            return;
        }

        // This handler only stores the motor configuration. Starting the converter step is left to
        // the state handler.
        MotorConfiguration = ((GetConfigurationResult)MotorStrategy.Result)?.Configuration;
    }

    private void OnMotorResetStateChanged(object? sender, EventArgs e)
    {
        if (MotorStrategy == null)
        {
            return;
        }

        // Maps motor states onto the controller. Failure passes through. Success with a Valid
        // result status starts the converter step. Success with a missing or other status counts
        // as failure. Every other state is passed on unchanged.
        switch (MotorStrategy.State)
        {
            case SearchServiceState.ServiceFailed:
                State = SearchServiceState.ServiceFailed;
                break;
            // This guarded case must stay before the plain ServiceSucceeded case, which would
            // otherwise catch valid successes too.
            case SearchServiceState.ServiceSucceeded
            when MotorStrategy?.Result?.Configuration?.ResultStatus?.State == ResultState.Valid:
                var converterPartNumber = string.Empty;
                // The converter part number comes from the FrequencyConverter entry of the primary
                // consequences. A missing entry keeps it empty, a non-string value makes it null,
                // and both end in ServiceFailed.
                if (MotorStrategy.Result.Configuration.ConfigConsequence.PrimaryConsequenceDictionary.TryGetValue(
                        ConfigurationConsequenceList.FrequencyConverter, out object? value))
                {
                    converterPartNumber = value as string;
                }

                if (!string.IsNullOrEmpty(converterPartNumber))
                {
                    ConverterStrategy!.StartCalc(converterPartNumber);
                }
                else
                {
                    State = SearchServiceState.ServiceFailed;
                }

                break;
            case SearchServiceState.ServiceSucceeded:
                State = SearchServiceState.ServiceFailed;
                break;
            default:
                State = MotorStrategy!.State;
                break;
        }
    }

    public void ResetOptions()
    {
        OnRelevantInputChanged(this, EventArgs.Empty);
    }

    private void SaveConfigurationResults()
    {
        // Rebuilds the base type information from the motor's current selection, leaving the last
        // two values null. It is then stored together with the load factors and both new
        // configurations.
        var selectedBasetypeDataId = new MotorBasetypeInformation(Motor!.GetSelectedBaseTypeDataId(),
            Motor.GetSelectedBaseTypeOrderNumber(),
            Motor.GetSelectedBaseTypeProductFamily(),
            Motor.GetInverterMountingOfProduct(),
            null,
            null);

        Motor.SetSelectedDriveSystemAndOptions(selectedBasetypeDataId, Motor.GetLoadFactorsForSimpleSelection(),
            MotorConfiguration, ConverterConfiguration);
    }

    public DriveSystemResetConfigurationController(
        IAxis axis,
        Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> motorStrategy,
        Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> converterStrategy,
        ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult> motorStateMachine,
        ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult> converterStateMachine)
    {
        Axis = axis;
        Motor = axis.GetMotor();

        MotorStrategy = motorStrategy;
        ConverterStrategy = converterStrategy;
        MotorStateMachine = motorStateMachine;
        ConverterStateMachine = converterStateMachine;
    }

    public override void Initialize()
    {
        // Handlers are attached before each state machine is initialized.
        MotorStrategy.ResultChanged += OnMotorResetResultChanged;
        MotorStrategy.StateChanged += OnMotorResetStateChanged;
        MotorStateMachine.Initialize();

        ConverterStrategy.ResultChanged += OnConverterResetResultChanged;
        ConverterStrategy.StateChanged += OnConverterResetStateChanged;
        ConverterStateMachine.Initialize();
    }

    public override void Deinitialize()
    {
        // Each state machine is stopped before its strategy's handlers are removed.
        MotorStateMachine.Deinitialize();
        MotorStrategy.ResultChanged -= OnMotorResetResultChanged;
        MotorStrategy.StateChanged -= OnMotorResetStateChanged;

        ConverterStateMachine.Deinitialize();
        ConverterStrategy.ResultChanged -= OnConverterResetResultChanged;
        ConverterStrategy.StateChanged -= OnConverterResetStateChanged;
    }
}
