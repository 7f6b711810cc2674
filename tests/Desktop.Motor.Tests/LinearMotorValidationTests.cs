/*
 * Validates a linear motor against its dimensioning specifications on a temporary catalogue, for
 * three combinations of secondary-section configuration and selected primary. Motor, axis and
 * project are fakes that answer by member name, while the validation job, the database adapters
 * and the broker are real. The test installs a queue-based synchronization context and starts the
 * broker. It pumps posted callbacks until the recorded validation states show the run finished,
 * then reads the status from the single stored validation result. Only the selected primary's
 * order number and the configuration change between rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Broker.ValidateLinearMotor;
using Desktop.Motor.Infrastructure.Factories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Database.Infrastructure.Adapters.LinearMotor;
using Shared.Database.Infrastructure.Adapters.PortfolioSelection;
using Shared.Database.Infrastructure.Adapters.System;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.LinearMotor;
using Shared.Database.Infrastructure.Enums;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.ApplicationServices.LinearMotor.VS_ValidateLinearMotor;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Motor.Tests;

/// <summary>The linear motor validation (175's broker, 253's job, 238's linear adapter) on a catalogue with two primary sections.</summary>
public partial class MotorJobTests
{
    /// <summary>
    /// A primary without an extension passes under the standard configuration and fails under the
    /// one with extension. The primary that names an extension passes under it.
    /// </summary>
    [Theory]
    [InlineData(SecondarySectionConfiguration.Standard, "1FN3050-1ND00-0AA0", ValidationResult.Ok)]
    [InlineData(SecondarySectionConfiguration.StandardWithExtension, "1FN3050-1ND00-0AA0", ValidationResult.Error)]
    [InlineData(SecondarySectionConfiguration.StandardWithExtension, "1FN3100-1ND00-0AA0", ValidationResult.Ok)]
    public void ValidateLinearMotorBroker_AsksForTheSecondarySectionExtensionOnlyUnderTheConfigurationWithIt(
        SecondarySectionConfiguration secondaryConfig, string orderNumber, ValidationResult expected)
    {
        using var catalogue = new MotorCatalogue();
        // Two self-cooled primaries of the catalogue's series on one secondary section; only the second names an extension.
        catalogue.Write(db =>
        {
            // Both primaries refer to this one secondary section by its order number.
            db.LinearMotorSecondarySections.Add(new LinearMotorSecondarySectionDb { OrderNumber = "1FN3050-4SA00-0AA0", PolePitch = 0.023, Mass = 1, Length = 0.12 });
            // The cast on null gives the tuple's second element the type string, so both entries
            // form one array of (string, string).
            foreach (var (order, extension) in new[] { ("1FN3050-1ND00-0AA0", (string)null), ("1FN3100-1ND00-0AA0", "1FN3050-4SB00-0AA0") })
            {
                db.LinearMotorPrimarySections.Add(new LinearMotorPrimarySectionDb
                {
                    OrderNumber = order, SeriesId = MotorCatalogue.MotorSeriesId, SeriesName = "1FN3", SecondarySection = "1FN3050-4SA00-0AA0",
                    SecondarySectionExt = extension, Mass = 2, LengthActive = 0.2, Length = 0.25, AirGap = 0.0009, AltitudeMax = 1000, TemperatureMax = 40,
                    DeratingAirGapAttractionForce = MotorCatalogue.Curve((50, 1), (200, 1)), DeratingAirGapMotorForce = MotorCatalogue.Curve((50, 1), (200, 1)), Version = "1"
                });
                // Operational data and curve combination repeat the primary's order number,
                // natural cooling and reference voltage 380, one row each per primary.
                db.LinearMotorPrimaryOperationalData.Add(new LinearMotorPrimaryOperationalDb
                {
                    OrderNumber = order, CoolingMethod = LinearMotorCoolingMethodsDb.NaturalCooling, RefVoltage = 380, Ident = order, VoltageMin = 300, VoltageMax = 480,
                    MaxDcLinkVoltage = 720, F_Attr = 1500, F_Rated = 200, F_Max = 550, F_0 = 220, F_0_Thermal = 220, V_0_Thermal = 0.1, V_at_FRated = 3, V_at_FMax = 1.5, V_Max = 5,
                    I_Rated = 3, I_Max = 9, I_0 = 3.2, Efficiency = 0.9, ThermalTimeConstant = 120,
                    DeratingCurveForce = new CurveDataDb<CurvePoint3DDb> { CurvePoints = new List<CurvePoint3DDb> { new(0, 0, 1), new(1000, 40, 1) } }
                });
                db.LinearMotorCurveCombinations.Add(new LinearMotorCurveCombinationDb
                {
                    OrderNumber = order, CoolingMethod = LinearMotorCoolingMethodsDb.NaturalCooling, RefVoltage = 380,
                    Curve = new LinearMotorCurveDb { CharacteristicId = "L" + order, ReferenceVoltage = 380, MaxCurveShiftFactor = 1,
                        ContinuousMotorCurve = MotorCatalogue.Curve((0, 1), (1, 1), (1.6, 0.5)), MaxMotorCurve = MotorCatalogue.Curve((0, 2.75), (0.5, 2.75), (1.6, 1)) }
                });
            }
        });
        // Both lists are locked in the handlers because the fake motor may be called from a thread
        // other than the pumping test thread.
        var stored = new List<object[]>();
        var states = new List<ValidationState>();
        var motor = Fake<IMotor>.Of((name, args) =>
        {
            switch (name)
            {
                case "get_Id": return "m1";
                case "GetSelectedLinearBaseTypeDataId": return new LinearMotorProductDataId(orderNumber);
                // The configuration from the row is the only dimensioning spec that varies, so it
                // decides between Ok and Error.
                case "GetLinearMotorDimSpecs": return new LinearMotorDimSpecs(CoolingMethodLinearMotor.SelfCooling, false, 1, secondaryConfig, false, null);
                // The whole argument array is kept, so the status can later be read at index 7.
                case "SetLinearMotorValidationResults": lock (stored) stored.Add(args); return null;
                // States are kept in call order, and only the last one is asserted.
                case "SetValidateMotorValidationState": lock (states) states.Add((ValidationState)args[0]); return null;
                default: return null;
            }
        });
        // The ambient altitude and temperature (1000, 40) equal the primaries' AltitudeMax and
        // TemperatureMax.
        var settings = new MotorPortfolioSelectionSettings(MotorSolution.TorqueComplete, default, default,
            new AmbientConditionsMotor(new AmbientConditions(1000, 40, 25), default), default, default, default, false,
            new[] { MotorCatalogue.MotorSeriesId }, null, new SelectedSafetyPortfolioSettings(default, default, default));
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "get_Id" => "ax1",
            "GetMotor" => motor,
            "IsAxis4LinearMotor" => true,
            "GetPortfolioSettings" => PortfolioSettings(settings),
            "GetLoadAdapter" => Fake<ILoadAdapter>.Of(),
            "GetLoadDistributionSettings" => Fake<ILoadDistributionSettings>.Of(),
            _ => null
        });
        // GetAxis returns the same axis for any id, and GetAxes lists only that one.
        var project = Fake<IProject>.Of((name, _) => name switch
        {
            "GetAxes" => new[] { axis },
            "GetAxis" => axis,
            "GetProjectGroupId" => "project",
            _ => null
        });
        var provider = catalogue.Provider();
        var linearDb = new LinearMotorDbAdapter(provider);
        var sysConstr = new SystemDbAdapter(provider);
        // A single infrastructure object serves both the job and the service wrapping it.
        var infrastructure = new ServiceInfrastructure(null, Logging);
        var service = new VS_ValidateLinearMotor(new ValidateLinearMotorServiceJob(infrastructure, linearDb, new MotorSeriesDbAdapter(provider), sysConstr,
            new MotorCurveDataProvider(new ThermalMotorCurveData(), new StandardMotorCurveData(), new LinearMotorCurveData()),
            new DeraterFactoryProvider(new ThermalModelDeraterFactory(), new StandardDeraterFactory(), new LinearDeraterFactory()),
            new LinearDimSpecChecks(), new MotorVoltageDeterminator4Linear(linearDb, sysConstr)), infrastructure);
        // No load is defined on the axis: the simple selection loads the motor with its default factors.
        var loads = new LoadDataProviderForLinearMotorsFactory(project, null, new SimpleSelectionLoadDataProviderForLinearMotorsFactory(project, new AllLoadsAtStageFactory()));
        // The configuration results provider always answers with the empty result, so no
        // configuration outcome enters the validation.
        var configResults = Fake<IConfigurationResultsProviderFactory>.Of((name, _) => name == "CreateForLinearMotor"
            ? Fake<IMotorConfigurationResultsProvider>.Of((n, _) => n == "GetConfigurationResult" ? ConfigurationEngineServiceResult.Empty : null)
            : null);
        var notifications = Fake<ILoad4DimensioningNotificationHandlerFactory>.Of((name, _) => name == "Create" ? Fake<ILoad4DimensioningNotificationHandler>.Of() : null);

        // The context must be current before the broker is created and initialized, so its posts
        // land in this queue and run on the test thread during pumping.
        var context = new PumpContext();
        SynchronizationContext.SetSynchronizationContext(context);
        var broker = new ValidateLinearMotorBroker(service, project, Fake<ISizerObserver>.Of(), Logging, null, configResults, loads, null,
            Fake<IMechanicalSystemDataFactory>.Of(), notifications, Auxiliaries(Converter()));
        broker.Initialize();

        // Pumping stops when the states report completion, or after the context's 20-second
        // deadline.
        context.PumpUntil(() => Finished(states));
        // The collected log becomes the failure message when the run did not end in Done.
        Assert.True(ValidationState.Done == states.LastOrDefault(), string.Join("\n", Log));
        // The specifications' status (8th argument): self cooling, no precision cooler and the air gap fit every primary.
        var specs = (LinearMotorStatusDimSpecs)Assert.Single(stored)[7];
        // Secondary configuration and overall state must both equal the row's expectation, which
        // shows that this check alone decides the sum.
        Assert.Equal((expected, expected), (specs.Ok_SecondaryConfig, specs.SumState));
    }
}
