/*
 * Assembles ramp-up calculators for a rotary-motor axis from injected data providers and
 * factories. Each public entry point returns null for a missing axis, motor or input object.
 * Otherwise it picks the converter data provider and converter current calculator, using the
 * drive-system variants when the axis belongs to a drive system. It then reads the ramp-up user
 * input from the axis and hands everything to InternalCreate. InternalCreate returns null for
 * linear-motor axes, bundles the providers with the operating conditions and can attach a
 * configuration consequence provider. CreatePowerCalculator wraps the result of Create in a
 * RampUpPowerCalculator.
 */
using Desktop.Common.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Common.DomainServices.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation.RampUp;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using IConfigurationResultsProviderFactory = Shared.Motor.Infrastructure.Interfaces.Factories.IConfigurationResultsProviderFactory;

namespace Desktop.Motor.Infrastructure.Factories;


/// <summary>
/// The primary-constructor parameters are copied into the private get-only properties below, and
/// the methods use those properties.
/// </summary>
public class RampUpCalculatorFactory(
    IDBAdapterForMotors dbAdapterForMotors,
    IDBAdapterForMotorSeries dbAdapterForMotorSeries,
    IDeraterFactoryProvider deraterFactoryProvider,
    IMotorCurveDataProvider motorCurveDataProvider,
    IRatedPointProvider ratedPointProvider,
    ISystemicDataAtGearboxProvider systemicDataAtGearboxProvider,
    IConfigurationResultsProviderFactory configResultsProviderFactory,
    IConverterDataProviderFactory converterDataProviderFactory,
    IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory,    
    IConverterDimensioningCalculatorFactory converterDimensioningCalculatorFactory,
    IConverterCurrentCalculatorForDriveSystemFactory converterCurrentCalculatorForDriveSystemFactory,
    IAxisDataForMotorFactory axisDataForMotorFactory,
    ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
    IMotorVoltageDeterminator motorVoltageDeterminator)
    : IRampUpCalculatorFactory
{
    private IDBAdapterForMotors DbAdapterForMotors { get; } = dbAdapterForMotors;
    private IDBAdapterForMotorSeries DbAdapterForMotorSeries { get; } = dbAdapterForMotorSeries;
    private IDeraterFactoryProvider DeraterFactoryProvider { get; } = deraterFactoryProvider;
    private IMotorCurveDataProvider MotorCurveDataProvider { get; } = motorCurveDataProvider;
    private IRatedPointProvider RatedPointProvider { get; } = ratedPointProvider;
    private ISystemicDataAtGearboxProvider SystemicDataAtGearboxProvider { get; } = systemicDataAtGearboxProvider;
    private IMotorVoltageDeterminator MotorVoltageDeterminator { get; } = motorVoltageDeterminator;
    private IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; } = configResultsProviderFactory;
    private IConverterDataProviderFactory ConverterDataProviderFactory { get; } = converterDataProviderFactory;
    private IConverterDataProviderForDriveSystemFactory ConverterDataProviderForDriveSystemFactory { get; } = converterDataProviderForDriveSystemFactory;
    private IConverterDimensioningCalculatorFactory ConverterConverterDimensioningCalculatorFactory { get; } = converterDimensioningCalculatorFactory;
    private IConverterCurrentCalculatorForDriveSystemFactory ConverterCurrentCalculatorForDriveSystemFactory { get; } = converterCurrentCalculatorForDriveSystemFactory;
    private IAxisDataForMotorFactory AxisDataForMotorFactory { get; } = axisDataForMotorFactory;
    private ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; } = loadDataProviderFactory;


    /// <summary>
    /// Returns null in every case where Create would, and checks the axis and motor before calling
    /// it. The user input settings are read again here for the power calculator, separately from
    /// the copy that Create reads for the inner calculator.
    /// </summary>
    public IRampUpPowerCalculator? CreatePowerCalculator(Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis axis)
    {
        if (axis is null)
            return null;

        if (axis.GetMotor() is null)
            return null;

        var calculator = Create(axis);
        if (calculator is null)
            return null;

        var userInputSettings = GetUserInputSettings(axis);
        return new RampUpPowerCalculator(calculator, userInputSettings);
    }

    public IRampUpCalculator? Create(Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis axis)
    {
        if (axis is null)
            return null;

        var motor = axis.GetMotor();
        if (motor is null)
            return null;

        // Uses the motor's currently selected base type, passes -1 as the converter series id and
        // turns configuration on.
        var motorProductDataId = motor.GetSelectedBaseTypeDataId();
        // Drive-system axes get their data provider and current calculator from the drive-system
        // factories, and other axes use the standard converter factories. Each Create variant
        // makes this same choice.
        var dataProvider = axis.IsAxis4DriveSystem() ? ConverterDataProviderForDriveSystemFactory.CreateConverterDataProvider(axis.Id) : ConverterDataProviderFactory.GetConverterDataProvider(axis.Id);
        var currentCalculator = axis.IsAxis4DriveSystem() ? ConverterCurrentCalculatorForDriveSystemFactory.GetConverterCurrentCalculator(axis.Id) : ConverterConverterDimensioningCalculatorFactory.CreateForRampUp(axis.Id);
        var userInputSettings = GetUserInputSettings(axis);
        return InternalCreate(axis, motor, motorProductDataId, -1, true, dataProvider, currentCalculator!, userInputSettings);
    }

    /// <summary>
    /// Evaluates a motor described by motorInputData instead of the axis's selected motor. The axis
    /// must still have a motor, because InternalCreate reads dimensioning specs from it.
    /// </summary>
    public IRampUpCalculator? CreateForCurrentMotor(Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis axis, RampUpMotorInputData motorInputData)
    {
        if (axis is null)
            return null;

        var motor = axis.GetMotor();
        if (motor is null)
            return null;

        if (motorInputData is null)
            return null;

        // For example, IsDeltaConnection true gives Connection.Delta and false gives
        // Connection.Star. The product id is built from the order number and short options with an
        // empty third part. It is then combined with the connection and with the gearbox and
        // adapter full order numbers.
        var connection = motorInputData.IsDeltaConnection ? Connection.Delta : Connection.Star;
        var motorProductDataId = new MotorProductDataId(new MotorBaseTypeId(new ProductId(motorInputData.MotorOrderNumber, motorInputData.MotorShortOptions, "")), connection, motorInputData.GearboxFullOrderNo, motorInputData.AdapterFullOrderNo);
        var dataProvider = axis.IsAxis4DriveSystem() ? ConverterDataProviderForDriveSystemFactory.CreateConverterDataProvider(axis.Id) : ConverterDataProviderFactory.GetConverterDataProvider(axis.Id);
        var currentCalculator = axis.IsAxis4DriveSystem() ? ConverterCurrentCalculatorForDriveSystemFactory.GetConverterCurrentCalculator(axis.Id) : ConverterConverterDimensioningCalculatorFactory.CreateForRampUp(axis.Id);
        var userInputSettings = GetUserInputSettings(axis);
        // Configuration is off here, so no configuration consequence provider is attached. The
        // converter series comes from the input data.
        return InternalCreate(axis, motor, motorProductDataId, motorInputData.ConverterSeriesId, false, dataProvider, currentCalculator!, userInputSettings);
    }

    /// <summary>
    /// Keeps the axis's selected motor but evaluates the converter described by converterInputData.
    /// </summary>
    public IRampUpCalculator? CreateForCurrentConverter(Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis axis, RampUpConverterInputData converterInputData)
    {
        if (axis is null)
            return null;

        var motor = axis.GetMotor();
        if (motor is null)
            return null;

        if (converterInputData is null)
            return null;

        var motorProductDataId = motor.GetSelectedBaseTypeDataId();
        // Only non-drive-system axes pass converterInputData to the provider and calculator
        // factories. A drive-system axis ignores it here and gets the same objects as in Create,
        // though its ConverterSeriesId is still passed on.
        var dataProvider = axis.IsAxis4DriveSystem() ? ConverterDataProviderForDriveSystemFactory.CreateConverterDataProvider(axis.Id) : ConverterDataProviderFactory.CreateForRampUpCurrentConverter(axis.Id, converterInputData);
        var currentCalculator = axis.IsAxis4DriveSystem() ? ConverterCurrentCalculatorForDriveSystemFactory.GetConverterCurrentCalculator(axis.Id) : ConverterConverterDimensioningCalculatorFactory.CreateForRampUp(axis.Id, converterInputData);
        var userInputSettings = GetUserInputSettings(axis);
        return InternalCreate(axis, motor, motorProductDataId, converterInputData.ConverterSeriesId, true, dataProvider!, currentCalculator!, userInputSettings);
    }

    private IRampUpCalculator? InternalCreate(Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis axis, Shared.Motor.Infrastructure.Adapter.Interfaces.IReadOnlyMotor motor, MotorProductDataId motorProductDataId, int converterSeriesId,
                                              bool useConfiguration,
                                              Shared.Motor.DomainServices.Interfaces.IConverterDataProvider converterDataProvider,
                                              Shared.Converter.DomainServices.Interfaces.Common.IConverterDimensioningCalculator converterCurrentCalculator,
                                              RampUpUserInputSettings rampUpUserInputSettings)
    {
        // Linear-motor axes yield null. This check runs only after the callers have already built
        // their data provider and current calculator.
        if (axis.IsAxis4LinearMotor())
        {
            return null;
        }

        // The axis data provider and load data provider are created on each call for this axis id,
        // alongside the injected providers shared by all calls.
        var dataProviders = new DataProviders(DeraterFactoryProvider,
                                              MotorCurveDataProvider,
                                              RatedPointProvider,
                                              SystemicDataAtGearboxProvider,
                                              converterDataProvider,
                                              converterCurrentCalculator,
                                              AxisDataForMotorFactory.GetAxisDataForMotor(axis.Id),
                                              LoadDataProviderFactory.Create(axis.Id));

        // Geared dimensioning specs are included when the motor is geared or the axis is part of a
        // drive system, and null is passed otherwise. For example, a non-geared motor on a
        // drive-system axis still passes GetGearedSpecificDimSpecs().
        var isGearboxModel = motor.IsGearedMotor() || axis.IsAxis4DriveSystem();
        // The selected control mode is read twice: once for the motor's dimensioning specs and
        // once as the last argument.
        var operatingConditionsData = new OperatingConditionsData(motor.GetMotorDimensioningSpecifications(axis.GetSelectedControlMode()),
                                                                  isGearboxModel ? motor.GetGearedSpecificDimSpecs() : null,
                                                                  axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings(),
                                                                  converterSeriesId,
                                                                  axis.GetPortfolioSettings().GetStandardSupplySystem(),
                                                                  axis.GetSelectedControlMode());

        // Stays null when useConfiguration is false, so in that case RampUpCalculator receives no
        // consequence provider.
        IMotorConfigConsequenceProvider? configurationConsequence = null;
        if (useConfiguration)
        {
            configurationConsequence = CreateConfigConsequenceProvider(axis);
        }

        return new RampUpCalculator(DbAdapterForMotors, DbAdapterForMotorSeries, dataProviders, operatingConditionsData, motorProductDataId, configurationConsequence, rampUpUserInputSettings, MotorVoltageDeterminator);
    }

    /// <summary>
    /// Chooses the configuration results provider by axis kind. A drive-system axis comes first;
    /// next, an enabled gearbox portfolio gives the adapter-geared or geared variant; otherwise the
    /// plain motor variant is used. Each result is cast with as, so a provider that does not
    /// implement IMotorConfigConsequenceProvider becomes null, the same as when configuration is
    /// off.
    /// </summary>
    private IMotorConfigConsequenceProvider? CreateConfigConsequenceProvider(Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis axis)
    {
        if (axis.IsAxis4DriveSystem())
        {
            return ConfigResultsProviderFactory.CreateForDriveSystem(axis.Id) as IMotorConfigConsequenceProvider;
        }

        var gearboxPortfolio = axis.GetPortfolioSettings().GetGearBoxForPortfolio();
        if (gearboxPortfolio.IsEnabled)
        {
            // MotorTypeIsAdapterGearBoxMotor is read only when the gearbox portfolio is enabled.
            if (gearboxPortfolio.MotorTypeIsAdapterGearBoxMotor)
            {
                return ConfigResultsProviderFactory.CreateForAdapterGearedMotor(axis.Id) as IMotorConfigConsequenceProvider;
            }
            else
            {
                return ConfigResultsProviderFactory.CreateForGearedMotor(axis.Id) as IMotorConfigConsequenceProvider;
            }
        }
        else
        {
            return ConfigResultsProviderFactory.CreateForMotor(axis.Id) as IMotorConfigConsequenceProvider;
        }
    }

    /// <summary>
    /// Copies nine ramp-up inputs from the axis's read-only ramp-up adapter into
    /// RampUpUserInputSettings, in constructor order. Quantity fields are unwrapped through
    /// DomainValue, and the boolean flags are passed unchanged.
    /// </summary>
    private static RampUpUserInputSettings GetUserInputSettings(Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis axis)    
    {
        var rampUpInput = axis.GetReadOnlyRampUpAdapter().ReadUserInput();
        var userInputSettings = new RampUpUserInputSettings(
            rampUpInput.UsedMaximumInfeedPower.DomainValue, 
            rampUpInput.UsedMaximumRegenerativeOrBrakingPower.DomainValue, 
            rampUpInput.ConsiderRampUpInDcLinkPowerCalculation, 
            rampUpInput.ConsiderRampDownInDcLinkPowerCalculation, 
            rampUpInput.LoadInertiaAtMotorShaft.DomainValue, 
            rampUpInput.CounterTorqueAtMotorShaft.DomainValue, 
            rampUpInput.UseLoadAsAdditionalCounterTorque, 
            rampUpInput.MaxRampUpSpeed.DomainValue, 
            rampUpInput.MechanicalTorqueLimit.DomainValue);
        return userInputSettings;
    }
}
