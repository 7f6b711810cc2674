/*
 * Builds the input for starting a drive system configuration from a converter order number and,
 * optionally, a motor product data id. StartCalc pulls both values out of its untyped arguments
 * before it hands over to the base strategy. GetInputData and GetStateOfInputs then read the
 * stored fields, so StartCalc has to run first or GetInputData throws.
 */
using System;
using System.Globalization;
using System.Linq;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Desktop.Motor.UI.Backend.DriveSystem.MotorChangeConfigurationController;

public class DriveSystemConverterStartConfigurationControllerStrategy(IAxis axis, IConfigInputBuilderFactory configInputBuilderFactory,
    CultureInfo cultureInfo)
    : AbstractConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult>(axis, cultureInfo)
{
    /// <summary>
    /// Taken from the one string argument of StartCalc. It stays null when no string is passed, and
    /// more than one string makes SingleOrDefault throw.
    /// </summary>
    private string? _converterOrderNumber;
    private MotorProductDataId? _motorProductDataId;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory = configInputBuilderFactory;

    public override StartConfigurationInput GetInputData()
    {
        if (string.IsNullOrEmpty(_converterOrderNumber))
        {
            throw new InvalidOperationException("_converterOrderNumber must not be empty");
        }

        // With a product data id, the 4StartConfig builder variant is used and also receives the
        // id. Otherwise only the order number goes in. Both paths use the Other use case.
        if (_motorProductDataId is not null)
        {
            return new StartConfigurationInput(
                _configInputBuilderFactory.CreateForDriveSystem4StartConfig(Axis.Id, _motorProductDataId, _converterOrderNumber, null,
                    CultureInfo), ConfigurationUseCase.Other);

        }
        return new StartConfigurationInput(
            _configInputBuilderFactory.CreateForDriveSystem(Axis.Id, _converterOrderNumber, null, CultureInfo),
               ConfigurationUseCase.Other);
    }

    /// <summary>
    /// Reads inverter order numbers from the motor. The converter order number always fills the
    /// last slot of the result.
    /// </summary>
    private IOrderNumbers BuildOrderNumbers()
    {
        var driveSystemInverterOrderNumbers = Motor!.GetDriveSystemInverterOrderNumbers(_converterOrderNumber!);

        if (driveSystemInverterOrderNumbers != null)
        {
            // For a motor-mounted inverter, the primary number from the motor replaces the
            // converter number in the first slot. The secondary numbers are passed along either
            // way.
            return new OrderNumbers(Motor.GetInverterMountingOfProduct() == InverterMounting.MotorMounted
                ? driveSystemInverterOrderNumbers.PrimaryOrderNumber
                : _converterOrderNumber, driveSystemInverterOrderNumbers.SecondaryOrderNumbers, _converterOrderNumber);
        }

        return new OrderNumbers(_converterOrderNumber, null, _converterOrderNumber);
    }

    public override ValidationState GetStateOfInputs()
    {
        // An empty order number still yields Valid here, although GetInputData rejects it.
        if (Motor == null || _converterOrderNumber == null)
        {
            return ValidationState.ValidationIsNotPossible;
        }

        return ValidationState.Valid;
    }

    public override void StartCalc(params object[] args)
    {
        _converterOrderNumber = args.OfType<string>().SingleOrDefault();
        _motorProductDataId = args.OfType<MotorProductDataId>().SingleOrDefault();
        base.StartCalc(args);
    }
}
