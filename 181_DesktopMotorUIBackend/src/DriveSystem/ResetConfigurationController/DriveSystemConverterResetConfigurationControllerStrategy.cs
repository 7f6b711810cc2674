/*
 * Prepares a reset of the converter configuration from a single order number. StartCalc wraps the
 * string argument in an OrderNumbers object. GetInputData passes that object's base type order
 * number to the drive system input builder with the Reset use case.
 */
using System.Globalization;
using System.Linq;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using IOrderNumbers=Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers;

namespace Desktop.Motor.UI.Backend.DriveSystem.ResetConfigurationController;

public class DriveSystemConverterResetConfigurationControllerStrategy(IAxis axis, IConfigInputBuilderFactory configInputBuilderFactory,
    CultureInfo cultureInfo)
    : AbstractConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult>(axis, cultureInfo)
{
    private IOrderNumbers? _converterOrderNumbers;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory = configInputBuilderFactory;

    public override StartConfigurationInput? GetInputData()
    {
        // The field is null until StartCalc has run, and callers then get no input.
        if (_converterOrderNumbers == null) {return null;}

        return new StartConfigurationInput(_configInputBuilderFactory.CreateForDriveSystem(Axis.Id, _converterOrderNumbers.BaseTypeOrderNumber,
            null, CultureInfo), ConfigurationUseCase.Reset);
    }

    public override ValidationState GetStateOfInputs()
    {
        if (_converterOrderNumbers == null)
        {
            return ValidationState.ValidationIsNotPossible;
        }

        // Alles ok, es ist was fertig zum rechnen
        return ValidationState.Valid;
    }

    public override void StartCalc(params object[] args)
    {
        try
        {
            // Single throws unless exactly one string argument is given. The catch then stores an
            // OrderNumbers of all nulls, so the field is never null after StartCalc and
            // GetStateOfInputs reports Valid.
            _converterOrderNumbers = args.OfType<string>().Select(ordernumber => new OrderNumbers(null, null, ordernumber))
                .Single();
        }
        catch
        {
            _converterOrderNumbers = new OrderNumbers(null, null, null);
        }
        base.StartCalc(args);
    }
}
