/*
 * Runs two end-to-end checks against a real motor catalogue database. One drives the
 * find-suitable-motors service through a controller state machine; the other drives motor
 * validation through the validate-motor broker and then reads the axis summary. Both install a
 * pump synchronization context on the test thread and pump it until the service reaches a terminal
 * state, so the asynchronous work finishes before the asserts run. Load setup, logging, the log
 * trail and the auxiliary factories come from LoadToMotorJobTests through the static using. In the
 * second test the motor fake acts as a store, so whatever the validation writes is what the
 * summary controller later reads.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces.ExtraLowVoltage;
using Desktop.Motor.Infrastructure.Broker.ValidateMotor;
using Desktop.Motor.Infrastructure.Factories;
using Desktop.Motor.UI.Backend;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Database.Infrastructure.Adapters.Motor;
using Shared.Database.Infrastructure.Adapters.PortfolioSelection;
using Shared.Database.Infrastructure.Adapters.System;
using Shared.Database.Infrastructure.Entities.PortfolioSelection;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.ApplicationServices.SS_FindSuitableMotors;
using Shared.Motor.ApplicationServices.VS_ValidateMotor;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.Significance;
using Xunit;
using static Desktop.Motor.Tests.LoadToMotorJobTests;

namespace Desktop.Motor.Tests;

/// <summary>
/// A motor that fits its load sums to Ok, as 190 joins the search and validation: the checks that
/// do not apply to it (overload without a check method, gearbox braking without a gearbox, a control mode not chosen,
/// the statuses of other motor kinds) are Irrelevant, which ranks below Ok.
/// </summary>
public class MotorStatusTests
{
    /// <summary>
    /// The search service is built from real database adapters and calculation classes rather than
    /// fakes, so the statuses come from real curve, derater and check computations.
    /// </summary>
    [Fact]
    public void FittingRotaryMotor_FoundUnderTheLoadOfARotaryTable_SumsToOk()
    {
        // The catalogue is disposed when the test method ends, and the provider and adapters built
        // from it are used only inside the method.
        using var catalogue = new MotorCatalogue();
        // The third item of the returned tuple is discarded; axis, project and the mechanical
        // loads feed the load factory and the strategy.
        var (axis, project, _, mechanicalLoads) = LoadedAxis("RotaryTable", "TotalInertia=0.002 FrictionTorque=0.2 Efficiency=1", 100, 400, 50);

        // This is set before the state machine starts so that continuations capturing the current
        // synchronization context are queued on this context, which PumpUntil then runs on the
        // test thread.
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
        // Rotary load data comes from the loaded project and its mechanical loads, with the
        // simple-selection factory as a further source.
        var loads = new LoadDataProviderForRotaryMotorsFactory(project, mechanicalLoads, new SimpleSelectionLoadDataProviderForRotaryMotorsFactory(project));
        var strategy = new SuitableMotorsControllerStrategy(axis, Fake<IChangeObserver>.Of(), loads, Auxiliaries(project, provider));
        var machine = new ControllerStateMachine<IServiceBase<FindSuitableMotorsInput, FindSuitableMotorsResult>, FindSuitableMotorsInput, FindSuitableMotorsResult>(
            service, strategy, Logging.GetLogger("Motor"));
        // Initialize starts the search, whose progress is reported through strategy.State.
        machine.Initialize();
        // Waiting for failure as well as success lets the next assert report the log instead of
        // pumping on.
        context.PumpUntil(() => strategy.State is SearchServiceState.ServiceSucceeded or SearchServiceState.ServiceFailed);

        Assert.True(SearchServiceState.ServiceSucceeded == strategy.State, string.Join("\n", Log));
        // Exactly one rotary base type must be found; Assert.Single fails on none or on several
        // and otherwise returns the solution.
        var found = Assert.Single(strategy.Result.RotaryMotorBaseTypeSolutions);
        // The catalogue motor has no overload check method and no gearbox.
        Assert.Equal(ValidationResult.Irrelevant, found.DimensioningStatus.LoadMotor.Ok_Mot_Overload_Utilization);
        Assert.Equal(ValidationResult.Irrelevant, found.BrakingCheckResults.Ok_GearboxMaxMechanicalOutputTorque);
        // Irrelevant ranks below Ok, so the two Irrelevant statuses above do not lower the sum.
        Assert.Equal(ValidationResult.Ok, found.Ok_SumStatus);
    }

    [Fact]
    public void FittingRotaryMotor_Validated_IsOk_AndSoIsTheSummaryOfItsAxis()
    {
        using var catalogue = new MotorCatalogue();
        var baseType = new MotorProductDataId(new MotorBaseTypeId(new ProductId(MotorCatalogue.OrderNumber)), Connection.Star, null, null);
        // The motor as 180 keeps it: what the validation stores is what its getters give back.
        var stored = new object[16];
        // The value round-trips through the Set and Get validation-state members; starting at
        // __Uninitialized__ keeps the pump predicate false until the broker sets Done or Failed.
        var state = ValidationState.__Uninitialized__;
        var motor = Fake<IMotor>.Of((name, args) =>
        {
            // Both stored and state are guarded by this lock, because the broker may call the fake
            // on another thread while the pump predicate reads state.
            lock (stored)
                switch (name)
                {
                    case "get_Id": return "m1";
                    case "GetSelectedBaseTypeDataId": return baseType;
                    // These specifications ask for no brake, natural cooling and any inertia class
                    // or rated speed, which leaves the catalogue motor free to pass them.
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
                    // This needs SetValidationResults to have run first: the slot holds a
                    // ConfigurationEngineServiceResult, and only its State is returned.
                    case "GetConfigurationEngineStatus": return ((ConfigurationEngineServiceResult)stored[11]).State;
                    case "GetElectricalBrakingChecksResult": return stored[12];
                    case "GetDimensioningStatusSelectedFreqConv": return stored[15];
                    default: return null;
                }
        });
        // The settings select a torque-complete motor solution limited to the catalogue's motor
        // series, which GetSelectedMotorSeriesFromPortfolioSelection below also hands back.
        var settings = new MotorPortfolioSelectionSettings(MotorSolution.TorqueComplete, default, default,
            new AmbientConditionsMotor(new AmbientConditions(1000, 40, 25), default), default, default, default, false,
            new[] { MotorCatalogue.MotorSeriesId }, null, new SelectedSafetyPortfolioSettings(default, default, default));
        // The supply is the standard 400 V 3AC 50 Hz system, with a permanently divergent supply
        // voltage of 380.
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
        // Unlike GetAxis in the print data test, this one ignores its argument and always returns
        // the single axis.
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
        // The configuration results provider answers GetConfigurationResult with the empty result,
        // and every other member returns null.
        var configuration = Fake<IConfigurationResultsProviderFactory>.Of((name, _) => name == "CreateForMotor"
            ? Fake<IMotorConfigurationResultsProvider>.Of((n, _) => n == "GetConfigurationResult" ? ConfigurationEngineServiceResult.Empty : null)
            : null);
        var notifications = Fake<ILoad4DimensioningNotificationHandlerFactory>.Of((name, _) => name == "Create" ? Fake<ILoad4DimensioningNotificationHandler>.Of() : null);

        var context = new PumpContext();
        SynchronizationContext.SetSynchronizationContext(context);
        // The broker runs the real validation service for the project and writes its results back
        // through the motor fake's setters.
        var broker = new ValidateMotorBroker(service, project, Fake<ISizerObserver>.Of(), Logging, configuration, loads,
            null, Fake<IMechanicalSystemDataFactory>.Of(), notifications, Auxiliaries(project, provider));
        broker.Initialize();
        // The predicate reads state under the same lock the fake uses to write it.
        context.PumpUntil(() => { lock (stored) return state is ValidationState.Done or ValidationState.Failed; });
        Assert.True(ValidationState.Done == state, string.Join("\n", Log));

        // The summary controller is built only after validation is done, so it reads the stored
        // results through the axis and motor fakes.
        var summary = new SumStateController(axis, Fake<IChangeObserver>.Of());
        summary.Initialize();
        var info = summary.SumStateInformation;
        // The catalogue motor suits the axis's site and supply; the axis chose no control mode; the statuses of other motor
        // kinds (linear, gearbox) are absent.
        Assert.Equal(ValidationResult.Ok, info.DimensioningStatusMains.SumState);
        // This is Irrelevant because the dimensioning specifications above choose no control mode.
        Assert.Equal(ValidationResult.Irrelevant, info.DimensioningStatusDimensioningSpecs.OK_ControlMode);
        Assert.Null(info.DimensioningStatusDimensioningSpecsLinear);
        Assert.Equal(ValidationResult.Ok, info.MotorValidationResult);
    }
}
