/*
 * Connects an axis that carries a direct geared motor, and is neither a drive-system nor a
 * linear-motor axis, to the geared-motor validation service. Event registration and existence
 * handling come from AbstractMotorBroker unchanged. The class adds the relevance test, builds the
 * input from the shared reader and the geared load helper, and copies the result fields onto the
 * motor.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.Infrastructure.Broker.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.VS_ValidateGearedMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Broker.ValidateGearedMotor;

public class ValidateGearedMotorBrokerStrategy(IAxis axis, IChangeObserver changeObserver, ISizerGlobalization globalization,
    ISizerLogging logging, IConfigurationResultsProviderFactory configResultsProviderFactory, ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, IMechanicalSystemDataFactory mechanicalSystemDataFactory,
    ILoad4DimensioningNotificationHandlerFactory loadNotificationHandlerFactory, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) : AbstractMotorBroker<ValidateGearedMotorInput, ValidateGearedMotorResult>(axis, changeObserver, globalization, logging, configResultsProviderFactory, loadDataProviderFactory, mechanicalSystemDataFactory, loadNotificationHandlerFactory, auxiliaryInterfacesFactory)
{
    protected override bool IsMotorRelevant()
    {
        // Evaluated left to right with short-circuiting, so GetPortfolioSettings is reached only
        // on a non-drive-system axis that has a motor. The IsAxis4DriveSystem and
        // IsAxis4LinearMotor tests make this strategy exclusive with the drive-system and
        // linear-motor strategies.
        return !Axis.IsAxis4DriveSystem() && Axis.GetMotor() != null &&
               Axis.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsDirectGearBoxMotor && !Axis.IsAxis4LinearMotor();
    }

    public override ValidateGearedMotorInput GetInputData()
    {
        var reader = CreateReader();
        var (loadRelatedData, settings) = GetGearedLoadAndSettings(reader);
        // Matches the drive-system input except that the configuration results provider is the
        // geared-motor one and no braking-resistor dimensioning is passed.
        return new ValidateGearedMotorInput(reader.RetrieveMotorDataId(), loadRelatedData, settings,
            AuxiliaryInterfacesFactory.Create(Axis), ConfigResultsProviderFactory.CreateForGearedMotor(Axis.Id), LogServiceMessage);
    }

    public override void SetValidationResult(ValidateGearedMotorResult result)
    {
        // The gearbox category comes from the result here, where the drive-system strategy passes
        // a fixed one. Planetary gearbox details are null when the result has no planetary gearbox
        // results.
        Motor?.SetValidationResults(result.CurrentData, result.SumOfMotorInertia, result.RequiredOutputFrequency,
            result.DimensioningStatus?.Constraints, result.DimensioningStatus?.Environment,
            result.DimensioningStatus?.LoadMotor, result.DimensioningStatus?.Mains,
            result.DimensioningStatus?.PortfolioSettings, result.DimensioningStatus?.DimensioningSpecs,
            result.DimensioningStatus?.OkProductAvailableInDatabase,
            result.DimensioningStatus?.OkOperatingConditions, result.GearBoxDimensioningStatus, 
            result.PlanetaryGearboxResults?.DetailsResults, result.GearboxFitsMotor, result.OkServiceFactor, result.GearboxCategory, result.ConfigurationEngineResult,
            result.ElectricalBrakingCheckResults, result.MechanicalBrakeCheckStatus, result.DefaultVpm, result.DimensioningStatus?.OkSelectedFreqConv);
    }
}
