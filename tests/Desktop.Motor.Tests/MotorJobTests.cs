/*
 * Runs the motor services end to end on the test thread: validation through ValidateMotorBroker,
 * suitable and geared-motor searches through ControllerStateMachine, the developer order-number
 * search, the motor-module input cache, the service input factory, the project exporter and the
 * configuration-context mapper. Axes, motors and projects are fakes answering by member name.
 * Where real data is needed a MotorCatalogue supplies a provider for the real database adapters
 * and domain services. Asynchronous tests install PumpContext before building the broker or state
 * machine, start it with Initialize, then pump posted continuations until a terminal state is
 * recorded; all loggers write into Log, which failing assertions print.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces.ExtraLowVoltage;
using Desktop.Motor.Infrastructure.Broker.ValidateMotor;
using Desktop.Motor.Infrastructure.Factories;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Motor.Infrastructure.ProjectExport;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Axis.Infrastructure.Factories;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend;
using Shared.Motor.ApplicationServices.SS_FindSuitableMotors;
using Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Hydra;
using Desktop.Motor.UI.Backend.GearedMotor;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Database.Infrastructure.Adapters.Motor;
using Shared.Database.Infrastructure.Adapters.PortfolioSelection;
using Shared.Database.Infrastructure.Adapters.System;
using Shared.Database.Infrastructure.Enums;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.Curves;
using Shared.Common.Infrastructure.Commons;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.ApplicationServices.VS_ValidateMotor;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Motor.Infrastructure.UpdateArticles;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Xunit;

namespace Desktop.Motor.Tests;

/// <summary>
/// The jobs of the desktop motor parts, joined as 190's DependencyBuilder joins them: the validation broker (175) with
/// its state machine, service and service job, the motor factories (176) and the project export (178).
/// </summary>
public partial class MotorJobTests
{
    /// <summary>
    /// Shared by all tests and written from whichever thread logs, hence the lock; assertion
    /// messages join it so a failed run shows what the services logged.
    /// </summary>
    private static readonly List<string> Log = new();
    /// <summary>
    /// Every logger it hands out appends one line per call, as the member name followed by the
    /// arguments joined with " | ", and returns null.
    /// </summary>
    private static readonly ISizerLogging Logging = Fake<ISizerLogging>.Of((name, _) => name == "GetLogger"
        ? Fake<ISizerLogger>.Of((n, a) => { lock (Log) Log.Add(n + ": " + string.Join(" | ", a)); return null; })
        : null);

    /// <summary>
    /// A fixed base-type id with star connection, used where the motor database is a fake and
    /// nothing has to be found under it.
    /// </summary>
    private static readonly MotorProductDataId BaseType = new(new MotorBaseTypeId(new ProductId("1FK70225AK71")), Connection.Star, null, null);

    /// <summary>
    /// Only the brake requirement is set; every other specification is null.
    /// </summary>
    private static MotorDimensioningSpecifications Spec() =>
        new(BrakeRequired.No, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);

    /// <summary>A motor without brake, naturally cooled, of any inertia class and rated speed.</summary>
    private static MotorDimensioningSpecifications ServoSpec() =>
        new(BrakeRequired.No, new[] { CoolingMethod.NaturalCooling }, null, null, null, null, null, null, null, null, null, null, null,
            new[] { InertiaClass.Any }, new[] { RatedSpeed.Any }, null, null);

    /// <summary>
    /// The ambient conditions (1000, 40, 25) are reused by every portfolio in this file; all other
    /// settings are default, false or null.
    /// </summary>
    private static MotorPortfolioSelectionSettings Portfolio() =>
        new(default, null, default, new AmbientConditionsMotor(new AmbientConditions(1000, 40, 25), default), default, default, default,
            false, null, null, null);

    /// <summary>
    /// Answers the portfolio settings, a standard supply system and a permanently divergent supply
    /// voltage of 380; everything else returns null.
    /// </summary>
    private static IPortfolioSettings PortfolioSettings(MotorPortfolioSelectionSettings settings) => Fake<IPortfolioSettings>.Of((name, _) => name switch
    {
        "GetMotorPortfolioSelectionSettings" => settings,
        "GetStandardSupplySystem" => StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz,
        "GetPermanentlyDivergentSupplyVoltage" => new SZDouble(380),
        _ => null
    });

    /// <summary>
    /// The id "ax1" is the key the converter, configuration and project fakes match on, so axes
    /// built here are found by them.
    /// </summary>
    private static IAxis Axis(IMotor motor, IPortfolioSettings portfolio, ILoadAdapter load = null) => Fake<IAxis>.Of((name, _) => name switch
    {
        "get_Id" => "ax1",
        "get_Name" => "Axis 1",
        "GetMotor" => motor,
        "GetPortfolioSettings" => portfolio,
        "GetLoadAdapter" => load,
        _ => null
    });

    /// <summary>
    /// The converter data is returned only for "ax1"; the other factories are blank fakes and the
    /// axis data defaults to one when none is passed.
    /// </summary>
    private static AuxiliaryInterfacesFactory Auxiliaries(IConverterDataProvider converterData, IAxisDataForMotorFactory axisData = null) => new(
        Fake<IConverterDataProviderFactory>.Of((name, args) => name == "GetConverterDataProvider" && (string)args[0] == "ax1" ? converterData : null),
        Fake<IConverterDataProviderForDriveSystemFactory>.Of(), axisData ?? Fake<IAxisDataForMotorFactory>.Of(),
        // No power cable is dimensioned on the axis yet: the speed utilization takes the cable from the specifications.
        Fake<IPowerCableInfoProviderFactory>.Of((name, _) => name == "Create" ? Fake<Shared.Motor.DomainServices.Interfaces.ExtraLowVoltage.IPowerCableInfoProvider>.Of() : null),
        Fake<ISelectedPowerCableInfoProviderFactory>.Of());

    [Fact]
    public void ValidateMotorBroker_RunsTheValidationService_AndStoresThatTheMotorIsNotInTheDatabase()
    {
        // Both lists are filled from the service's continuations and read by the pump condition,
        // so every access takes the list's lock.
        var stored = new List<object[]>();
        var states = new List<ValidationState>();
        var motor = Fake<IMotor>.Of((name, args) =>
        {
            switch (name)
            {
                case "get_Id": return "m1";
                case "GetSelectedBaseTypeDataId": return BaseType;
                case "GetMotorDimensioningSpecifications": return Spec();
                case "SetValidationResults": lock (stored) stored.Add(args); return null;
                case "SetValidateMotorValidationState": lock (states) states.Add((ValidationState)args[0]); return null;
                default: return null;
            }
        });
        // The validation runs over every axis the project returns, here only this one.
        var axis = Axis(motor, PortfolioSettings(Portfolio()));
        var project = Fake<IProject>.Of((name, _) => name switch
        {
            "GetAxes" => new[] { axis },
            "GetProjectGroupId" => "project",
            _ => null
        });
        // The motor database knows no motor: the voltage determination finds no basic data.
        var requestedBaseTypes = new List<MotorBaseTypeId>();
        // Returns null for every call, so the voltage determination finds no basic data; it
        // records each base type asked for so the test can check the lookup used the motor's id.
        var motorDb = Fake<IDBAdapterForMotors>.Of((name, args) =>
        {
            if (name == "GetMotorBasicData") lock (requestedBaseTypes) requestedBaseTypes.Add((MotorBaseTypeId)args[0]);
            return null;
        });
        var sysConstr = Fake<IDBAdapterForSysConstr>.Of();
        var infrastructure = new ServiceInfrastructure(null, Logging);
        // The voltage determinator is real but sits on the same fake database, so its basic-data
        // lookup is the one recorded above.
        var service = new VS_ValidateMotor(new ValidateMotorServiceJob(infrastructure, motorDb, Fake<IDBAdapterForMotorSeries>.Of(), sysConstr,
            Fake<IMotorCurveDataProvider>.Of(), Fake<IDeraterFactoryProvider>.Of(), Fake<IMotorDimSpecChecks>.Of(),
            new MotorVoltageDeterminator(motorDb, sysConstr), Fake<ISpeedUtilizationCalculatorFactory>.Of()), infrastructure);
        var loads = Fake<ILoadDataProviderForRotaryMotorsFactory>.Of((name, _) => name == "Create" ? Fake<ILoadDataProviderForRotaryMotors>.Of() : null);
        var configuration = Fake<IConfigurationResultsProviderFactory>.Of((name, _) => name == "CreateForMotor" ? Fake<IMotorConfigurationResultsProvider>.Of() : null);
        var notifications = Fake<ILoad4DimensioningNotificationHandlerFactory>.Of((name, _) => name == "Create" ? Fake<ILoad4DimensioningNotificationHandler>.Of() : null);

        // Installed before the broker is built so the continuations the service posts after its
        // await come to this queue instead of the thread pool.
        var context = new PumpContext();
        SynchronizationContext.SetSynchronizationContext(context);
        var broker = new ValidateMotorBroker(service, project, Fake<ISizerObserver>.Of(), Logging, configuration, loads,
            null, Fake<IMechanicalSystemDataFactory>.Of(), notifications, Auxiliaries(Fake<IConverterDataProvider>.Of()));
        // Starts the validation; results arrive only as posted continuations, which run while the
        // context is pumped below.
        broker.Initialize();

        // Returns once Done or Failed is recorded, or after ten seconds; on a timeout the next
        // assertion fails and prints the log.
        context.PumpUntil(() => Finished(states));
        Assert.True(Finished(states), string.Join("\n", Log));
        Assert.Equal(ValidationState.Done, states.Last());
        // Exactly one basic-data lookup, made with the order number of the motor's selected base
        // type.
        Assert.Equal("1FK70225AK71", Assert.Single(requestedBaseTypes).ProductId.OrderNumber);
        // The validation stores its results in a single SetValidationResults call.
        var results = Assert.Single(stored);
        // The product-in-database status (10th argument) marks the motor as unknown.
        Assert.Equal(ValidationResult.Error, (ValidationResult?)results[9]);
    }

    [Fact]
    public void ValidateMotorBroker_FindsTheMotorInTheCatalogue_AndStoresItsValidation()
    {
        // Disposed at the end of the test by the using declaration.
        using var catalogue = new MotorCatalogue();
        // The motor's selected base type is the catalogue's own order number with star connection,
        // so the lookup finds it.
        var baseType = new MotorProductDataId(new MotorBaseTypeId(new ProductId(MotorCatalogue.OrderNumber)), Connection.Star, null, null);
        var stored = new List<object[]>();
        var states = new List<ValidationState>();
        var motor = Fake<IMotor>.Of((name, args) =>
        {
            switch (name)
            {
                case "get_Id": return "m1";
                case "GetSelectedBaseTypeDataId": return baseType;
                case "GetMotorDimensioningSpecifications": return ServoSpec();
                case "SetValidationResults": lock (stored) stored.Add(args); return null;
                case "SetValidateMotorValidationState": lock (states) states.Add((ValidationState)args[0]); return null;
                default: return null;
            }
        });
        // The motor series selection holds only the catalogue's series; the safety settings are
        // all default.
        var settings = new MotorPortfolioSelectionSettings(MotorSolution.TorqueComplete, default, default,
            new AmbientConditionsMotor(new AmbientConditions(1000, 40, 25), default), default, default, default, false,
            new[] { MotorCatalogue.MotorSeriesId }, null, new SelectedSafetyPortfolioSettings(default, default, default));
        var axis = Axis(motor, PortfolioSettings(settings));
        var project = Fake<IProject>.Of((name, _) => name switch
        {
            "GetAxes" => new[] { axis },
            "GetProjectGroupId" => "project",
            _ => null
        });
        // The catalogue side as 190 registers it: the database adapters on the product database and the motor domain services.
        var provider = catalogue.Provider();
        // The real adapters read the catalogue's product database; the second MotorDbAdapter
        // argument is null here, unlike the geared test which passes the gearbox data.
        var motorDb = new MotorDbAdapter(provider, null);
        var sysConstr = new SystemDbAdapter(provider);
        var infrastructure = new ServiceInfrastructure(null, Logging);
        var service = new VS_ValidateMotor(new ValidateMotorServiceJob(infrastructure, motorDb, new MotorSeriesDbAdapter(provider), sysConstr,
            new MotorCurveDataProvider(new ThermalMotorCurveData(), new StandardMotorCurveData(), new LinearMotorCurveData()),
            new DeraterFactoryProvider(new ThermalModelDeraterFactory(), new StandardDeraterFactory(), new LinearDeraterFactory()),
            new DimensioningSpecificationChecks(new MotorDimSpecCheckFunctions()),
            new MotorVoltageDeterminator(motorDb, sysConstr), new SpeedUtilizationCalculatorFactory()), infrastructure);
        var loads = Fake<ILoadDataProviderForRotaryMotorsFactory>.Of((name, _) => name == "Create" ? Fake<ILoadDataProviderForRotaryMotors>.Of() : null);
        // The configuration results provider returns an empty configuration-engine result, so
        // validation runs without configuration data.
        var configuration = Fake<IConfigurationResultsProviderFactory>.Of((name, _) => name == "CreateForMotor"
            ? Fake<IMotorConfigurationResultsProvider>.Of((n, _) => n == "GetConfigurationResult" ? ConfigurationEngineServiceResult.Empty : null)
            : null);
        var notifications = Fake<ILoad4DimensioningNotificationHandlerFactory>.Of((name, _) => name == "Create" ? Fake<ILoad4DimensioningNotificationHandler>.Of() : null);

        var context = new PumpContext();
        SynchronizationContext.SetSynchronizationContext(context);
        var broker = new ValidateMotorBroker(service, project, Fake<ISizerObserver>.Of(), Logging, configuration, loads,
            null, Fake<IMechanicalSystemDataFactory>.Of(), notifications, Auxiliaries(Converter()));
        broker.Initialize();

        context.PumpUntil(() => Finished(states));
        Assert.True(Finished(states), string.Join("\n", Log));
        Assert.True(ValidationState.Done == states.Last(), string.Join("\n", Log));
        var results = Assert.Single(stored);
        // The product-in-database status (10th argument): the motor is known, with its operational data (11th).
        Assert.Equal(ValidationResult.Ok, (ValidationResult?)results[9]);
        Assert.Equal(ValidationResult.Ok, (ValidationResult?)results[10]);
        // The motor's own inertia from the catalogue is the inertia sum without a load.
        Assert.Equal(0.000028, (double?)results[1]);
    }

    /// <summary>
    /// Runs once for each motor technology the catalogue can be written with.
    /// </summary>
    [Theory]
    [InlineData(MotorTechnologyDb.Asynchronous)]
    // A synchronous motor's voltage-limit curve is built by the curve builders, which an asynchronous torque motor skips.
    [InlineData(MotorTechnologyDb.Synchron)]
    public void SuitableMotorsSearch_ListsTheCatalogueMotorThatFitsTheAxis(MotorTechnologyDb technology)
    {
        using var catalogue = new MotorCatalogue(technology);
        // The axis has no load type (simple selection): its stored factors (80 % of the rated torque, 150 % peaks) apply to
        // the motor once it is chosen, so the search lists the portfolio's motors that fit the axis's site and supply.
        var factors = new LoadFactorsForSimpleSelection(new SZDouble(1), new SZDouble(0.8), new SZDouble(1), new SZDouble(1.5));
        // The motor answers with the servo specification without geared specifics, the stored
        // factors and empty product filters; every other call returns null.
        var motor = Fake<IMotor>.Of((name, _) => name switch
        {
            "get_Id" => "m1",
            "GetGearedDimensioningSpecifications" => new GearedDimensioningSpecifications(ServoSpec(), null),
            "GetLoadFactorsForSimpleSelection" => factors,
            "GetProductFilterSettings" => new ProductFilterSettings(new(), new(), new()),
            _ => null
        });
        var settings = new MotorPortfolioSelectionSettings(MotorSolution.TorqueComplete, default, default,
            new AmbientConditionsMotor(new AmbientConditions(1000, 40, 25), default), default, default, default, false,
            new[] { MotorCatalogue.MotorSeriesId }, null, new SelectedSafetyPortfolioSettings(default, default, default));
        // HasNoneLoadType true sends the load data to the simple-selection path, which uses the
        // motor's stored factors.
        var noLoad = Fake<ILoadAdapter>.Of((name, _) => name == "HasNoneLoadType" ? true : null);
        // One motor on the axis, so the load is not split across motors.
        var distribution = Fake<ILoadDistributionSettings>.Of((name, _) => name == "GetNumberOfMotors" ? 1 : null);
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "get_Id" => "ax1",
            "GetMotor" => motor,
            "GetPortfolioSettings" => Fake<IPortfolioSettings>.Of((n, _) => n switch
            {
                "GetMotorPortfolioSelectionSettings" => settings,
                "GetSelectedMotorSeriesFromPortfolioSelection" => settings.MotorSeries,
                "GetStandardSupplySystem" => StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz,
                "GetPermanentlyDivergentSupplyVoltage" => new SZDouble(380),
                _ => null
            }),
            "GetLoadAdapter" => noLoad,
            "GetLoadDistributionSettings" => distribution,
            _ => null
        });
        // The project resolves only "ax1"; the load factory looks the axis up through it.
        var project = Fake<IProject>.Of((name, args) => name == "GetAxis" && (string)args[0] == "ax1" ? axis : null);
        var provider = catalogue.Provider();
        var motorDb = new MotorDbAdapter(provider, null);
        var sysConstr = new SystemDbAdapter(provider);
        var infrastructure = new ServiceInfrastructure(null, Logging);
        var service = new SS_FindSuitableMotors(new FindSuitableMotorsServiceJob(infrastructure, motorDb, sysConstr, new MotorSeriesDbAdapter(provider),
            new MotorCurveDataProvider(new ThermalMotorCurveData(), new StandardMotorCurveData(), new LinearMotorCurveData()),
            new DeraterFactoryProvider(new ThermalModelDeraterFactory(), new StandardDeraterFactory(), new LinearDeraterFactory()),
            new DimSpecChecker4FindSuitables(new MotorDimSpecCheckFunctions()),
            new MotorVoltageDeterminator(motorDb, sysConstr), new SpeedUtilizationCalculatorFactory()), infrastructure);
        // The simple-selection factory is the one that serves an axis without load type.
        var loads = new LoadDataProviderForRotaryMotorsFactory(project, null, new SimpleSelectionLoadDataProviderForRotaryMotorsFactory(project));
        // The axis data for motors (control modes, manufacturers of the selected series) come from the portfolio tables.
        var axisData = new AxisDataFactory(project, new PortfolioSelectionDbAdapter(provider, Fake<IProductSeriesFeatureFilter>.Of((_, _) => true)), null, null);
        var strategy = new SuitableMotorsControllerStrategy(axis, Fake<IChangeObserver>.Of(), loads, Auxiliaries(Converter(), axisData));
        var states = new List<SearchServiceState>();
        // The lock matches the one the pump condition takes when it reads the list.
        strategy.StateChanged += (_, _) => { lock (states) states.Add(strategy.State); };

        var context = new PumpContext();
        SynchronizationContext.SetSynchronizationContext(context);
        // The state machine ties the service to the strategy: it takes the strategy's input, runs
        // the service and reports state and result back to it.
        var machine = new ControllerStateMachine<IServiceBase<FindSuitableMotorsInput, FindSuitableMotorsResult>, FindSuitableMotorsInput, FindSuitableMotorsResult>(
            service, strategy, Logging.GetLogger("Controller"));
        // Starts the first search; from here on everything arrives through the pumped queue.
        machine.Initialize();

        // Stops at either terminal state, so a failed search ends the wait as quickly as a
        // successful one.
        context.PumpUntil(() => { lock (states) return states.Contains(SearchServiceState.ServiceSucceeded) || states.Contains(SearchServiceState.ServiceFailed); });
        Assert.True(SearchServiceState.ServiceSucceeded == strategy.State, string.Join("\n", Log));
        // Exactly one base type is listed, the catalogue's only motor.
        var found = Assert.Single(strategy.Result.RotaryMotorBaseTypeSolutions);
        Assert.Equal(MotorCatalogue.OrderNumber, found.DataId.MotorBaseTypeId.ProductId.OrderNumber);
        // The rated torque comes straight from the catalogue's data for that motor.
        Assert.Equal(1.3, found.RatedTorque.Value);
        // The catalogue motor suits the axis's 1000 m / 40 °C site and its 380 V terminal voltage.
        Assert.Equal(ValidationResult.Ok, found.DimensioningStatus.Environment.Ok_Altitude);
        Assert.Equal(ValidationResult.Ok, found.DimensioningStatus.Environment.Ok_AmbientTemperature);
        Assert.Equal(ValidationResult.Ok, found.DimensioningStatus.Mains.Ok_Voltage_Min);
        Assert.Equal(ValidationResult.Ok, found.DimensioningStatus.Mains.Ok_Voltage_Max);
        var load = found.DimensioningStatus.LoadMotor;
    }

    [Fact]
    public void SuitableGearedMotorsSearch_PairsTheCatalogueMotorWithItsDirectGearbox()
    {
        using var catalogue = new MotorCatalogue();
        // The gearbox written to the catalogue returns the data the motor database adapter is
        // built with below.
        var thermal = catalogue.WriteGearbox();
        var factors = new LoadFactorsForSimpleSelection(new SZDouble(1), new SZDouble(0.8), new SZDouble(1), new SZDouble(1.5));
        // GetOptimalGearRatioOnly true asks for the optimal ratio only, so the search yields a
        // single motor-gearbox pair.
        var motor = Fake<IMotor>.Of((name, _) => name switch
        {
            "get_Id" => "m1",
            "GetGearedDimensioningSpecifications" => new GearedDimensioningSpecifications(ServoSpec(),
                new GearedSpecificDimSpecs(GearboxType.Helical, MountingPositions.M1, OutputSide.A, false, null, null)),
            "GetLoadFactorsForSimpleSelection" => factors,
            "GetOptimalGearRatioOnly" => true,
            "GetProductFilterSettings" => new ProductFilterSettings(new(), new(), new()),
            _ => null
        });
        // A standard gearbox coupled directly: the axis the plug-in shows the geared-motor view for.
        var settings = new MotorPortfolioSelectionSettings(MotorSolution.TorqueComplete,
            new GearboxPortfolio(true, false, GearboxCoupling.Direct, GearboxCategory.Standard, default, default), default,
            new AmbientConditionsMotor(new AmbientConditions(1000, 40, 25), default), default, default, default, false,
            new[] { MotorCatalogue.MotorSeriesId }, new[] { MotorCatalogue.GearboxSeriesId }, new SelectedSafetyPortfolioSettings(default, default, default));
        var noLoad = Fake<ILoadAdapter>.Of((name, _) => name == "HasNoneLoadType" ? true : null);
        var distribution = Fake<ILoadDistributionSettings>.Of((name, _) => name == "GetNumberOfMotors" ? 1 : null);
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "get_Id" => "ax1",
            "GetMotor" => motor,
            "GetPortfolioSettings" => Fake<IPortfolioSettings>.Of((n, _) => n switch
            {
                "GetMotorPortfolioSelectionSettings" => settings,
                "GetSelectedMotorSeriesFromPortfolioSelection" => settings.MotorSeries,
                "GetStandardSupplySystem" => StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz,
                "GetPermanentlyDivergentSupplyVoltage" => new SZDouble(380),
                _ => null
            }),
            "GetLoadAdapter" => noLoad,
            "GetLoadDistributionSettings" => distribution,
            _ => null
        });
        var project = Fake<IProject>.Of((name, args) => name == "GetAxis" && (string)args[0] == "ax1" ? axis : null);
        var provider = catalogue.Provider();
        var motorDb = new MotorDbAdapter(provider, thermal);
        var sysConstr = new SystemDbAdapter(provider);
        var infrastructure = new ServiceInfrastructure(null, Logging);
        // One calculator instance serves both the service job and the gearbox checks factory.
        var hydra = new HydraCalculator(new GearboxDescriptorFactory(), new HydraResultFactory());
        // The same checker fills both check parameters of the job.
        var checks = new DimSpecChecker4FindSuitables(new MotorDimSpecCheckFunctions());
        var service = new SS_FindSuitableGearedMotors(new FindSuitableGearedMotorsServiceJob(infrastructure, new MotorSeriesDbAdapter(provider), motorDb, sysConstr,
            hydra, new GearboxChecksFactory(hydra),
            new MotorCurveDataProvider(new ThermalMotorCurveData(), new StandardMotorCurveData(), new LinearMotorCurveData()),
            new DeraterFactoryProvider(new ThermalModelDeraterFactory(), new StandardDeraterFactory(), new LinearDeraterFactory()),
            checks, checks, new MotorVoltageDeterminator(motorDb, sysConstr), new SystemicDataAtGearboxProvider(motorDb), new SpeedUtilizationCalculatorFactory()), infrastructure);
        var loads = new LoadDataProviderForRotaryMotorsFactory(project, null, new SimpleSelectionLoadDataProviderForRotaryMotorsFactory(project));
        var axisData = new AxisDataFactory(project, new PortfolioSelectionDbAdapter(provider, Fake<IProductSeriesFeatureFilter>.Of((_, _) => true)), null, null);
        var strategy = new SuitableGearedMotorsControllerStrategy(axis, Fake<IChangeObserver>.Of(), loads, Auxiliaries(Converter(), axisData));
        var states = new List<SearchServiceState>();
        strategy.StateChanged += (_, _) => { lock (states) states.Add(strategy.State); };

        var context = new PumpContext();
        SynchronizationContext.SetSynchronizationContext(context);
        var machine = new ControllerStateMachine<IServiceBase<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>, FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>(
            service, strategy, Logging.GetLogger("Controller"));
        machine.Initialize();

        context.PumpUntil(() => { lock (states) return states.Contains(SearchServiceState.ServiceSucceeded) || states.Contains(SearchServiceState.ServiceFailed); });
        Assert.True(SearchServiceState.ServiceSucceeded == strategy.State, string.Join("\n", Log));
        // A single geared-motor pair is found, joining the catalogue motor with the catalogue
        // gearbox.
        var found = Assert.Single(strategy.Result.GearedMotorDatas);
        Assert.Equal(MotorCatalogue.OrderNumber, found.MotorCompleteDimensioningData.ProductData.DataId.GetBaseTypeOrderNumber());
        Assert.Equal(MotorCatalogue.GearboxId, found.GearBoxData.Id);
        // The gearbox's ratio as it is stored in the catalogue.
        Assert.Equal(5, found.GearBoxData.Ratio);
    }

    [Fact]
    public void DeveloperProductSearch_ListsTheCatalogueMotorMatchingAnOrderNumberPattern_ByItsOrderNumber()
    {
        using var catalogue = new MotorCatalogue();
        var infrastructure = new ServiceInfrastructure(null, Logging);
        // Only the motor adapter reads the catalogue; the converter and cable adapters are blank
        // fakes that find nothing.
        var service = new Shared.Common.ApplicationServices.General.SS_DEV_FindProductsByOrdernumber.SS_DEV_FindProductsByOrdernumber(infrastructure,
            new MotorDbAdapter(catalogue.Provider(), null), Fake<Shared.Converter.DomainServices.Interfaces.Database.IDBAdapterForFreqConv>.Of(),
            Fake<Shared.Cable.DomainServices.Interfaces.Database.IDBAdapterForCables>.Of());

        // RequestSync returns the result to the caller directly, so this test needs no
        // PumpContext.
        var result = service.RequestSync(new Shared.Common.ApplicationServices.General.SS_FindProductsByOrdernumber.DEV_FindProductsByOrdernumberInput("1FW3150-1BC0?"));

        // xUnit compares the expected array and ProductDataIds element by element, so exactly one
        // id, the catalogue's order number, has to be listed.
        Assert.Equal(new[] { MotorCatalogue.OrderNumber }, result.ProductDataIds);
    }

    [Fact]
    public void SecondMotorModuleSearch_ComparesTheMotorOfItsInputWithTheCachedOne_AndGetsTheCachedAnswer()
    {
        // The motor of the axis as 176's factory hands it to the converter side (its portfolio settings included).
        var motor = Fake<IMotor>.Of((name, _) => name switch
        {
            "GetSelectedBaseTypeDataId" => BaseType,
            "GetGearedDimensioningSpecifications" => new GearedDimensioningSpecifications(ServoSpec(), null),
            _ => null
        });
        // Empty gearbox series and a default gearbox portfolio, so only the motor side takes part.
        var settings = new MotorPortfolioSelectionSettings(MotorSolution.TorqueComplete, new GearboxPortfolio(), default,
            new AmbientConditionsMotor(new AmbientConditions(1000, 40, 25), default), default, default, default, false,
            new[] { MotorCatalogue.MotorSeriesId }, new int[0], new SelectedSafetyPortfolioSettings(default, default, default));
        var filter = new ProductFilterSettings(new(), new(), new());
        // The converter of the axis is a motor module whose only answer is the product filter
        // settings.
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "get_Id" => "ax1",
            "GetMotor" => motor,
            "GetConverter" => Fake<Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule.IMotorModule>.Of((n, _) => n == "GetProductFilterSettings" ? filter : null),
            "GetPortfolioSettings" => Fake<IPortfolioSettings>.Of((n, _) => n switch
            {
                "GetMotorPortfolioSelectionSettings" => settings,
                "GetGearBoxForPortfolio" => settings.GearboxPortfolio,
                _ => null
            }),
            "GetLoadDistributionSettings" => Fake<ILoadDistributionSettings>.Of(),
            _ => null
        });
        // GetAxis answers any id here; the project reports no double motor modules.
        var project = Fake<IProject>.Of((name, args) => name switch
        {
            "GetAxis" => axis,
            "GetDoubleMotorModulesFromProject" => new List<(string, string)>(),
            _ => null
        });
        // The providers the motor data carries; each hands itself on as its clone, as the cached input keeps them.
        ILoadDataProviderForRotaryMotors load = null;
        // Declared first so the lambda can capture the variable; Clone then returns the same
        // instance, so each new input carries a clone equal to the cached one.
        load = Fake<ILoadDataProviderForRotaryMotors>.Of((name, _) => name == "Clone" ? load : null);
        IAxisDataForMotors axisData = null;
        axisData = Fake<IAxisDataForMotors>.Of((name, _) => name == "Clone" ? axisData : null);
        // The motor data factory gets only the project, the database fakes, the load factory, the
        // axis-data factory and the configuration factory; everything else is null.
        var motorData = new MotorDataFactory(project, Fake<IDBAdapterForMotors>.Of(), null, Fake<IDBAdapterForMotorSeries>.Of(), null, null, null, null, null, null,
            Fake<ILoadDataProviderForRotaryMotorsFactory>.Of((name, _) => name == "Create" ? load : null), null, null,
            Fake<IAxisDataForMotorFactory>.Of((name, _) => name == "GetAxisDataForMotor" ? axisData : null),
            Fake<IConfigurationResultsProviderFactory>.Of(), null, null);
        // Counts GetMotorModules calls: && evaluates the increment only when the name matches, and
        // from 0 the increment gives at least 1, so the check is always true and only counts.
        var lookups = 0;
        // Uses the same self-cloning pattern as the providers above, so clones compare equal to
        // the original.
        Shared.Converter.DomainServices.Interfaces.Internal.IMotorModuleData modules = null;
        modules = Fake<Shared.Converter.DomainServices.Interfaces.Internal.IMotorModuleData>.Of((name, _) => name == "GetMotorModules" && ++lookups > 0
            ? new List<Shared.Converter.DomainModel.MotorModule.ProductData.MotorModuleProductData>()
            : name == "Clone" ? modules : null);
        // The strategy builds the service input from the axis, the motor data factory and the
        // module data.
        var strategy = new Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies.MotorModuleSuitableSolutionsControllerStrategy(
            Fake<IChangeObserver>.Of(), axis,
            Fake<IAxisDataForMMFactory>.Of((name, _) => name == "GetAxisDataForMotorModules"
                ? Fake<Shared.Axis.DomainServices.Interfaces.IAxisDataForMM>.Of((n, _) => n == "GetPortfolioSelectionSettings"
                    ? new Shared.Converter.DomainModel.MotorModule.MotorModulePortfolioSelectionSettingsBuilder().Build() : null)
                : null),
            Fake<Shared.Converter.Infrastructure.Factories.Interfaces.IMotorModuleDataFactory>.Of((name, _) => name == "GetMotorModuleData" ? modules : null),
            Fake<Shared.Converter.Infrastructure.Factories.Interfaces.IDimensioningSpecificationsFactory>.Of(), motorData, project);
        var infrastructure = new ServiceInfrastructure(null, Logging);
        var service = new Shared.Converter.ApplicationServices.MotorModule.SS_FindSuitableMotorModules.SS_FindSuitableMotorModules(
            new Shared.Converter.ApplicationServices.MotorModule.SS_FindSuitableMotorModules.FindSuitableMotorModulesServiceJob(infrastructure,
                new Shared.Converter.ApplicationServices.MotorModule.CommonCalculations.MotorModuleCalculationHelper(null, null, null)), infrastructure);

        // GetInputData runs twice, building two separate input objects with equal values.
        var first = service.RequestSync(strategy.GetInputData());
        var second = service.RequestSync(strategy.GetInputData());

        // The second input holds a new motor data of equal values: the cache answers it, the job ran once.
        Assert.Equal(1, lookups);
        // The cached answer equals the first result.
        Assert.Equal(first, second);
    }

    /// <summary>The axis's converter: one selected series whose motor terminal voltage is 380 V at a 540 V DC link.</summary>
    private static IConverterDataProvider Converter()
    {
        // The one converter series reported as selected and relevant.
        var series = new ConverterSeriesInfo(MotorCatalogue.ConverterSeriesId, "S120");
        // Every call about converter availability answers true, the voltages are 380 at a 540 DC
        // link, and the maximum DC-link voltage is 720.
        return Fake<IConverterDataProvider>.Of((name, _) => name switch
        {
            "IsConverterSelected" or "IsConverterSeriesAvailable" => true,
            "GetSelectedConverterSeriesId" or "GetConverterSeriesIdForCombination" => (int?)MotorCatalogue.ConverterSeriesId,
            "GetVoltagesForConverterSeriesId" => new CalculatedVoltages(380, null, 540, series),
            "GetRelevantConverterSeriesInfos" => new List<ConverterSeriesInfo> { series },
            "GetMaxDCLinkVoltage" => 720.0,
            _ => null
        });
    }

    /// <summary>
    /// The UI thread's part: continuations after the service's await come back to the thread that called
    /// RequestAsync (ServiceBase checks it), so the test thread pumps them.
    /// </summary>
    private sealed class PumpContext : SynchronizationContext
    {
        /// <summary>
        /// BlockingCollection lets thread-pool threads post while the test thread takes.
        /// </summary>
        private readonly System.Collections.Concurrent.BlockingCollection<(SendOrPostCallback, object)> _queue = new();

        /// <summary>
        /// Callbacks are queued, not run, so they execute only when the test thread pumps.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));

        /// <summary>
        /// Runs queued callbacks on the calling thread until done is true or ten seconds pass;
        /// returns silently on timeout, so callers check the outcome afterwards.
        /// </summary>
        public void PumpUntil(Func<bool> done)
        {
            // TryTake waits at most 25 ms, so done and the deadline are checked again at least
            // that often even when nothing is queued.
            for (var deadline = DateTime.UtcNow.AddSeconds(10); !done() && DateTime.UtcNow < deadline;)
                if (_queue.TryTake(out var item, 25))
                    item.Item1(item.Item2);
        }
    }

    /// <summary>
    /// True once either terminal validation state has been recorded; it locks because the list is
    /// filled from posted continuations.
    /// </summary>
    private static bool Finished(List<ValidationState> states)
    {
        lock (states) return states.Contains(ValidationState.Done) || states.Contains(ValidationState.Failed);
    }

    [Fact]
    public void ServiceInputFactory_BuildsTheMotorInputFromTheAxis_WithTheStoredFactorsWhenNoLoadIsDefined()
    {
        // The same instance is handed to the motor so the input can be checked by reference.
        var spec = Spec();
        var factors = new LoadFactorsForSimpleSelection(new SZDouble(1), new SZDouble(0.8), new SZDouble(1), new SZDouble(1.5));
        var motor = Fake<IMotor>.Of((name, _) => name switch
        {
            "GetSelectedBaseTypeDataId" => BaseType,
            "GetGearedDimensioningSpecifications" => new GearedDimensioningSpecifications(spec, null),
            "GetLoadFactorsForSimpleSelection" => factors,
            _ => null
        });
        var portfolio = Portfolio();
        var noLoad = Fake<ILoadAdapter>.Of((name, _) => name == "HasNoneLoadType" ? true : null);
        var axis = Axis(motor, PortfolioSettings(portfolio), noLoad);
        var loadProvider = Fake<ILoadDataProviderForRotaryMotors>.Of();
        var loadRequests = new List<object[]>();
        // Records the arguments of every call, whatever the member name, and always returns the
        // same provider.
        var loads = Fake<ILoadDataProviderForRotaryMotorsFactory>.Of((name, args) =>
        {
            loadRequests.Add(args);
            return loadProvider;
        });
        var configResults = Fake<IMotorConfigurationResultsProvider>.Of();
        // Returns the results provider only for "ax1", so the input factory must ask with the
        // axis's id.
        var configuration = Fake<IConfigurationResultsProviderFactory>.Of((name, args) => name == "CreateForMotor" && (string)args[0] == "ax1" ? configResults : null);
        var converterData = Fake<IConverterDataProvider>.Of();

        // The two true flags are passed through; the input's UseConfiguration below is expected to
        // be true.
        var input = new ServiceInputFactory(axis, motor, true, true, configuration, loads, Auxiliaries(converterData)).CreateGetMotorDetailsInput();

        Assert.Same(BaseType, input.MotorProductDataId);
        Assert.Same(portfolio, input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings);
        Assert.Same(spec, input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications);
        Assert.Equal(StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz, input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.StandardSupplySystem);
        // The permanently divergent voltage of 380 reaches the input unchanged.
        Assert.Equal(380, input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.PermanentlyDivergentSupplyVoltage);
        Assert.Same(converterData, input.AuxiliaryInterfaces.ConverterDataProvider);
        Assert.Same(loadProvider, input.LoadRelatedData.LoadDataProvider);
        // Without a load type the load comes from the motor's stored simple-selection factors.
        Assert.Equal(new object[] { "ax1", factors }, Assert.Single(loadRequests));
        Assert.Same(configResults, input.ConfigurationRelatedData.MotorConfigurationResultsProvider);
        Assert.True(input.ConfigurationRelatedData.UseConfiguration);
    }

    [Fact]
    public void MotorExporter_WritesTheLinearMotorWithItsArticle_AndNoInertiaData()
    {
        // Two articles: an additional product and a primary product; only the primary one is
        // expected in the export.
        var motor = Fake<IMotor>.Of((name, _) => name switch
        {
            "get_Name" => "Motor 1",
            "GetArticlesFromMotorContainer" => new[]
            {
                new ArticleWithQuantity("6SL32100AA000AA0", ArticleType.AdditionalProduct),
                new ArticleWithQuantity("1FN30502WC000AA2", ArticleType.PrimaryProduct)
            },
            _ => null
        });
        // IsAxis4LinearMotor true marks a linear-motor axis, whose export is expected to carry no
        // inertia data.
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "GetMotor" => motor,
            "IsAxis4LinearMotor" => true,
            _ => null
        });
        var project = Fake<IProject>.Of((name, args) => name == "GetAxis" && (string)args[0] == "ax1" ? axis : null);
        // Only the project is supplied; every other dependency is null.
        var factory = new MotorExporterFactory(project, null, null, null, null, null, null, null, null, null, null, null, null);
        var document = new XmlDocument();
        // The parent element is never appended to the document; relative SelectSingleNode still
        // finds its direct children.
        var parent = document.CreateElement("axis");

        factory.Create("ax1").Export(parent);

        // A null result here would throw on the cast's use, so the inertia_ratio element itself
        // must be written.
        var ratio = (XmlElement)parent.SelectSingleNode("inertia_ratio");
        // GetAttribute returns an empty string for a missing attribute, so an empty concatenation
        // means all three are missing or empty.
        Assert.Equal(string.Empty, ratio.GetAttribute("j_ext") + ratio.GetAttribute("j_int") + ratio.GetAttribute("ratio"));
        var exported = (XmlElement)parent.SelectSingleNode("motor");
        // The primary article's text regrouped with dashes into blocks of seven, five and four
        // characters.
        Assert.Equal("1FN3050-2WC00-0AA2", exported.GetAttribute("mlfb"));
        Assert.Equal("Motor 1", exported.GetAttribute("name"));
        // No gearbox element is written for a linear-motor axis.
        Assert.Null(parent.SelectSingleNode("gearbox"));
    }

    [Fact]
    public void MotorConfigContextMapper_GivesEachCoolingAndShaftSideItsOwnCode_AndRejectsAGearboxWithoutOutputSide()
    {
        var mapper = new MotorConfigContextMapper();

        // Maps five cooling methods; comparing the list's count with its distinct count shows no
        // two share a code.
        var coolingCodes = new[] { CoolingMethod.NaturalCooling, CoolingMethod.SelfVentilated, CoolingMethod.ForceVentilated,
            CoolingMethod.WaterCooling, CoolingMethod.OpenCircuitVentilation }.Select(c => mapper.CoolingMethod(c)).ToList();
        Assert.Equal(coolingCodes.Count, coolingCodes.Distinct().Count());
        // The linear-motor water cooling maps to the same code as the rotary one.
        Assert.Equal(mapper.CoolingMethod(CoolingMethod.WaterCooling), mapper.CoolingMethod(CoolingMethodLinearMotor.WaterCooling));
        // The same mounting position yields different codes for shaft sides A and B.
        Assert.NotEqual(mapper.MountingPosition(MountingPositions.M1, OutputSide.A), mapper.MountingPosition(MountingPositions.M1, OutputSide.B));
        Assert.NotEqual(mapper.Connection(Connection.Star), mapper.Connection(Connection.DflyPow));
        // A missing temperature class maps to null instead of throwing.
        Assert.Null(mapper.TemperatureClass(null));
        // A gearbox mounting position without an output side has no code and throws
        // NotSupportedException.
        Assert.Throws<NotSupportedException>(() => mapper.MountingPosition(MountingPositions.M1, OutputSide.NoOutputSide));
        // An unknown cooling method also throws instead of mapping to a default code.
        Assert.Throws<NotSupportedException>(() => mapper.CoolingMethod(CoolingMethod.UNKNOWN));
    }
}
