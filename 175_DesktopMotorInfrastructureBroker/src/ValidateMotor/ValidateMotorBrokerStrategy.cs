/*
 * Connects an axis that carries a motor that is not geared, and is neither a drive-system nor a
 * linear-motor axis, to the plain-motor validation service. Event registration comes from
 * AbstractMotorBroker unchanged. The class builds the input from separate reader calls and the
 * rotary load factory, then either writes the result onto the motor or deletes the stored result.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.Infrastructure.Broker.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.VS_ValidateMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Broker.ValidateMotor;

public class ValidateMotorBrokerStrategy(IAxis axis, IChangeObserver changeObserver, ISizerGlobalization globalization,
    ISizerLogging logging, IConfigurationResultsProviderFactory configurationResultsProviderFactory,
    ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, IMechanicalSystemDataFactory mechanicalSystemDataFactory,
    ILoad4DimensioningNotificationHandlerFactory loadNotificationHandlerFactory, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) : AbstractMotorBroker<ValidateMotorInput, ValidateMotorResult>(axis, changeObserver, globalization, logging, configurationResultsProviderFactory,  loadDataProviderFactory, mechanicalSystemDataFactory, loadNotificationHandlerFactory, auxiliaryInterfacesFactory)
{
    protected override bool IsMotorRelevant()
    {
        var motor = Axis.GetMotor();
        // The motor null check comes first, so IsGearedMotor is never called on null. The
        // drive-system and linear tests make this strategy exclusive with those two strategies.
        return motor != null && !Axis.IsAxis4DriveSystem() && !motor.IsGearedMotor() && !Axis.IsAxis4LinearMotor();
    }

    public override ValidateMotorInput GetInputData()
    {
        var reader = CreateReader();
        // Reads the dimensioning specifications, portfolio settings and standard voltage supply
        // one by one instead of using the geared load helper. The load provider comes from the
        // rotary load factory for this axis id.
        return new ValidateMotorInput(reader.RetrieveMotorDataId(), ConfigResultsProviderFactory.CreateForMotor(Axis.Id),
            LoadDataProviderFactory.Create(Axis.Id), reader.RetrieveDimensioningSpecifications(),
            reader.RetrieveMotorPortfolioSettings(), reader.RetrieveStandardVoltageSupply(),
            AuxiliaryInterfacesFactory.Create(Axis), LogServiceMessage);
    }

    public override void SetValidationResult(ValidateMotorResult result)
    {
        // A null result deletes the stored plain-motor validation result instead of writing one.
        if (result == null)
        {
            Motor?.DeleteValidateMotorValidationResult();
            return;
        }

        // Passes no gearbox values, unlike the geared-motor setter. The dimensioning values are
        // read with ?. and become null when there is no dimensioning status.
        Motor?.SetValidationResults(result.CurrentData, result.SumOfMotorInertia, result.RequiredOutputFrequency,
            result.DimensioningStatus?.Constraints, result.DimensioningStatus?.Environment,
            result.DimensioningStatus?.LoadMotor, result.DimensioningStatus?.Mains,
            result.DimensioningStatus?.PortfolioSettings, result.DimensioningStatus?.DimensioningSpecs,
            result.DimensioningStatus?.OkProductAvailableInDatabase,
            result.DimensioningStatus?.OkOperatingConditions, result.ConfigurationEngineResult,
            result.BrakingCheckResults, result.MechanicalBrakeCheckStatus, result.DefaultVpm,
            result.DimensioningStatus?.OkSelectedFreqConv);
    }
}
