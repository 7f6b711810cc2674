using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces.ExtraLowVoltage;
using Desktop.Motor.Infrastructure.Broker.ValidateMotor;
using Desktop.Motor.Infrastructure.Factories;
using Desktop.Motor.UI.Backend;
using HydraForSizerApi;
using Shared.Axis.DomainServices;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Database.Infrastructure.Adapters.Motor;
using Shared.Database.Infrastructure.Adapters.PortfolioSelection;
using Shared.Database.Infrastructure.Adapters.System;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Entities.PortfolioSelection;
using Shared.Database.Infrastructure.Enums;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.ApplicationServices.SS_FindSuitableMotors;
using Shared.Motor.ApplicationServices.VS_ValidateDriveSystem;
using Shared.Motor.ApplicationServices.VS_ValidateMotor;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder.DriveSystem;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;
using Xunit;
using static Desktop.Motor.Tests.LoadToMotorJobTests;

namespace Desktop.Motor.Tests;

/// <summary>
/// A motor or drive system that fits its load sums to Ok, as 190 joins the searches and validations: the checks that
/// do not apply to it (overload without a check method, gearbox braking without a gearbox, a control mode not chosen,
/// the statuses of other motor kinds) are Irrelevant, which ranks below Ok.
/// </summary>
public class MotorStatusTests
{
    [Fact]
    public void FittingRotaryMotor_FoundUnderTheLoadOfARotaryTable_SumsToOk()
    {
        using var catalogue = new MotorCatalogue();
        var (axis, project, _, mechanicalLoads) = LoadedAxis("RotaryTable", "TotalInertia=0.002 FrictionTorque=0.2 Efficiency=1", 100, 400, 50);

        var context = new PumpContext();
        SynchronizationContext.SetSynchronizationContext(context);
        var infrastructure = new ServiceInfrastructure(null, Logging);
        var provider = catalogue.Provider();
        var motorDb = new MotorDbAdapter(provider, null);
        var sysConstr = new SystemDbAdapter(provider);
        var service = new SS_FindSuitableMotors(new FindSuitableMotorsServiceJob(infrastructure, motorDb, sysConstr, new MotorSeriesDbAdapter(provider),
            new MotorCurveDataProvider(new ThermalMotorCurveData(), new StandardMotorCurveData(), new LinearMotorCurveData()),
            new DeraterFactoryProvider(new ThermalModelDeraterFactory(), new StandardDeraterFactory(), new LinearDeraterFactory()),
            new DimSpecChecker4FindSuitables(new MotorDimSpecCheckFunctions()),
            new MotorVoltageDeterminator(motorDb, sysConstr), new SpeedUtilizationCalculatorFactory()), infrastructure);
        var loads = new LoadDataProviderForRotaryMotorsFactory(project, mechanicalLoads, new SimpleSelectionLoadDataProviderForRotaryMotorsFactory(project));
        var strategy = new SuitableMotorsControllerStrategy(axis, Fake<IChangeObserver>.Of(), loads, Auxiliaries(project, provider));
        var machine = new ControllerStateMachine<IServiceBase<FindSuitableMotorsInput, FindSuitableMotorsResult>, FindSuitableMotorsInput, FindSuitableMotorsResult>(
            service, strategy, Logging.GetLogger("Motor"));
        machine.Initialize();
        context.PumpUntil(() => strategy.State is SearchServiceState.ServiceSucceeded or SearchServiceState.ServiceFailed);

        Assert.True(SearchServiceState.ServiceSucceeded == strategy.State, string.Join("\n", Log));
        var found = Assert.Single(strategy.Result.RotaryMotorBaseTypeSolutions);
        // The catalogue motor has no overload check method and no gearbox.
        Assert.Equal(ValidationResult.Irrelevant, found.DimensioningStatus.LoadMotor.Ok_Mot_Overload_Utilization);
        Assert.Equal(ValidationResult.Irrelevant, found.BrakingCheckResults.Ok_GearboxMaxMechanicalOutputTorque);
        Assert.Equal(ValidationResult.Ok, found.Ok_SumStatus);
    }

    [Fact]
    public void FittingRotaryMotor_Validated_IsOk_AndSoIsTheSummaryOfItsAxis()
    {
        using var catalogue = new MotorCatalogue();
        var baseType = new MotorProductDataId(new MotorBaseTypeId(new ProductId(MotorCatalogue.OrderNumber)), Connection.Star, null, null);
        // The motor as 180 keeps it: what the validation stores is what its getters give back.
        var stored = new object[16];
        var state = ValidationState.__Uninitialized__;
        var motor = Fake<IMotor>.Of((name, args) =>
        {
            lock (stored)
                switch (name)
                {
                    case "get_Id": return "m1";
                    case "GetSelectedBaseTypeDataId": return baseType;
                    case "GetMotorDimensioningSpecifications": return new MotorDimensioningSpecifications(BrakeRequired.No, new[] { CoolingMethod.NaturalCooling },
                        null, null, null, null, null, null, null, null, null, null, null, new[] { InertiaClass.Any }, new[] { RatedSpeed.Any }, null, null);
                    case "SetValidationResults": args.CopyTo(stored, 0); return null;
                    case "SetValidateMotorValidationState": state = (ValidationState)args[0]; return null;
                    case "GetValidateMotorValidationState": return state;
                    case "GetMotorCurrentsForLoads": return stored[0];
                    case "GetDimensioningStatusConstraints": return stored[3];
                    case "GetDimensioningStatusEnvironment": return stored[4];
                    case "GetDimensioningStatusLoadMotor": return stored[5];
                    case "GetDimensioningStatusMains": return stored[6];
                    case "GetDimensioningStatusPortfolioSettings": return stored[7];
                    case "GetDimensioningStatusDimensioningSpecs": return stored[8];
                    case "GetDimensioningStatusProductAvailableInDataBase": return stored[9];
                    case "GetDimensioningStatusOperatingConditions": return stored[10];
                    case "GetConfigurationEngineStatus": return ((ConfigurationEngineServiceResult)stored[11]).State;
                    case "GetElectricalBrakingChecksResult": return stored[12];
                    case "GetDimensioningStatusSelectedFreqConv": return stored[15];
                    default: return null;
                }
        });
        var settings = new MotorPortfolioSelectionSettings(MotorSolution.TorqueComplete, default, default,
            new AmbientConditionsMotor(new AmbientConditions(1000, 40, 25), default), default, default, default, false,
            new[] { MotorCatalogue.MotorSeriesId }, null, new SelectedSafetyPortfolioSettings(default, default, default));
        var portfolio = Fake<IPortfolioSettings>.Of((name, _) => name switch
        {
            "GetMotorPortfolioSelectionSettings" => settings,
            "GetSelectedMotorSeriesFromPortfolioSelection" => settings.MotorSeries,
            "GetStandardSupplySystem" => StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz,
            "GetPermanentlyDivergentSupplyVoltage" => new SZDouble(380),
            _ => null
        });
        // The motor and its converter combination are validated on the axis.
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "get_Id" => "ax1",
            "GetMotor" => motor,
            "GetPortfolioSettings" => portfolio,
            "GetMotorFreqConvCombinationValidationState" => ValidationState.Valid,
            "GetMotorFreqConvCombinationValidationResult" => ValidationResult.Ok,
            _ => null
        });
        var project = Fake<IProject>.Of((name, _) => name switch { "GetAxes" => new[] { axis }, "GetAxis" => axis, "GetProjectGroupId" => "project", _ => null });
        var provider = catalogue.Provider();
        var motorDb = new MotorDbAdapter(provider, null);
        var sysConstr = new SystemDbAdapter(provider);
        var infrastructure = new ServiceInfrastructure(null, Logging);
        var service = new VS_ValidateMotor(new ValidateMotorServiceJob(infrastructure, motorDb, new MotorSeriesDbAdapter(provider), sysConstr,
            new MotorCurveDataProvider(new ThermalMotorCurveData(), new StandardMotorCurveData(), new LinearMotorCurveData()),
            new DeraterFactoryProvider(new ThermalModelDeraterFactory(), new StandardDeraterFactory(), new LinearDeraterFactory()),
            new DimensioningSpecificationChecks(new MotorDimSpecCheckFunctions()),
            new MotorVoltageDeterminator(motorDb, sysConstr), new SpeedUtilizationCalculatorFactory()), infrastructure);
        var loads = Fake<ILoadDataProviderForRotaryMotorsFactory>.Of((name, _) => name == "Create" ? Fake<ILoadDataProviderForRotaryMotors>.Of() : null);
        var configuration = Fake<IConfigurationResultsProviderFactory>.Of((name, _) => name == "CreateForMotor"
            ? Fake<IMotorConfigurationResultsProvider>.Of((n, _) => n == "GetConfigurationResult" ? ConfigurationEngineServiceResult.Empty : null)
            : null);
        var notifications = Fake<ILoad4DimensioningNotificationHandlerFactory>.Of((name, _) => name == "Create" ? Fake<ILoad4DimensioningNotificationHandler>.Of() : null);

        var context = new PumpContext();
        SynchronizationContext.SetSynchronizationContext(context);
        var broker = new ValidateMotorBroker(service, project, Fake<ISizerObserver>.Of(), Logging, configuration, loads,
            null, Fake<IMechanicalSystemDataFactory>.Of(), notifications, Auxiliaries(project, provider));
        broker.Initialize();
        context.PumpUntil(() => { lock (stored) return state is ValidationState.Done or ValidationState.Failed; });
        Assert.True(ValidationState.Done == state, string.Join("\n", Log));

        var summary = new SumStateController(axis, Fake<IChangeObserver>.Of());
        summary.Initialize();
        var info = summary.SumStateInformation;
        // The catalogue motor suits the axis's site and supply; the axis chose no control mode; the statuses of other motor
        // kinds (linear, gearbox) are absent.
        Assert.Equal(ValidationResult.Ok, info.DimensioningStatusMains.SumState);
        Assert.Equal(ValidationResult.Irrelevant, info.DimensioningStatusDimensioningSpecs.OK_ControlMode);
        Assert.Null(info.DimensioningStatusDimensioningSpecsLinear);
        Assert.Equal(ValidationResult.Ok, info.MotorValidationResult);
    }

    [Fact]
    public void DriveSystem_ValidatedWithItsConverterConfiguration_IsOk()
    {
        using var catalogue = new MotorCatalogue();
        var thermal = catalogue.WriteGearbox();
        // A drive system of the catalogue: a converter-duty motor with its converter mounted on it (1.6 Nm, 4 poles, 50 Hz, 360-440 V).
        catalogue.Write(rows =>
        {
            rows.PortSelMotorSeries.Add(new MotorSeriesDb
            {
                Id = 30, Description = "1LE1", Type = MotorSolutionDb.ConverterDutyMotor, IsSiemens = true, CurrentCalculationHandling = CurrentCalculationHandlingDb.NoLimitation,
                MaxExplosionProtectionGas = ExplosionProtectionGasDb.None, MaxExplosionProtectionDust = ExplosionProtectionDustDb.None,
                AmbientTemperatureMax = 40, InstallationAltitudeMax = 1000, MaxDcLinkVoltage = 720
            });
            rows.MotorCurves.Add(new MotorCurveDb
            {
                Id = 3, CharacteristicId = "K3", MaxCurveShiftFactor = 1, ReferenceVoltage = 400,
                ContinuousMotorCurve = MotorCatalogue.Curve((0, 1.6), (6000, 1.6), (8000, 1.1)), MaxMotorCurve = MotorCatalogue.Curve((0, 3.8), (6000, 3.8), (8000, 2.4)),
                VoltageLimitCurve = MotorCatalogue.Curve((0, 3.8), (6000, 3.8), (8000, 2.4))
            });
            rows.StdMotorOperationalData.Add(new StdMotorOperationalDb
            {
                Id = 1, OrderNumberRef = DriveSystem, ShortOptionsRef = "", Connection = ConnectionTypeDb.Star, ReferenceVoltage = 400, Ident = DriveSystem + " 400V",
                MinVoltage = 360, MaxVoltage = 440, MaxDcLinkVoltage = 720, RatedPower = 900, RatedTorque = 1.6, MaxTorque = 3.8, RatedSpeed = 6000, MaxSpeed = 8000,
                RatedCurrent = 1.8, MagnetizingCurrent = 0.8, MaxCurrent = 5.4, RatedFrequency = 50, Frequency = 50, Efficiency = 0.9, MaxCurveFactorY = 1,
                InverterMounting = InverterMountingDb.MotorMounted, PulseFrequency = 4000
            });
            rows.StdMotorProducts.Add(new StdMotorProductDb
            {
                Id = 1, OrderNumber = DriveSystem,
                Basic = new StdMotorBasicDb
                {
                    SeriesId = 30, SeriesName = "1LE1", Technology = MotorTechnologyDb.Asynchronous, Type = MotorTypeDb.ConverterDutyMotor,
                    CurrentCalculationMethod = CurrentCalculationMethodDb.Algorithm, CoolingMethod = MotorCoolingMethodDb.NaturalCooling, ShaftHeight = 20,
                    ShaftHeightString = "20", NumberOfPoles = 4, MotorInertia = 0.000028, ThermalTimeConstant = 900, MaxAltitude = 1000, MaxAmbientTemperature = 40,
                    IsDriveSystem = true, ExplosionProtectionGas = ExplosionProtectionGasDb.None, ExplosionProtectionDust = ExplosionProtectionDustDb.None,
                    DeratingCurveTorque = new CurveDataDb<CurvePoint3DDb> { CurvePoints = new List<CurvePoint3DDb> { new(0, 0, 1), new(1000, 40, 1) } }, DeviceVersion = "1"
                }
            });
            rows.StdMotorCombinations.Add(new StdMotorCombinationDb { Id = 1, ProductId = 1, OperationalId = 1 });
            rows.StdMotorCurveCombinations.Add(new StdMotorCurveCombinationDb { OperationalId = 1, CurveId = 3 });
        });
        typeof(HydraApiForSizer).GetField("_ImplementationType", BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, typeof(HydraOnPlainDatabase));

        // A drive system is specified with its speed range, inverter mounting and pulse frequency.
        var geared = new GearedDimensioningSpecifications(new MotorDimensioningSpecifications(BrakeRequired.No, new[] { CoolingMethod.NaturalCooling },
                null, null, null, null, null, null, null, SpeedRange.Any, InverterMounting.MotorMounted, null, PulseFrequency.Pulse_4kHz,
                new[] { InertiaClass.Any }, new[] { RatedSpeed.Any }, null, null),
            new GearedSpecificDimSpecs(GearboxType.Helical, MountingPositions.M1, OutputSide.A, false, null, null));
        var settings = new MotorPortfolioSelectionSettings(MotorSolution.ConverterDutyMotor,
            new GearboxPortfolio(true, false, GearboxCoupling.Direct, GearboxCategory.Standard, default, default), default,
            new AmbientConditionsMotor(new AmbientConditions(1000, 40, 25), default), default, default, default, true,
            new[] { 30 }, new[] { MotorCatalogue.GearboxSeriesId }, new SelectedSafetyPortfolioSettings(default, default, default));
        // The load of a rotary table on the axis, as 167 gives it to the drive system on its gearbox.
        var (_, project, _, mechanicalLoads) = LoadedAxis("RotaryTable", "TotalInertia=0.002 FrictionTorque=0.2 Efficiency=1", 100, 400, 50, geared.GearedSpecificDimSpecs);

        var provider = catalogue.Provider();
        var motorDb = new MotorDbAdapter(provider, thermal);
        var infrastructure = new ServiceInfrastructure(null, Logging);
        var hydra = new HydraCalculator(new GearboxDescriptorFactory(), new HydraResultFactory());
        var service = new VS_ValidateDriveSystem(new ValidateDriveSystemServiceJob(infrastructure, motorDb, new MotorSeriesDbAdapter(provider), new GearboxChecksFactory(hydra),
            new MotorCurveDataProvider(new ThermalMotorCurveData(), new StandardMotorCurveData(), new LinearMotorCurveData()),
            new DeraterFactoryProvider(new ThermalModelDeraterFactory(), new StandardDeraterFactory(), new LinearDeraterFactory()),
            new DimensioningSpecificationChecks(new MotorDimSpecCheckFunctions())), infrastructure);
        // The drive system's converter at 400 V, and the configurator, an outside engine, answering Ok with the converter that the motor takes.
        var series = new ConverterSeriesInfo(2, "G120");
        var converter = Fake<IConverterDataProvider>.Of((name, _) => name == "GetVoltagesForConverterSeriesId" ? new CalculatedVoltages(400, null, 540, series) : null);
        var status = Fake<IConfigurationStatus>.Of((name, _) => name switch
        {
            "get_ResultStatus" => Fake<IResultStatus>.Of((n, _) => n == "get_State" ? ResultState.Ok : null),
            "get_ConfigurationConsequence" => Fake<IConfigurationConsequence>.Of((n, _) => n == "get_PrimaryConsequenceDictionary"
                ? new Dictionary<string, object> { [ConfigurationConsequenceList.FrequencyConverter] = "6SL3500-0TF01-0AA0", [ConfigurationConsequenceList.BrakeID] = "" }
                : null),
            _ => null
        });
        var configurator = Fake<IConfigurator>.Of((name, _) => name == "GetStatus" ? status : null);
        var dataId = new MotorProductDataId(new MotorBaseTypeId(new ProductId(DriveSystem)), Connection.Star, "2KJ8001-1EA00", null);
        // The converter's configuration input as 176's factory builds it for a drive system (255's builder behaviour).
        var converterInput = new ConfigInputBuilder(new ConfigInputDriveSystemBuilderBehaviour(motorDb, converter, new OrderNumbers("6SL3500-0TF01-0AA0"), dataId,
            geared.MotorDimSpecs, new Dictionary<string, object>(), new Dictionary<string, object>(), new List<IConfigInputFromController>(), CultureInfo.InvariantCulture));
        var input = new ValidateDriveSystemInput(dataId,
            new LoadRelatedData(new LoadDataProviderForRotaryMotorsFactory(project, mechanicalLoads, new SimpleSelectionLoadDataProviderForRotaryMotorsFactory(project)).Create("ax1")),
            new PortfolioAndDimSpecSettings(settings, geared.MotorDimSpecs, geared.GearedSpecificDimSpecs, new DataToDetermineMotorVoltages(StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz, 400)),
            new AuxiliaryInterfaces(converter, new AxisValidationChecks(null),
                new AxisDataFactory(project, new PortfolioSelectionDbAdapter(provider, Fake<IProductSeriesFeatureFilter>.Of((_, _) => true)), null, null).GetAxisDataForMotor("ax1"), null),
            new DriveSystemConfigResultsProvider(configurator, null, converterInput), null, _ => { });

        var result = service.RequestSync(input);

        Assert.Equal(ValidationResult.Ok, result.DimensioningStatus.Ok_Applicability);
        Assert.Equal(ValidationResult.Ok, result.GearBoxDimensioningStatus.SumState);
    }

    private const string DriveSystem = "1LE1003-1AB42";
}
