/*
 * Runs three searches and checks on standard motors over a small SQLite product database that
 * StandardMotorCatalogue writes to temporary files: two motors of one series that sit directly on
 * one helical gearbox. LoadedAxis supplies an axis, project and load factories whose members
 * answer from handlers keyed by member name, with a rotary table as the load. The drive-system and
 * geared-motor searches run through ControllerStateMachine and finish on a PumpContext installed
 * as the thread's synchronization context, pumped until the strategy reaches a final state. The
 * drive-system validation runs synchronously through RequestSync. Each test first calls
 * UseHydraOnPlainDatabase, which sets a static field for the whole process, and disposes its
 * catalogue at the end, deleting both files.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Load.Infrastructure.Factories;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.Infrastructure.MechanicalSystems;
using Desktop.Motor.Infrastructure.Adapter.Interfaces.ExtraLowVoltage;
using Desktop.Motor.Infrastructure.Factories;
using Desktop.Motor.UI.Backend.DriveSystem;
using Desktop.Motor.UI.Backend.GearedMotor;
using HydraForSizerApi;
using Shared.Axis.DomainServices;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Entities.PortfolioSelection;
using Shared.Database.Infrastructure.Entities.System;
using Shared.Database.Infrastructure.Enums;
using Shared.Database.Infrastructure.Adapters.Motor;
using Shared.Database.Infrastructure.Adapters.PortfolioSelection;
using Shared.Database.Infrastructure.Adapters.System;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.ApplicationServices.SS_FindSuitableDriveSystems;
using Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors;
using Shared.Motor.ApplicationServices.VS_ValidateDriveSystem;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder.DriveSystem;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Xunit;
using static Desktop.Motor.Tests.LoadToMotorJobTests;

namespace Desktop.Motor.Tests;

/// <summary>
/// The standard motors (the catalogue's converter-duty and mains motors) on a helical gearbox under the load of a rotary
/// table, as 190 joins the searches: 181's controller strategies, 253's search services and jobs, 255's checks and Hydra's
/// rating through 075, on catalogue rows made for the run.
/// </summary>
public class StandardMotorLoadTests
{
    [Fact]
    public void DriveSystemsUnderALoad_AreCheckedAgainstIt_TheTooSmallOneFailsAndTheLargeOneFits()
    {
        // Two drive systems of converter-duty motors on the same gearbox: the large one carries 1.6 Nm continuously, the
        // small one 0.02 Nm, below the load's thermal torque at the motor (its peak torque, 3.8 Nm, passes the simple check).
        using var catalogue = new StandardMotorCatalogue(MotorTypeDb.ConverterDutyMotor, isDriveSystem: true);
        // Hydra rates the gearbox during the search, so the implementation type must be switched
        // before any calculation starts.
        UseHydraOnPlainDatabase();
        // With isDriveSystem true the motor's specifications carry no pole and frequency choice,
        // and the portfolio marks the search as one for drive systems.
        var (axis, project, mechanicalLoads) = LoadedAxis(MotorSolution.ConverterDutyMotor, isDriveSystem: true);

        // Installed on the test thread so that work the search posts back through the
        // synchronization context queues here; PumpUntil below works it off on this thread.
        var context = new PumpContext();
        SynchronizationContext.SetSynchronizationContext(context);
        var infrastructure = new ServiceInfrastructure(null, Logging);
        var provider = catalogue.Provider();
        // Reads the product rows and the thermal store of the same catalogue.
        var motorDb = new MotorDbAdapter(provider, catalogue.ThermalStore());
        // One Hydra calculator is shared by the job and by the gearbox checks factory, so both
        // rate through the same instance.
        var hydra = new HydraCalculator(new GearboxDescriptorFactory(), new HydraResultFactory());
        // The same checker is handed to the job for both of its check parameters.
        var checks = new DimSpecChecker4FindSuitables(new MotorDimSpecCheckFunctions());
        var service = new SS_FindSuitableDriveSystems(new FindSuitableDriveSystemsServiceJob(infrastructure, motorDb, hydra, new GearboxChecksFactory(hydra),
            new MotorCurveDataProvider(new ThermalMotorCurveData(), new StandardMotorCurveData(), new LinearMotorCurveData()),
            new DeraterFactoryProvider(new ThermalModelDeraterFactory(), new StandardDeraterFactory(), new LinearDeraterFactory()),
            checks, checks), infrastructure);
        // Load data for rotary motors, built from the mechanical loads that LoadedAxis returns for
        // axis ax1.
        var loads = new LoadDataProviderForRotaryMotorsFactory(project, mechanicalLoads, new SimpleSelectionLoadDataProviderForRotaryMotorsFactory(project));
        // The frequency-converter adapter answers nothing, so the converter data rests on the
        // project and the strategy's own inputs.
        var strategy = new SuitableDriveSystemsControllerStrategy(new ConverterDataProviderForDriveSystemFactory(project, Fake<IDBAdapterForFreqConv>.Of()),
            loads, AxisData(project, provider), axis, Fake<IChangeObserver>.Of());
        var machine = new ControllerStateMachine<IServiceBase<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult>, FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult>(
            service, strategy, Logging.GetLogger("DriveSystems"));
        // Starts the search; the result arrives only once the pump below runs the posted work.
        machine.Initialize();
        // Either final state ends the wait, so a failed search is reported by the next assertion
        // instead of hanging.
        context.PumpUntil(() => strategy.State is SearchServiceState.ServiceSucceeded or SearchServiceState.ServiceFailed);

        // On failure the message carries the collected log lines.
        Assert.True(SearchServiceState.ServiceSucceeded == strategy.State, string.Join("\n", Log));
        // Assert.Single with a predicate requires exactly one result for each order number, so
        // both motors must have been found.
        var small = Assert.Single(strategy.Result.DriveSystemDatas, d => d.MotorDataId.ProductId.OrderNumber == StandardMotorCatalogue.SmallMotor);
        var large = Assert.Single(strategy.Result.DriveSystemDatas, d => d.MotorDataId.ProductId.OrderNumber == StandardMotorCatalogue.LargeMotor);
        // The small motor is rated against the load: thermally overloaded.
        Assert.Equal(ValidationResult.Error, small.MotorCompleteDimensioningData.DimensioningStatus.LoadMotor.Ok_Mot_thermal_Utilization);
        // The sum status follows the thermal error of the small motor.
        Assert.Equal(ValidationResult.Error, small.Ok_SumStatus);
        Assert.Equal(ValidationResult.Ok, large.MotorCompleteDimensioningData.DimensioningStatus.LoadMotor.Ok_Mot_thermal_Utilization);
        // The large motor's 1.6 Nm continuous torque carries the load that the small one's 0.02 Nm
        // cannot.
        Assert.Equal(ValidationResult.Ok, large.Ok_SumStatus);
    }

    [Fact]
    public void MainsMotorUnderALoad_IsRatedByHydraOnTheGearboxThatTheGearedSearchPairsWithIt()
    {
        // Mains motors at a converter, not drive systems: the operational rows then name the
        // converter series, and the motor specifications select 4 poles at 50 Hz.
        using var catalogue = new StandardMotorCatalogue(MotorTypeDb.MainsMotorAtConverter, isDriveSystem: false);
        UseHydraOnPlainDatabase();
        var (axis, project, mechanicalLoads) = LoadedAxis(MotorSolution.MainsMotorAtConverter, isDriveSystem: false);

        var context = new PumpContext();
        SynchronizationContext.SetSynchronizationContext(context);
        var infrastructure = new ServiceInfrastructure(null, Logging);
        var provider = catalogue.Provider();
        var motorDb = new MotorDbAdapter(provider, catalogue.ThermalStore());
        // The system adapter is shared by the job and the motor voltage determinator.
        var sysConstr = new SystemDbAdapter(provider);
        var hydra = new HydraCalculator(new GearboxDescriptorFactory(), new HydraResultFactory());
        var checks = new DimSpecChecker4FindSuitables(new MotorDimSpecCheckFunctions());
        var service = new SS_FindSuitableGearedMotors(new FindSuitableGearedMotorsServiceJob(infrastructure, new MotorSeriesDbAdapter(provider), motorDb, sysConstr,
            hydra, new GearboxChecksFactory(hydra),
            new MotorCurveDataProvider(new ThermalMotorCurveData(), new StandardMotorCurveData(), new LinearMotorCurveData()),
            new DeraterFactoryProvider(new ThermalModelDeraterFactory(), new StandardDeraterFactory(), new LinearDeraterFactory()),
            checks, checks, new MotorVoltageDeterminator(motorDb, sysConstr), new SystemicDataAtGearboxProvider(motorDb), new SpeedUtilizationCalculatorFactory()), infrastructure);
        var loads = new LoadDataProviderForRotaryMotorsFactory(project, mechanicalLoads, new SimpleSelectionLoadDataProviderForRotaryMotorsFactory(project));
        // The converter provider answers only for axis ax1, and the power-cable factory hands out
        // a provider whose members answer nothing.
        var auxiliaries = new AuxiliaryInterfacesFactory(
            Fake<IConverterDataProviderFactory>.Of((name, args) => name == "GetConverterDataProvider" && (string)args[0] == "ax1" ? Converter() : null),
            Fake<IConverterDataProviderForDriveSystemFactory>.Of(), AxisData(project, provider),
            Fake<IPowerCableInfoProviderFactory>.Of((name, _) => name == "Create" ? Fake<Shared.Motor.DomainServices.Interfaces.ExtraLowVoltage.IPowerCableInfoProvider>.Of() : null),
            Fake<ISelectedPowerCableInfoProviderFactory>.Of());
        // The strategy reads the axis, the loads and the auxiliary interfaces; the service itself
        // is given to the state machine.
        var strategy = new SuitableGearedMotorsControllerStrategy(axis, Fake<IChangeObserver>.Of(), loads, auxiliaries);
        var machine = new ControllerStateMachine<IServiceBase<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>, FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>(
            service, strategy, Logging.GetLogger("Geared"));
        machine.Initialize();
        // Same pumping as in the drive-system test: the result is set only when the queued work
        // has run.
        context.PumpUntil(() => strategy.State is SearchServiceState.ServiceSucceeded or SearchServiceState.ServiceFailed);

        Assert.True(SearchServiceState.ServiceSucceeded == strategy.State, string.Join("\n", Log));
        // Only the large motor is required, exactly once; the small one is not asserted either
        // way.
        var found = Assert.Single(strategy.Result.GearedMotorDatas, d => d.MotorDataId.ProductId.OrderNumber == StandardMotorCatalogue.LargeMotor);
        // G1 is the catalogue's only gearbox and both motors are combined with it directly.
        Assert.Equal(StandardMotorCatalogue.GearboxId, found.GearBoxData.Id);
        // Hydra rated the gearbox under the load: its oil sump runs above the 40 °C ambient, well within the limit.
        Assert.InRange(found.GearBoxDimensioningResults.OilSumpTemperature!.Value, 40.1, found.GearBoxDimensioningResults.OilSumpTemperatureLimit!.Value);
        Assert.Equal(ValidationResult.Ok, found.GearBoxDimensioningStatus.Mechanical.Ok_Gear_ThermalUtilization);
    }

    /// <summary>
    /// One run per motor, each with the applicability that motor must reach.
    /// </summary>
    [Theory]
    [InlineData(StandardMotorCatalogue.LargeMotor, ValidationResult.Ok)]
    [InlineData(StandardMotorCatalogue.SmallMotor, ValidationResult.Error)]
    public void DriveSystem_ValidatedWithItsConverterConfiguration_IsRatedAgainstTheLoad(string motor, ValidationResult expected)
    {
        // Drive-system rows: no converter series on the operational data, motor-mounted inverter
        // and 4000 Hz, matching the 4 kHz and motor-mounted specifications below.
        using var catalogue = new StandardMotorCatalogue(MotorTypeDb.ConverterDutyMotor, isDriveSystem: true);
        UseHydraOnPlainDatabase();
        var (axis, project, mechanicalLoads) = LoadedAxis(MotorSolution.ConverterDutyMotor, isDriveSystem: true);
        // A drive system is specified with its speed range, inverter mounting and pulse frequency.
        var geared = new GearedDimensioningSpecifications(new MotorDimensioningSpecifications(BrakeRequired.No, new[] { CoolingMethod.NaturalCooling },
                null, null, null, null, null, null, null, SpeedRange.Any, InverterMounting.MotorMounted, null, PulseFrequency.Pulse_4kHz,
                new[] { InertiaClass.Any }, new[] { RatedSpeed.Any }, null, null),
            new GearedSpecificDimSpecs(GearboxType.Helical, MountingPositions.M1, OutputSide.A, false, null, null));

        // Provider and adapter over the catalogue written just above; no pump is needed since this
        // service runs synchronously.
        var provider = catalogue.Provider();
        var motorDb = new MotorDbAdapter(provider, catalogue.ThermalStore());
        var infrastructure = new ServiceInfrastructure(null, Logging);
        var hydra = new HydraCalculator(new GearboxDescriptorFactory(), new HydraResultFactory());
        // The validation checks the dimensioning specifications with
        // DimensioningSpecificationChecks, not with the checker the searches use.
        var service = new VS_ValidateDriveSystem(new ValidateDriveSystemServiceJob(infrastructure, motorDb, new MotorSeriesDbAdapter(provider), new GearboxChecksFactory(hydra),
            new MotorCurveDataProvider(new ThermalMotorCurveData(), new StandardMotorCurveData(), new LinearMotorCurveData()),
            new DeraterFactoryProvider(new ThermalModelDeraterFactory(), new StandardDeraterFactory(), new LinearDeraterFactory()),
            new DimensioningSpecificationChecks(new MotorDimSpecCheckFunctions())), infrastructure);
        // The drive system's converter at 400 V, and the configurator, an outside engine, answering Ok with the converter that the motor takes.
        var converter = Fake<IConverterDataProvider>.Of((name, _) => name == "GetVoltagesForConverterSeriesId"
            ? new CalculatedVoltages(400, null, 540, new ConverterSeriesInfo(StandardMotorCatalogue.ConverterSeriesId, "G120")) : null);
        // Status answers by getter name: ResultStatus reports Ok, and the consequence dictionary
        // names the converter and an empty brake id.
        var status = Fake<IConfigurationStatus>.Of((name, _) => name switch
        {
            "get_ResultStatus" => Fake<IResultStatus>.Of((n, _) => n == "get_State" ? ResultState.Ok : null),
            "get_ConfigurationConsequence" => Fake<IConfigurationConsequence>.Of((n, _) => n == "get_PrimaryConsequenceDictionary"
                ? new Dictionary<string, object> { [ConfigurationConsequenceList.FrequencyConverter] = "6SL3500-0TF01-0AA0", [ConfigurationConsequenceList.BrakeID] = "" }
                : null),
            _ => null
        });
        // The configurator answers only GetStatus; every other member returns null.
        var configurator = Fake<IConfigurator>.Of((name, _) => name == "GetStatus" ? status : null);
        // The motor as chosen from a search: star connection and the catalogue's gearbox order
        // number.
        var dataId = new MotorProductDataId(new MotorBaseTypeId(new ProductId(motor)), Connection.Star, StandardMotorCatalogue.GearboxOrderNumber, null);
        // The converter's configuration input as 176's factory builds it for a drive system (255's builder behaviour), with no controller input as 175 and 176 give it.
        var converterInput = new ConfigInputBuilder(new ConfigInputDriveSystemBuilderBehaviour(motorDb, converter, new OrderNumbers("6SL3500-0TF01-0AA0"), dataId,
            geared.MotorDimSpecs, new Dictionary<string, object>(), new Dictionary<string, object>(), null, CultureInfo.InvariantCulture));
        // The load data is built for axis ax1 from the same mechanical loads as in the searches.
        var input = new ValidateDriveSystemInput(dataId,
            new LoadRelatedData(new LoadDataProviderForRotaryMotorsFactory(project, mechanicalLoads, new SimpleSelectionLoadDataProviderForRotaryMotorsFactory(project)).Create("ax1")),
            new PortfolioAndDimSpecSettings(axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings(), geared.MotorDimSpecs, geared.GearedSpecificDimSpecs,
                new DataToDetermineMotorVoltages(StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz, 400)),
            new AuxiliaryInterfaces(converter, new AxisValidationChecks(null), AxisData(project, provider).GetAxisDataForMotor("ax1"), null),
            new DriveSystemConfigResultsProvider(configurator, null, converterInput), null, _ => { });

        // RequestSync returns the result directly, so the state machine and pumping used by the
        // searches are not involved.
        var result = service.RequestSync(input);
        // The large motor reaches Ok and the small one Error, as its 0.02 Nm continuous torque is
        // below the load.
        Assert.Equal(expected, result.DimensioningStatus.Ok_Applicability);
        // The gearbox state is Ok for both motors, which share the same gearbox and its 20 Nm
        // continuous output torque.
        Assert.Equal(ValidationResult.Ok, result.GearBoxDimensioningStatus.SumState);
    }

    /// <summary>
    /// Hydra.db3 opens encrypted with a password that 042 decodes, which can't be had here: the Hydra plug-in that
    /// HydraApiForSizer loads starts behind that open, on a database built from the shipped schema.
    /// </summary>
    private static void UseHydraOnPlainDatabase() =>
        typeof(HydraApiForSizer).GetField("_ImplementationType", BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, typeof(HydraOnPlainDatabase));

    /// <summary>
    /// An axis whose load group holds a rotary table (0.002 kg m², 0.2 Nm friction) turned to and fro by 50 rad at
    /// 100 rad/s and 400 rad/s², on a helical gearbox in M1, with the load side's factories (167) that 190 registers.
    /// </summary>
    private static (IAxis Axis, IProject Project, MechanicalSystemLoadDataProviderForRotaryMotorsFactory MechanicalLoads)
        LoadedAxis(MotorSolution solution, bool isDriveSystem)
    {
        // Single throws unless the loader knows exactly one definition named RotaryTable.
        var definition = new MechanicalSystemsLoader().GetMechanicalSystemDefinitions().Single(d => d.Name == "RotaryTable");
        // Each parameter value is kept to 3 significant digits.
        var parameters = new[] { ("TotalInertia", 0.002), ("FrictionTorque", 0.2), ("Efficiency", 1.0) }
            .Select(p => new ParameterValue { Name = p.Item1, Value = p.Item2, SigDigit = 3 }).ToList();
        // Two movements with the same values, numbered 0 and 1, make up the profile.
        var profile = new MotionProfile { ModelType = definition.ModelType, Movements = { Movement(0, 100, 400, 50, 0.2), Movement(1, 100, 400, 50, 0.2) } };
        // Each Try member writes its result into the first argument slot and returns true; any
        // other member returns null.
        var mechanicalSystem = Fake<IMechanicalSystem>.Of((name, args) =>
        {
            switch (name)
            {
                case "get_Id": return "mech-1";
                case "TryGetMechanicalSystemDefinition": args[0] = definition; return true;
                // Each call hands out fresh Clone results, not the list's own objects.
                case "TryGetParameterValues": args[0] = parameters.Select(p => p.Clone()).ToList(); return true;
                case "TryGetUnitValues": args[0] = new Dictionary<string, UnitId>(); return true;
                case "TryGetSelectorValues": args[0] = new Dictionary<string, string>(); return true;
                case "TryGetTransmission": args[0] = new Transmission(); return true;
                default: return null;
            }
        });
        var motionProfile = Fake<IMotionProfile>.Of((name, args) =>
        {
            switch (name)
            {
                case "get_Id": return "profile-1";
                // The profile is cloned for every restore in the same way.
                case "TryRestoreMotionProfile": args[0] = profile.Clone(); return true;
                default: return null;
            }
        });
        // The load group links the mechanical system and the motion profile created above.
        var loadGroup = Fake<ILoadGroup>.Of((name, _) => name switch { "GetMechanicalSystem" => mechanicalSystem, "GetMotionProfile" => motionProfile, _ => null });
        // The load adapter reports ax1 as its axis, the id the project resolves.
        var loadAdapter = Fake<ILoadAdapter>.Of((name, _) => name switch { "GetAxisId" => "ax1", "GetLoadGroup" => loadGroup, _ => null });
        // One motor takes the whole load: 100 as the maximum load distribution and no tension
        // torque.
        var distribution = Fake<ILoadDistributionSettings>.Of((name, _) => name switch
        {
            "GetNumberOfMotors" => 1,
            "GetMaxLoadDistribution" => new SZDouble(100),
            "GetTensionTorque" => new SZDouble(0),
            _ => null
        });
        // A mains motor is chosen by its pole number and supply frequency (4 poles, 50 Hz); a drive system by its own data.
        var motor = Fake<IMotor>.Of((name, _) => name switch
        {
            "get_Id" => "m1",
            "GetGearedDimensioningSpecifications" => new GearedDimensioningSpecifications(new MotorDimensioningSpecifications(BrakeRequired.No,
                new[] { CoolingMethod.NaturalCooling }, null, null, isDriveSystem ? null : PoleSpeedFrequencySelection.PSF_4_1500_50, null, null, null, null,
                null, null, null, null, new[] { InertiaClass.Any }, new[] { RatedSpeed.Any }, null, null),
                new GearedSpecificDimSpecs(GearboxType.Helical, MountingPositions.M1, OutputSide.A, false, null, null)),
            "GetOptimalGearRatioOnly" => false,
            "GetProductFilterSettings" => new ProductFilterSettings(new(), new(), new()),
            "GetArticlesFromConverterContainer4DriveSystem" => new List<ArticleWithQuantity>(),
            _ => null
        });
        // The portfolio allows only the catalogue's motor series and gearbox series, so the
        // searches see just the rows StandardMotorCatalogue writes.
        var settings = new MotorPortfolioSelectionSettings(solution,
            new GearboxPortfolio(true, false, GearboxCoupling.Direct, GearboxCategory.Standard, default, default), default,
            new AmbientConditionsMotor(new AmbientConditions(1000, 40, 25), default), default, default, default, isDriveSystem,
            new[] { StandardMotorCatalogue.MotorSeriesId }, new[] { StandardMotorCatalogue.GearboxSeriesId },
            new SelectedSafetyPortfolioSettings(default, default, default));
        // Every member the handler does not name returns null.
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "get_Id" => "ax1",
            "GetMotor" => motor,
            "GetPortfolioSettings" => Fake<IPortfolioSettings>.Of((n, _) => n switch
            {
                "GetMotorPortfolioSelectionSettings" => settings,
                "GetSelectedMotorSeriesFromPortfolioSelection" => settings.MotorSeries,
                "GetStandardSupplySystem" => StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz,
                "GetPermanentlyDivergentSupplyVoltage" => new SZDouble(400),
                _ => null
            }),
            "GetLoadAdapter" => loadAdapter,
            "GetLoadDistributionSettings" => distribution,
            _ => null
        });
        // The project returns the axis only for the id ax1; any other id gives null.
        var project = Fake<IProject>.Of((name, args) => name == "GetAxis" && (string)args[0] == "ax1" ? axis : null);

        // One mechanical-system calculator factory is shared by the discretizer, the
        // motion-profile calculator and both validators.
        var mechanics = new MechanicalSystemCalculatorFactory(project);
        var discretizer = new LoadDiscretizerFactory(project, mechanics, new MotionProfileCalculatorFactory(project, mechanics));
        // The same loads-at-stage factory feeds the mechanical system data and the load data
        // provider.
        var loadsAtStage = new AllLoadsAtStageFactory();
        var mechanicalSystemData = new MechanicalSystemDataFactory(project, loadsAtStage, new MechanicalSystemValidatorFactory(project, mechanics));
        var mechanicalLoads = new MechanicalSystemLoadDataProviderForRotaryMotorsFactory(project, loadsAtStage, mechanicalSystemData,
            new AllLoads4MotorDimensioningCalculatorFactory(project, Fake<ILoadCharacteristicCalculatorFactory>.Of(),
                new LoadValidatorFactory(project, mechanics, discretizer, mechanicalSystemData)));
        // The caller hands the mechanical loads to LoadDataProviderForRotaryMotorsFactory together
        // with the project.
        return (axis, project, mechanicalLoads);
    }

    /// <summary>The axis data for motors (control modes, manufacturers) from the portfolio tables.</summary>
    private static AxisDataFactory AxisData(IProject project, SizerContextProvider provider) =>
        new(project, new PortfolioSelectionDbAdapter(provider, Fake<IProductSeriesFeatureFilter>.Of((_, _) => true)), null, null);

    /// <summary>The geared axis's converter: one selected series whose motor terminal voltage is 400 V at a 540 V DC link.</summary>
    private static IConverterDataProvider Converter()
    {
        // The same series object is returned for the voltages and as the only relevant series.
        var series = new ConverterSeriesInfo(StandardMotorCatalogue.ConverterSeriesId, "G120");
        // 720.0 is written as a double, so a caller that unboxes a double does not receive an int.
        return Fake<IConverterDataProvider>.Of((name, _) => name switch
        {
            "IsConverterSelected" or "IsConverterSeriesAvailable" => true,
            "GetSelectedConverterSeriesId" or "GetConverterSeriesIdForCombination" => (int?)StandardMotorCatalogue.ConverterSeriesId,
            "GetVoltagesForConverterSeriesId" => new CalculatedVoltages(400, null, 540, series),
            "GetRelevantConverterSeriesInfos" => new List<ConverterSeriesInfo> { series },
            "GetMaxDCLinkVoltage" => 720.0,
            _ => null
        });
    }

    /// <summary>
    /// A product database file with one series of standard motors (converter-duty or mains, drive systems or motors
    /// only) that all sit directly on one helical gearbox (ratio 5, 20 Nm continuous output torque): a large motor
    /// (1.6 Nm continuous) and a small one (0.02 Nm continuous), both 3.8 Nm peak, 4 poles, 50 Hz, 360-440 V.
    /// </summary>
    private sealed class StandardMotorCatalogue : IDisposable
    {
        /// <summary>
        /// Ids that tie the rows together: the motor series, its converter series through the
        /// combination row, and the gearbox series.
        /// </summary>
        public const int MotorSeriesId = 30;
        public const int ConverterSeriesId = 2;
        public const int GearboxSeriesId = 20;
        public const string GearboxId = "G1";
        /// <summary>
        /// Used as written: the gearbox row and both motor combinations are keyed on these strings.
        /// </summary>
        public const string GearboxOrderNumber = "2KJ8001-1????";
        public const string LargeMotor = "2KJ8???-?DB20";
        public const string SmallMotor = "2KJ8???-?AB20";

        /// <summary>
        /// A new Guid in each file name gives every catalogue its own files, so tests running at
        /// the same time never share a database.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), $"std-motors-{Guid.NewGuid():N}.db");
        private readonly string _dtbePath = Path.Combine(Path.GetTempPath(), $"std-motors-dtbe-{Guid.NewGuid():N}.db");
        /// <summary>
        /// One connection pool per file; both are disposed before the files are deleted.
        /// </summary>
        private readonly SqliteConnectionPool _pool = new();
        private readonly SqliteConnectionPool _dtbePool = new();

        public StandardMotorCatalogue(MotorTypeDb type, bool isDriveSystem)
        {
            // The using block disposes the context before the thermal store is created.
            using (var context = new SizerContext(_path, false, null, null, _pool))
            {
                // Creates the whole schema in the empty file; only the rows added below are
                // present.
                context.Database.EnsureCreated();
                // The series type is cast from MotorTypeDb through int, so both enums must share
                // the numeric value of the chosen type.
                context.PortSelMotorSeries.Add(new MotorSeriesDb
                {
                    Id = MotorSeriesId, Description = "1LE1", Type = (MotorSolutionDb)(int)type, IsSiemens = true,
                    CurrentCalculationHandling = CurrentCalculationHandlingDb.NoLimitation,
                    MaxExplosionProtectionGas = ExplosionProtectionGasDb.None, MaxExplosionProtectionDust = ExplosionProtectionDustDb.None,
                    AmbientTemperatureMax = 40, InstallationAltitudeMax = 1000, MaxDcLinkVoltage = 720
                });
                // Combines the motor series with converter series 2.
                context.MotorFreqConvCombinations.Add(new MotorFreqConvCombinationDb { Id = 1, MotorSeriesId = MotorSeriesId, FreqConvSeriesId = ConverterSeriesId });
                // Ids 1 and 2 also key each motor's curve, operational, product and combination
                // rows.
                Motor(context, 1, LargeMotor, type, isDriveSystem, 1.6);
                Motor(context, 2, SmallMotor, type, isDriveSystem, 0.02);

                // Ratio 5 at 0.95 efficiency: 1.6 Nm × 5 × 0.95 = 7.6 Nm stays below the 20 Nm
                // continuous output torque, and the 3.8 Nm peak gives 18.05 Nm, below the 40 Nm
                // maximum.
                context.Gearboxes.Add(new GearboxDb
                {
                    Id = 1,
                    General = new GearboxGeneralDb
                    {
                        OrderNumber = GearboxOrderNumber, ShortOptions = "", GearboxId = GearboxId, SeriesId = GearboxSeriesId, SeriesDescription = "E86",
                        TypeShort = "E", Type = "Helical", TypeId = GearboxTypeDb.Helical, SizeIndex = 1, ShaftLength = 40, ShaftDiameter = 20,
                        ExplosionProtectionGas = ExplosionProtectionGasDb.None, ExplosionProtectionDust = ExplosionProtectionDustDb.None
                    },
                    Mechanical = new GearboxMechanicalDb
                    {
                        RatioNumerator = 5, RatioDenominator = 1, Ratio = 5, Inertia = 0.00001, Efficiency = 0.95, OutputTorqueEmergencyStop = 60,
                        OutputTorqueContinuous = 20, OutputTorqueMax = 40, InputSpeedMax = 8000, Stages = 1
                    }
                });
                // The distinct series row for gearbox series 20, the series the portfolio selects.
                context.DistinctGearboxSeriesInfo.Add(new DistinctGearboxSeriesInfoDb { Id = 1, SeriesId = GearboxSeriesId, SeriesName = "E86" });
                // Both motors mount directly on gearbox G1 as one product; GearboxFKey 1 is the
                // gearbox row's Id.
                context.MotorGearboxAdapterCombinations.AddRange(
                    new MotorGearboxAdapterCombinationDb { Id = 1, OrderNumber = LargeMotor, ShortOptions = "", GearboxId = GearboxId, GearboxFKey = 1, ConnectionType = GearboxConnectionTypeDb.DirectOneProduct },
                    new MotorGearboxAdapterCombinationDb { Id = 2, OrderNumber = SmallMotor, ShortOptions = "", GearboxId = GearboxId, GearboxFKey = 1, ConnectionType = GearboxConnectionTypeDb.DirectOneProduct });
                // Rows are written before the context is disposed at the end of the using block.
                context.SaveChanges();
            }
            // The thermal store file gets its schema but no rows.
            using (var thermal = new SizerDtbeContext(_dtbePath, false, "", null, null, _dtbePool)) thermal.Database.EnsureCreated();
        }

        /// <summary>One motor with its operational data at 400 V and its torque curves (continuous flat at the given torque, 3.8 Nm peak).</summary>
        private static void Motor(SizerContext context, int id, string orderNumber, MotorTypeDb type, bool isDriveSystem, double continuousTorque)
        {
            // The continuous curve is flat up to 6000 and drops to 0.7 of its value at 8000, for
            // example 1.6 Nm becomes 1.12 Nm; the maximum and voltage-limit curves fall from 3.8
            // to 2.4 Nm.
            var curve = new MotorCurveDb
            {
                Id = id, CharacteristicId = "K" + id, MaxCurveShiftFactor = 1, ReferenceVoltage = 400,
                ContinuousMotorCurve = MotorCatalogue.Curve((0, continuousTorque), (6000, continuousTorque), (8000, continuousTorque * 0.7)),
                MaxMotorCurve = MotorCatalogue.Curve((0, 3.8), (6000, 3.8), (8000, 2.4)),
                VoltageLimitCurve = MotorCatalogue.Curve((0, 3.8), (6000, 3.8), (8000, 2.4))
            };
            // Drive systems carry no converter series but a motor-mounted inverter and 4000 Hz
            // pulse frequency; plain motors name converter series 2 and leave both at their
            // defaults.
            var operational = new StdMotorOperationalDb
            {
                Id = id, OrderNumberRef = orderNumber, ShortOptionsRef = "", FreqConvSeriesId = isDriveSystem ? null : ConverterSeriesId,
                Connection = ConnectionTypeDb.Star, ReferenceVoltage = 400, Ident = orderNumber + " 400V", MinVoltage = 360, MaxVoltage = 440,
                MaxDcLinkVoltage = 720, RatedPower = 900, RatedTorque = continuousTorque, MaxTorque = 3.8, RatedSpeed = 6000, MaxSpeed = 8000,
                RatedCurrent = 1.8, MagnetizingCurrent = 0.8, MaxCurrent = 5.4, RatedFrequency = 50, Frequency = 50, Efficiency = 0.9, MaxCurveFactorY = 1,
                InverterMounting = isDriveSystem ? InverterMountingDb.MotorMounted : default, PulseFrequency = isDriveSystem ? 4000 : default
            };
            // Both motors are asynchronous, 4 poles, naturally cooled, with a derating factor of 1
            // at both curve points.
            var product = new StdMotorProductDb
            {
                Id = id, OrderNumber = orderNumber,
                Basic = new StdMotorBasicDb
                {
                    SeriesId = MotorSeriesId, SeriesName = "1LE1", Technology = MotorTechnologyDb.Asynchronous, Type = type,
                    CurrentCalculationMethod = CurrentCalculationMethodDb.Algorithm, CoolingMethod = MotorCoolingMethodDb.NaturalCooling,
                    ShaftHeight = 20, ShaftHeightString = "20", NumberOfPoles = 4, MotorInertia = 0.000028, ThermalTimeConstant = 900,
                    MaxAltitude = 1000, MaxAmbientTemperature = 40, IsDriveSystem = isDriveSystem,
                    ExplosionProtectionGas = ExplosionProtectionGasDb.None, ExplosionProtectionDust = ExplosionProtectionDustDb.None,
                    DeratingCurveTorque = new CurveDataDb<CurvePoint3DDb> { CurvePoints = new List<CurvePoint3DDb> { new(0, 0, 1), new(1000, 40, 1) } },
                    DeviceVersion = "1"
                }
            };
            // The combination rows join product, operational data and curve through the shared id.
            context.MotorCurves.Add(curve);
            context.StdMotorOperationalData.Add(operational);
            context.StdMotorProducts.Add(product);
            context.StdMotorCombinations.Add(new StdMotorCombinationDb { Id = id, ProductId = id, OperationalId = id });
            context.StdMotorCurveCombinations.Add(new StdMotorCurveCombinationDb { OperationalId = id, CurveId = id });
        }

        /// <summary>
        /// Each call gives a new provider over the same file and pool.
        /// </summary>
        public SizerContextProvider Provider() => new(_path, _pool);

        public SizerDtbeContextProvider ThermalStore() => new(_dtbePath, "", _dtbePool);

        /// <summary>
        /// The order matters: pools are disposed and every pooled SQLite connection is cleared
        /// before the files are deleted, since an open connection can keep a file locked.
        /// </summary>
        public void Dispose()
        {
            _pool.Dispose();
            _dtbePool.Dispose();
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            File.Delete(_path);
            File.Delete(_dtbePath);
        }
    }
}
