/*
 * Drives the load side and the motor searches of one axis together, from a named mechanical system
 * and a to-and-fro motion profile built by LoadedAxis. One test runs the discretized-load
 * controller and then the plain motor search on the same axis, and compares the sized torque with
 * the computed load. The other runs the geared search, with the gearbox rating API redirected to a
 * subclass reading an in-memory SQLite database. Each service runs inside a ControllerStateMachine
 * whose posted callbacks PumpContext executes on the test thread until the strategy reports
 * success or failure. Log collects every logger call and serves as the failure message.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Load.Infrastructure.Factories;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.Infrastructure.MechanicalSystems;
using Desktop.Load.UI.Backend.Controller;
using Desktop.Motor.Infrastructure.Adapter.Interfaces.ExtraLowVoltage;
using Desktop.Motor.Infrastructure.Factories;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Backend.GearedMotor;
using HydraForSizerApi;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons;
using Shared.Database.Infrastructure.Adapters.Motor;
using Shared.Database.Infrastructure.Adapters.PortfolioSelection;
using Shared.Database.Infrastructure.Adapters.System;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors;
using Shared.Motor.ApplicationServices.SS_FindSuitableMotors;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Xunit;

namespace Desktop.Motor.Tests;

/// <summary>
/// From the load to the motor as 190 joins them: 171's discretization controller computes the load of a rotary table or a ball screw
/// and its motion profile, and 181's motor search gets the same axis's load through 176's load data factory and 167's
/// mechanical-system load provider.
/// </summary>
public class LoadToMotorJobTests
{
    /// <summary>
    /// The list is static and never cleared, so it holds lines from every test run earlier in the
    /// process. It is locked because loggers may be called from worker threads.
    /// </summary>
    internal static readonly List<string> Log = new();
    /// <summary>
    /// Each logger handed out records "member: arg | arg" and returns null for every call.
    /// </summary>
    internal static readonly ISizerLogging Logging = Fake<ISizerLogging>.Of((name, _) => name == "GetLogger"
        ? Fake<ISizerLogger>.Of((n, a) => { lock (Log) Log.Add(n + ": " + string.Join(" | ", a)); return null; })
        : null);

    /// <summary>
    /// The pinned flag goes to both flag parameters, so a value is either fully pinned or fully
    /// free.
    /// </summary>
    private static PinableDouble Value(double value, bool pinned = false) => new(value, pinned, pinned);

    /// <summary>A movement as the profile editor adds it: maximum speed, acceleration and distance pinned, then a pause.</summary>
    internal static MotionProfileMovement Movement(int index, double speed, double acceleration, double distance, double pause) => new(index)
    {
        Key = Guid.NewGuid(), Name = new EditableString(string.Empty, true), SumOfPins = 3, RoundingType = RoundingType.None,
        MaxVelocity = Value(speed, true), Acceleration = Value(acceleration, true), Distance = Value(distance, true),
        Deceleration = new PinableDouble(double.NaN, true, false), Duration = new PinableDouble(double.NaN, false, true),
        PauseTime = new PinableDouble(pause, true, false), PauseType = PauseType.Holding,
        Jerk = Value(double.NaN), RoundingTime = Value(double.NaN), Position = Value(double.NaN), ConstantTime = Value(double.NaN),
        CumulatedTime = Value(double.NaN), AccelerationTime = Value(double.NaN), DecelerationTime = Value(double.NaN),
        AdditionalMass = Value(double.NaN), PolarDistance = Value(double.NaN), PolarAngle = Value(double.NaN),
        AdditionalForce = Value(double.NaN), AdditionalTorque = Value(double.NaN), AdditionalInertia = Value(double.NaN), AdditionalAngle = Value(double.NaN),
        Trapezoid = new PinableBool(false, true), Triangle = new PinableBool(false, true), Stepwise = new PinableBool(false, true),
        IsBackWard = new PinableBool(index % 2 == 1, true), RecalculationNeedsInCaseOfJerk = true, IsProfileSelectorValid = true, IsMotionDirectionValid = true
    };

    /// <summary>
    /// The last two parameters are the expected peak load at the motor shaft and the motor
    /// acceleration used for the rotor's own torque.
    /// </summary>
    [Theory]
    // A rotary table of 0.002 kg m² with 0.2 Nm friction, turned to and fro by 50 rad at 100 rad/s and 400 rad/s²:
    // peak torque J·a + friction = 0.002·400 + 0.2 = 1.0 Nm.
    [InlineData("RotaryTable", "TotalInertia=0.002 FrictionTorque=0.2 Efficiency=1", 100, 400, 50, 1.0, 400)]
    // A ball screw (10 mm pitch) moving 100 kg to and fro by 5 cm at 0.1 m/s and 1 m/s²: m·a·h/2π = 0.159 Nm, the motor
    // accelerating at a·2π/h = 628 rad/s².
    [InlineData("BallScrew", "Mass=100 LeadscrewPitch=0.01 SpindleDiameter=0.02 Efficiency=1", 0.1, 1, 0.05, 0.159155, 628.3185)]
    public void LoadOfAMechanicalSystem_ComputedByTheLoadController_SelectsTheCatalogueMotorThatCarriesIt(string system, string values,
        double speed, double acceleration, double distance, double peakTorque, double motorAcceleration)
    {
        using var catalogue = new MotorCatalogue();
        // The discretizer feeds the load controller, and the mechanical-load factory feeds the
        // motor search, both over the same faked axis.
        var (axis, project, discretizer, mechanicalLoads) = LoadedAxis(system, values, speed, acceleration, distance);

        // Set before any state machine is created, so every posted callback runs in PumpUntil on
        // this thread.
        var context = new PumpContext();
        SynchronizationContext.SetSynchronizationContext(context);
        var infrastructure = new ServiceInfrastructure(null, Logging);

        // 171: the load of the axis, discretized by its service.
        var loadStrategy = new CalculateDiscretizedLoadControllerStrategy(axis, Fake<IChangeObserver>.Of(), discretizer);
        // The state machine pairs the load service with the strategy. Initialize starts the run,
        // and the result is read from the strategy only after pumping.
        var loadMachine = new ControllerStateMachine<IServiceBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult>, CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult>(
            new SS_CalculateDiscretizedLoad(new CalculateDiscretizedLoadJob(infrastructure), infrastructure), loadStrategy, Logging.GetLogger("Load"));
        loadMachine.Initialize();
        // Stopping on failure as well avoids waiting out the 20 s deadline when the service fails.
        context.PumpUntil(() => loadStrategy.State is SearchServiceState.ServiceSucceeded or SearchServiceState.ServiceFailed);
        Assert.True(SearchServiceState.ServiceSucceeded == loadStrategy.State, string.Join("\n", Log));
        // MaxValues holds the peaks over the discretized profile. MaximumWorkLoad is compared to 6
        // decimals, so the ball-screw row's 0.159155 matches 1/(2π) = 0.1591549.
        var load = loadStrategy.Result.DiscretizedLoad.MaxValues;
        Assert.Equal(peakTorque, load.MaximumWorkLoad, 6);

        // 181: the motor search on the same axis, its load handed over by 176's factory through 167's provider.
        var provider = catalogue.Provider();
        // No thermal data is passed here, whereas the geared test passes what WriteGearbox
        // returns.
        var motorDb = new MotorDbAdapter(provider, null);
        var sysConstr = new SystemDbAdapter(provider);
        var service = new SS_FindSuitableMotors(new FindSuitableMotorsServiceJob(infrastructure, motorDb, sysConstr, new MotorSeriesDbAdapter(provider),
            new MotorCurveDataProvider(new ThermalMotorCurveData(), new StandardMotorCurveData(), new LinearMotorCurveData()),
            new DeraterFactoryProvider(new ThermalModelDeraterFactory(), new StandardDeraterFactory(), new LinearDeraterFactory()),
            new DimSpecChecker4FindSuitables(new MotorDimSpecCheckFunctions()),
            new MotorVoltageDeterminator(motorDb, sysConstr), new SpeedUtilizationCalculatorFactory()), infrastructure);
        // The mechanical-load factory from LoadedAxis, which shares the mechanics calculator with
        // the discretizer, is what carries the axis's load into the motor search.
        var loads = new LoadDataProviderForRotaryMotorsFactory(project, mechanicalLoads, new SimpleSelectionLoadDataProviderForRotaryMotorsFactory(project));
        var motorStrategy = new SuitableMotorsControllerStrategy(axis, Fake<IChangeObserver>.Of(), loads, Auxiliaries(project, provider));
        var motorMachine = new ControllerStateMachine<IServiceBase<FindSuitableMotorsInput, FindSuitableMotorsResult>, FindSuitableMotorsInput, FindSuitableMotorsResult>(
            service, motorStrategy, Logging.GetLogger("Motor"));
        motorMachine.Initialize();
        context.PumpUntil(() => motorStrategy.State is SearchServiceState.ServiceSucceeded or SearchServiceState.ServiceFailed);

        Assert.True(SearchServiceState.ServiceSucceeded == motorStrategy.State, string.Join("\n", Log));
        // Exactly one catalogue motor must be found, and it must be the catalogue's order number.
        var found = Assert.Single(motorStrategy.Result.RotaryMotorBaseTypeSolutions);
        Assert.Equal(MotorCatalogue.OrderNumber, found.DataId.MotorBaseTypeId.ProductId.OrderNumber);
        // The motor is sized for exactly the load the controller computed, plus the torque that accelerates its own rotor.
        Assert.Equal(load.MaximumWorkLoad + found.Inertia.Value * motorAcceleration, found.DimensioningResults.MaxLoadTorque!.Value, 6);
        // Both the peak-torque and the thermal utilization of the found motor must pass.
        Assert.Equal(ValidationResult.Ok, found.DimensioningStatus.LoadMotor.Ok_Mot_WorkLoad_Max_Utilization);
        Assert.Equal(ValidationResult.Ok, found.DimensioningStatus.LoadMotor.Ok_Mot_thermal_Utilization);
    }

    [Fact]
    public void LoadOfARotaryTable_IsRatedByHydraOnTheGearboxThatTheGearedSearchPairsWithTheMotor()
    {
        using var catalogue = new MotorCatalogue();
        // The value WriteGearbox returns is given to MotorDbAdapter below as its second argument.
        var thermal = catalogue.WriteGearbox();
        // Hydra.db3 opens encrypted with a password that 042 decodes, which can't be had here: the Hydra plug-in that
        // HydraApiForSizer loads starts behind that open, on a database built from the shipped schema.
        typeof(HydraApiForSizer).GetField("_ImplementationType", BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, typeof(HydraOnPlainDatabase));
        // This is the rotary table of the first theory row, now with geared specifications:
        // helical, mounting position M1, output side A.
        var (axis, project, _, mechanicalLoads) = LoadedAxis("RotaryTable", "TotalInertia=0.002 FrictionTorque=0.2 Efficiency=1", 100, 400, 50,
            new GearedSpecificDimSpecs(GearboxType.Helical, MountingPositions.M1, OutputSide.A, false, null, null));

        var context = new PumpContext();
        SynchronizationContext.SetSynchronizationContext(context);
        var infrastructure = new ServiceInfrastructure(null, Logging);
        var provider = catalogue.Provider();
        var motorDb = new MotorDbAdapter(provider, thermal);
        var sysConstr = new SystemDbAdapter(provider);
        // The same calculator instance serves both the job and the gearbox checks factory.
        var hydra = new HydraCalculator(new GearboxDescriptorFactory(), new HydraResultFactory());
        // One checker fills both check parameters of the job.
        var checks = new DimSpecChecker4FindSuitables(new MotorDimSpecCheckFunctions());
        var service = new SS_FindSuitableGearedMotors(new FindSuitableGearedMotorsServiceJob(infrastructure, new MotorSeriesDbAdapter(provider), motorDb, sysConstr,
            hydra, new GearboxChecksFactory(hydra),
            new MotorCurveDataProvider(new ThermalMotorCurveData(), new StandardMotorCurveData(), new LinearMotorCurveData()),
            new DeraterFactoryProvider(new ThermalModelDeraterFactory(), new StandardDeraterFactory(), new LinearDeraterFactory()),
            checks, checks, new MotorVoltageDeterminator(motorDb, sysConstr), new SystemicDataAtGearboxProvider(motorDb), new SpeedUtilizationCalculatorFactory()), infrastructure);
        var loads = new LoadDataProviderForRotaryMotorsFactory(project, mechanicalLoads, new SimpleSelectionLoadDataProviderForRotaryMotorsFactory(project));
        var strategy = new SuitableGearedMotorsControllerStrategy(axis, Fake<IChangeObserver>.Of(), loads, Auxiliaries(project, provider));
        var machine = new ControllerStateMachine<IServiceBase<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>, FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>(
            service, strategy, Logging.GetLogger("Geared"));
        machine.Initialize();
        context.PumpUntil(() => strategy.State is SearchServiceState.ServiceSucceeded or SearchServiceState.ServiceFailed);

        Assert.True(SearchServiceState.ServiceSucceeded == strategy.State, string.Join("\n", Log));
        // The search must pair the motor with exactly one gearbox, the catalogue's.
        var found = Assert.Single(strategy.Result.GearedMotorDatas);
        Assert.Equal(MotorCatalogue.GearboxId, found.GearBoxData.Id);
        // Hydra rated the gearbox under the load: its oil sump runs above the 40 °C ambient, well within the limit.
        Assert.InRange(found.GearBoxDimensioningResults.OilSumpTemperature!.Value, 40.1, found.GearBoxDimensioningResults.OilSumpTemperatureLimit!.Value);
        // The thermal utilization check of the gearbox must pass as well.
        Assert.Equal(ValidationResult.Ok, found.GearBoxDimensioningStatus.Mechanical.Ok_Gear_ThermalUtilization);
    }

    /// <summary>
    /// The Hydra plug-in on a plain database made from 054's schema, holding the catalogue gearbox (helical, one stage,
    /// size 1, ratio 5/1, mounting position M1, oil 0, naturally cooled motor).
    /// </summary>
    internal sealed class HydraOnPlainDatabase : HydraApiForSizerImplementation
    {
        /// <summary>
        /// The base class receives the prepared connection wrapper instead of the encrypted
        /// database.
        /// </summary>
        public HydraOnPlainDatabase() : base(PlainDatabase()) { }

        private static HydraCalc.HydraCalc.AbstractDBConnection PlainDatabase()
        {
            // An in-memory SQLite database lives only while its connection stays open. That is why
            // the connection is never disposed here and is handed on inside the wrapper.
            var connection = new SQLiteConnection("Data Source=:memory:");
            connection.Open();
            // Only the command is disposed; the connection must outlive this method.
            using var command = connection.CreateCommand();
            // The schema is read from Data under the test output directory, so a missing file
            // throws before any SQL runs. The inserts are appended without a separator, so the
            // schema text must end with a terminated statement for the single ExecuteNonQuery to
            // run them all.
            command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "Hydra.schema.sql"))
                + "INSERT INTO Hydra VALUES ('1','1',1,NULL,5,1,1,'0',1,0, 30,0.05,0.01,0,0,0), ('1','1',1,NULL,5,1,1,'0',1,1, 30,0.05,0.01,0,0,0);"
                + "INSERT INTO HydraTau VALUES ('1','1',1,20);"
                + "INSERT INTO Mech_Util VALUES ('1','1','1','5','1', 40,45,50,55, 5000,3,20000,25);"
                + "INSERT INTO Frad_Util VALUES ('1','1','1', 10000, 2000);";
            command.ExecuteNonQuery();
            var database = new HydraCalc.HydraCalc.AbstractDBConnection();
            // The wrapper's connection is a non-public property, set by reflection. If it is
            // absent, the null-forgiving operator throws a NullReferenceException.
            typeof(HydraCalc.HydraCalc.AbstractDBConnection).GetProperty("conn", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(database, connection);
            return database;
        }
    }

    /// <summary>
    /// An axis whose load group holds the named mechanical system and a to-and-fro motion profile, with the load side's
    /// factories (167) that 190 registers on the project.
    /// </summary>
    internal static (IAxis Axis, IProject Project, LoadDiscretizerFactory Discretizer, MechanicalSystemLoadDataProviderForRotaryMotorsFactory MechanicalLoads)
        LoadedAxis(string system, string values, double speed, double acceleration, double distance, GearedSpecificDimSpecs geared = null)
    {
        // Single throws when the name is missing from the definitions or occurs twice.
        var definition = new MechanicalSystemsLoader().GetMechanicalSystemDefinitions().Single(d => d.Name == system);
        // Tokens are split at single spaces and then at '='. For example, "Mass=100
        // LeadscrewPitch=0.01" yields (Mass, 100) and (LeadscrewPitch, 0.01). Invariant culture
        // keeps the decimal point valid under any locale. A double space yields an empty token
        // whose [1] index throws.
        var parameters = values.Split(' ').Select(v => new ParameterValue
        {
            Name = v.Split('=')[0], Value = double.Parse(v.Split('=')[1], System.Globalization.CultureInfo.InvariantCulture), SigDigit = 3
        }).ToList();
        // Movement 0 runs forward and movement 1 backward over the same distance, each followed by
        // a 0.2 s holding pause, so the axis ends where it started.
        var profile = new MotionProfile { ModelType = definition.ModelType,
            Movements = { Movement(0, speed, acceleration, distance, 0.2), Movement(1, speed, acceleration, distance, 0.2) } };
        // Each Try member writes its result into args[0], the out parameter, and returns true.
        var mechanicalSystem = Fake<IMechanicalSystem>.Of((name, args) =>
        {
            switch (name)
            {
                case "get_Id": return "mech-1";
                case "TryGetMechanicalSystemDefinition": args[0] = definition; return true;
                // Each call gets freshly cloned values, so a caller changing them cannot alter
                // what the next call sees.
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
                // A clone per restore keeps the shared profile unchanged between the load and
                // motor runs.
                case "TryRestoreMotionProfile": args[0] = profile.Clone(); return true;
                default: return null;
            }
        });
        var loadGroup = Fake<ILoadGroup>.Of((name, _) => name switch
        {
            "GetMechanicalSystem" => mechanicalSystem,
            "GetMotionProfile" => motionProfile,
            _ => null
        });
        // GetAxisId must match the axis's id "ax1", the only id the project resolves.
        var loadAdapter = Fake<ILoadAdapter>.Of((name, _) => name switch { "GetAxisId" => "ax1", "GetLoadGroup" => loadGroup, _ => null });
        // One motor carries 100 % of the load, with no tension torque.
        var distribution = Fake<ILoadDistributionSettings>.Of((name, _) => name switch
        {
            "GetNumberOfMotors" => 1,
            "GetMaxLoadDistribution" => new SZDouble(100),
            "GetTensionTorque" => new SZDouble(0),
            _ => null
        });
        // The specifications allow natural cooling, no brake, any inertia class and any rated
        // speed. The geared specifications stay null for the plain search.
        var motor = Fake<IMotor>.Of((name, _) => name switch
        {
            "get_Id" => "m1",
            "GetGearedDimensioningSpecifications" => new GearedDimensioningSpecifications(new MotorDimensioningSpecifications(BrakeRequired.No,
                new[] { CoolingMethod.NaturalCooling }, null, null, null, null, null, null, null, null, null, null, null,
                new[] { InertiaClass.Any }, new[] { RatedSpeed.Any }, null, null), geared),
            "GetOptimalGearRatioOnly" => true,
            "GetProductFilterSettings" => new ProductFilterSettings(new(), new(), new()),
            _ => null
        });
        // A geared axis has the standard gearboxes coupled directly in its portfolio.
        var settings = new MotorPortfolioSelectionSettings(MotorSolution.TorqueComplete,
            geared == null ? null : new GearboxPortfolio(true, false, GearboxCoupling.Direct, GearboxCategory.Standard, default, default), default,
            new AmbientConditionsMotor(new AmbientConditions(1000, 40, 25), default), default, default, default, false,
            new[] { MotorCatalogue.MotorSeriesId }, geared == null ? null : new[] { MotorCatalogue.GearboxSeriesId },
            new SelectedSafetyPortfolioSettings(default, default, default));
        // Supply is the standard 400 V three-phase system with a permanently divergent supply
        // voltage of 380.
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
            "GetLoadAdapter" => loadAdapter,
            "GetLoadDistributionSettings" => distribution,
            _ => null
        });
        // The project answers only GetAxis("ax1"); every other call and id gets null.
        var project = Fake<IProject>.Of((name, args) => name == "GetAxis" && (string)args[0] == "ax1" ? axis : null);

        // One mechanics calculator factory is shared by the discretizer, the motion-profile
        // calculator, the validators and the load validator.
        var mechanics = new MechanicalSystemCalculatorFactory(project);
        var discretizer = new LoadDiscretizerFactory(project, mechanics, new MotionProfileCalculatorFactory(project, mechanics));
        // One loads-at-stage factory is shared by the system data and the motor-load provider.
        var loadsAtStage = new AllLoadsAtStageFactory();
        var mechanicalSystemData = new MechanicalSystemDataFactory(project, loadsAtStage, new MechanicalSystemValidatorFactory(project, mechanics));
        var mechanicalLoads = new MechanicalSystemLoadDataProviderForRotaryMotorsFactory(project, loadsAtStage, mechanicalSystemData,
            new AllLoads4MotorDimensioningCalculatorFactory(project, Fake<ILoadCharacteristicCalculatorFactory>.Of(),
                new LoadValidatorFactory(project, mechanics, discretizer, mechanicalSystemData)));
        // The first test needs the discretizer for the load controller and the mechanical loads
        // for the motor search. The geared test uses only the latter.
        return (axis, project, discretizer, mechanicalLoads);
    }

    /// <summary>The converter and axis data of the axis; the axis data for motors (control modes, manufacturers) come from the portfolio tables.</summary>
    internal static AuxiliaryInterfacesFactory Auxiliaries(IProject project, Shared.Database.Infrastructure.DbContext.SizerContextProvider provider) => new(
        Fake<IConverterDataProviderFactory>.Of((name, args) => name == "GetConverterDataProvider" && (string)args[0] == "ax1" ? Converter() : null),
        Fake<IConverterDataProviderForDriveSystemFactory>.Of(),
        new AxisDataFactory(project, new PortfolioSelectionDbAdapter(provider, Fake<IProductSeriesFeatureFilter>.Of((_, _) => true)), null, null),
        Fake<IPowerCableInfoProviderFactory>.Of((name, _) => name == "Create" ? Fake<Shared.Motor.DomainServices.Interfaces.ExtraLowVoltage.IPowerCableInfoProvider>.Of() : null),
        Fake<ISelectedPowerCableInfoProviderFactory>.Of());

    /// <summary>The axis's converter: one selected series whose motor terminal voltage is 380 V at a 540 V DC link.</summary>
    private static IConverterDataProvider Converter()
    {
        // The id comes from the catalogue, so it matches the converter series the written data
        // refers to.
        var series = new ConverterSeriesInfo(MotorCatalogue.ConverterSeriesId, "S120");
        // Voltages, series list and the 720 V maximum DC-link voltage are fixed, and only the
        // selection queries return true.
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
    /// The context runs posted callbacks only when the test thread pumps, not on the thread pool,
    /// so asynchronous service results come back on the test thread in order.
    /// </summary>
    internal sealed class PumpContext : SynchronizationContext
    {
        /// <summary>
        /// A BlockingCollection lets Post add from any thread while PumpUntil takes with a timeout.
        /// </summary>
        private readonly System.Collections.Concurrent.BlockingCollection<(SendOrPostCallback, object)> _queue = new();

        public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));

        /// <summary>
        /// Each taken callback runs synchronously. An empty queue just waits up to 25 ms before
        /// done and the deadline are checked again.
        /// </summary>
        public void PumpUntil(Func<bool> done)
        {
            // After 20 seconds the pump returns silently, and the caller's assertion on the state
            // reports the failure with the log.
            for (var deadline = DateTime.UtcNow.AddSeconds(20); !done() && DateTime.UtcNow < deadline;)
                if (_queue.TryTake(out var item, 25))
                    item.Item1(item.Item2);
        }
    }
}
