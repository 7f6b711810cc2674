/*
 * Motor-side strategy that turns a chosen configuration option and option value into input for a
 * change-configuration calculation on the axis's motor. StartCalc records the selection before
 * handing off to the base class, and GetStateOfInputs checks it. GetInputData then combines it
 * with the motor's order numbers and the axis's configuration context.
 */
using System.Globalization;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Desktop.Motor.UI.Backend.DriveSystem.MotorChangeConfigurationController;

public class DriveSystemMotorChangeConfigurationControllerStrategy : AbstractConfigurationControllerStrategy<ChangeConfigurationInput, ChangeConfigurationResult>
{
    private IOption? _option;
    private IOptionValue? _optionValue;
    public string? ConnectedOrderNumber { get; internal set; } = null;

    public DriveSystemMotorChangeConfigurationControllerStrategy(IAxis? axis, CultureInfo cultureInfo)
        : base(axis, cultureInfo)
    {
    }

    public override ChangeConfigurationInput GetInputData()
    {
        IOrderNumbers? orderNumbers = null;
        ConfigContext? configContext = null;

        // Without a motor or an axis, the matching part of the input stays null; GetStateOfInputs
        // reports NotValid when the motor is missing.
        if (Motor != null)
        {
            orderNumbers = Motor.GetDriveSystemMotorOrderNumbers();
        }

        if (Axis != null)
        {
            configContext =
                new ConfigContext(Axis.GetDriveSystemMotorConfigContextParameters());
        }

        return new ChangeConfigurationInput(configContext, orderNumbers, CultureInfo, _option, _optionValue);
    }

    public override ValidationState GetStateOfInputs()
    {
        // A combobox option is valid without a value: Combobox with a null value gives Valid,
        // while any other render type with a null value gives NotValid.
        if (Motor == null || _option == null || (_option.RenderType != RenderTypes.Combobox && _optionValue == null))
        {
            return ValidationState.NotValid;
        }

        return ValidationState.Valid;
    }

    public override void StartCalc(params object[] args)
    {
        // SingleOrDefault allows zero or one of each type. With no arguments both fields become
        // null, so the inputs are NotValid; two options or two values throw
        // InvalidOperationException.
        _option = args.OfType<IOption>().SingleOrDefault();
        _optionValue = args.OfType<IOptionValue>().SingleOrDefault();

        base.StartCalc(args);
    }
}
