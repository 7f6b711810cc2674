/*
 * Applies a converter configuration change for a drive system. Arguments from RaiseInputChanged
 * are passed to the converter strategy. When the strategy publishes a result, its configuration is
 * stored in ConverterConfiguration and written to the motor together with MotorConfiguration. The
 * strategy's state is copied into this controller's State. Initialize must run before input is
 * raised so that the handlers are attached.
 */
namespace Desktop.Motor.UI.Backend.DriveSystem.ConverterChangeConfigurationController;

using System;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.Infrastructure.Adapter.Interfaces;

public class DriveSystemConverterChangeConfigurationController(
    IMotor motor,
    Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<ChangeConfigurationInput, ChangeConfigurationResult> converterStrategy,
    ControllerStateMachine<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>, ChangeConfigurationInput, ChangeConfigurationResult> 
        stateMachine
) : AbstractDriveSystemConfigurationController
{

    private IMotor Motor { get; } = motor;

    private ControllerStateMachine<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>, ChangeConfigurationInput, ChangeConfigurationResult>
        ChangeConfigurationStateMachine { get; } = stateMachine;

    private Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<ChangeConfigurationInput, ChangeConfigurationResult>
        ConverterStrategy { get; } = converterStrategy;

    public override void Initialize()
    {
        // Handlers are attached before the state machine is initialized. Deinitialize detaches
        // them only after shutting the machine down, so the strategy's events are observed while
        // the machine is active.
        ConverterStrategy.ResultChanged += OnConverterContextResultChanged;
        ConverterStrategy.StateChanged += OnConverterContextStateChanged;
        ChangeConfigurationStateMachine.Initialize();
    }
    
    public override void Deinitialize()
    {
        ChangeConfigurationStateMachine.Deinitialize();
        ConverterStrategy.ResultChanged -= OnConverterContextResultChanged;
        ConverterStrategy.StateChanged -= OnConverterContextStateChanged;
    }
    
    private void OnConverterContextStateChanged(object sender, EventArgs e)
    {
        //strategy is not initialized, to avoid null pointer exception at Motor-Strategy
        if (ConverterStrategy == null)
        {
            return;
        }

        // Either branch copies the strategy's state, so State follows ConverterStrategy.State for
        // every value.
        if (ConverterStrategy.State != SearchServiceState.ServiceSucceeded)
        {
            State = ConverterStrategy.State;
        }

        if (ConverterStrategy.State == SearchServiceState.ServiceSucceeded)
        {
            State = ConverterStrategy.State;
        }
    }
    
    private void OnConverterContextResultChanged(object sender, EventArgs e)
    {
        // A null result is ignored: the previously stored converter configuration stays and
        // nothing is saved.
        if (ConverterStrategy?.Result != null)
        {
            ConverterConfiguration = ConverterStrategy.Result?.Configuration;
            SaveConfigurationResults();
        }
    }

    private void SaveConfigurationResults()
    {
        // The flag is true only when the product's inverter mounting is ControlCabinet. It is
        // passed in one save call with the current motor configuration and the new converter
        // configuration.
        var useInverterMounting = Motor.GetInverterMountingOfProduct() == InverterMounting.ControlCabinet;
        Motor.SaveChangedConfiguration4DriveSystem(useInverterMounting, MotorConfiguration, ConverterConfiguration);
    }

    public override void RaiseInputChanged(params object[] args)
    {
        // Arguments go through unchanged; the strategy picks out the option, option value and
        // order numbers by their type.
        ConverterStrategy.StartCalc(args);
    }
}
