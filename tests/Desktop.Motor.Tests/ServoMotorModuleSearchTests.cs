/*
 * Runs FindSuitableMotorModulesServiceJob for one axis whose synchronous servo motor drives the
 * rotary-table load, once with the motor series allowing current calculation and once without. For
 * the run, the MotorCatalogue database gets linear current interpolation, two motor modules and
 * their pulse-frequency rows. The motor data and the module data are then built over the same
 * provider and thermal store, and the job's result is looked up by order number. With currents
 * calculated only the large module is applicable; without, every module's continuous-current check
 * is irrelevant and the large one still applies.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Desktop.Motor.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.ApplicationServices.MotorModule.CommonCalculations;
using Shared.Converter.ApplicationServices.MotorModule.SS_FindSuitableMotorModules;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.MotorModule.IConverterDomainServicesImplementation;
using Shared.Database.Infrastructure.Adapters.DcLink;
using Shared.Database.Infrastructure.Adapters.Motor;
using Shared.Database.Infrastructure.Adapters.MotorModule;
using Shared.Database.Infrastructure.Adapters.PortfolioSelection;
using Shared.Database.Infrastructure.Adapters.System;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;
using Shared.Database.Infrastructure.Enums;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning;
using Shared.Services.Tests;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;
using Xunit;
using static Desktop.Motor.Tests.LoadToMotorJobTests;

namespace Desktop.Motor.Tests;

/// <summary>
/// The motor-module search (229's job and calculation helper as 190 registers them) for an axis whose servo motor (the
/// catalogue's synchronous motor) carries the rotary table of the load tests, over motor-module and pulse-frequency rows
/// written for the run and read through 238's adapters.
/// </summary>
public class ServoMotorModuleSearchTests
{
    /// <summary>
    /// Order numbers of the two module rows: Large is rated 12 A (20 A max), Small 0.5 A (1 A max).
    /// </summary>
    private const string Large = "6SL3120-1TE21-0AD0";
    private const string Small = "6SL3120-1TE13-0AD0";

    [Theory]
    // The motor's currents are calculated: the large module carries them, the small one does not.
    [InlineData(CurrentCalculationHandlingDb.NoLimitation)]
    // The motor's series allows no current calculation: no module is rated against currents, and none as a failed calculation.
    [InlineData(CurrentCalculationHandlingDb.NoCalculation)]
    public void MotorModuleSearch_WithAServoMotorOnTheAxis_ReturnsTheModules(CurrentCalculationHandlingDb currents)
    {
        using var catalogue = new MotorCatalogue(MotorTechnologyDb.Synchron);
        catalogue.Write(context =>
        {
            // Single() requires the catalogue to hold exactly one motor series row; the handling
            // set on it decides which branch of the assertions applies.
            context.PortSelMotorSeries.Single().CurrentCalculationHandling = currents;
            // The module's terminal voltage lies between the curves' 380 V and 480 V, interpolated along the speed.
            var operational = context.McMotorOperationalData.Single();
            (operational.InterpolationTypeContinuous, operational.InterpolationTypeMax) = (InterpolationTypeDb.X, InterpolationTypeDb.X);
            // A synchronous motor's current rises linearly with its torque: 1.8 A at the rated 1.3 Nm, 5.4 A at the maximum 3.8 Nm.
            (operational.CurrentInterpolTorque1, operational.CurrentInterpolCurrent1, operational.CurrentInterpolTorque2, operational.CurrentInterpolCurrent2) = (1.3, 1.8, 3.8, 5.4);
            // Linear between the two points: (5.4 − 1.8) / (3.8 − 1.3) = 1.44 A more per extra Nm.
            operational.CurrentInterpolType = CurrentInterpolationTypeDb.Linear;
            // Ids 1 and 2; each row's rated power is half its rated current, 6 for Large and 0.25
            // for Small, and its ambient factor curve holds 1 at (40, 1000), falling to 0.8 at
            // (50, 2000).
            context.MotorModuleProducts.AddRange(Module(1, Large, 12, 20), Module(2, Small, 0.5, 1));
            // Two pulse frequencies per module give four rows, all for speed control with encoder
            // in servo mode and 550 as the maximum output frequency.
            foreach (var orderNumber in new[] { Large, Small })
                foreach (var pulseFrequency in new[] { 4000, 8000 })
                    context.PulseFrequencies.Add(new PulseFrequencyDb
                    {
                        SeriesId = MotorCatalogue.ConverterSeriesId, OrderNumber = orderNumber, PulseFrequency = pulseFrequency, MaxOutputFrequency = 550,
                        ControlMethod = ControlMethodDb.SpeedControlledWithEncoderServo
                    });
        });
        // The rotary table's parameters are passed as one text; the third element of the returned
        // tuple is not needed here.
        var (axis, project, _, mechanicalLoads) = LoadedAxis("RotaryTable", "TotalInertia=0.002 FrictionTorque=0.2 Efficiency=1", 100, 400, 50);

        // The axis's motor as 176's motor data factory builds it for the converter side (GetRotaryMotorData).
        var provider = catalogue.Provider();
        // One thermal store is read by both the motor adapter and the module adapter.
        var thermal = catalogue.ThermalStore();
        var motorDb = new MotorDbAdapter(provider, thermal);
        var motor = axis.GetMotor();
        var motorData = new MotorData(motorDb, new MotorSeriesDbAdapter(provider),
            new MotorProductDataId(new MotorBaseTypeId(new ProductId(MotorCatalogue.OrderNumber, "")), Connection.Star, null, null),
            motor.GetGearedDimensioningSpecifications(ControlMode.Servo).MotorDimSpecs, null, MotorCatalogue.OrderNumber,
            axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings(), StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz,
            new LoadDataProviderForRotaryMotorsFactory(project, mechanicalLoads, new SimpleSelectionLoadDataProviderForRotaryMotorsFactory(project)).Create("ax1"),
            new MotorCurveDataProvider(new ThermalMotorCurveData(), new StandardMotorCurveData(), new LinearMotorCurveData()),
            new DeraterFactoryProvider(new ThermalModelDeraterFactory(), new StandardDeraterFactory(), new LinearDeraterFactory()),
            new RatedPointProvider(), new SystemicDataAtGearboxProvider(motorDb), null, null, null);

        // Answers true to every query; the same instance feeds the module adapter and the
        // portfolio adapter.
        var series = Fake<IProductSeriesFeatureFilter>.Of((_, _) => true);
        var moduleDb = new MotorModuleDbAdapter(provider, thermal, series);
        // Module-side portfolio: 400 V supply on the standard 400 V system, a 560 DC link and only
        // the catalogue's converter series.
        var settings = new MotorModulePortfolioSelectionSettingsBuilder().WithMotorSolution(MotorSolution.TorqueComplete).WithSupplyVoltage(400)
            .WithMotorModuleAmbientConditions(new AmbientConditions(1000, 40, 25))
            .WithMotorModuleVoltageData(new ConverterVoltageData(StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz, new SZDouble(400)))
            .WithMotorModuleSeries([MotorCatalogue.ConverterSeriesId]).WithDcLinkVoltage(560).Build();
        var moduleData = new MMData(new DcLinkDbAdapter(provider), moduleDb, Fake<IConfigurator>.Of(), null, null, ControlUnitGeneration.None,
            new PortfolioSelectionDbAdapter(provider, series), settings, null, ControlMode.Servo, null);
        // The helper reads the same module adapter that the module data uses, so both see the rows
        // written above.
        var job = new FindSuitableMotorModulesServiceJob(new ServiceInfrastructure(null, Logging),
            new MotorModuleCalculationHelper(moduleDb, new SystemDbAdapter(provider), Fake<IConfigurator>.Of()));

        // An empty product filter leaves every module of the series in the search.
        var result = job.Execute(new FindSuitableMotorModulesInput(moduleData, [], settings, motorData, new ProductFilterSettings([], [], []),
            new DimensioningSpecifications(false, false, true), ControlMode.Servo, null), null, CancellationToken.None);

        // ToDictionary throws on a repeated order number, so each module must come back exactly
        // once.
        var found = result.BaseTypeSolutions.Cast<MotorModuleBaseTypeData>().ToDictionary(b => b.OrderNumber);
        // Both key sets are ordered, so the order of the result itself does not matter.
        Assert.Equal(new[] { Large, Small }.Order(), found.Keys.Order());
        if (currents == CurrentCalculationHandlingDb.NoLimitation)
        {
            Assert.Equal(ValidationResult.Ok, found[Large].DimensioningStatus.Ok_Applicability);
            // The motor's 0.85 A effective current of the module's 12 A.
            Assert.Equal(7.1, found[Large].DimensioningResults.ThermalUtilization!.Value, 1);
            // The small module's 0.5 A rating lies below the motor's 0.85 A effective current.
            Assert.Equal(ValidationResult.Error, found[Small].DimensioningStatus.Ok_Applicability);
        }
        else
        {
            // Without current calculation the continuous-current check is marked irrelevant for
            // both modules instead of failing.
            Assert.All(found.Values, m => Assert.Equal(ValidationResult.Irrelevant, m.DimensioningStatus.Load.Ok_Converter_Current_Continuous));
            Assert.Equal(ValidationResult.Ok, found[Large].DimensioningStatus.Ok_Applicability);
        }
    }

    /// <summary>A single motor module of the catalogue's converter series, 8 kHz at most, with flat derating curves.</summary>
    private static MotorModuleDb Module(int id, string orderNumber, double ratedCurrent, double maxCurrent) => new()
    {
        Id = id, OrderNumber = orderNumber, ShortOptions = "", SeriesId = MotorCatalogue.ConverterSeriesId, SeriesName = "S120", SeriesNameShort = "S120",
        ProductDescription = "Single Motor Module", TypeOfConstruction = TypeOfConstructionDb.Booksize, FrameSize = "FSA",
        CoolingMethod = FreqConvCoolingMethodDb.AirCooled, Width = 50, Height = 400, Depth = 270,
        RatedCurrent = ratedCurrent, MaxCurrent = maxCurrent, RatedPower = ratedCurrent * 0.5, MaxPulseFrequency = 8000, MaxPulseFrequencyServo = 8000,
        Efficiency = 0.98, PowerLoss = 50, MaxAltitude = 2000, MaxAmbientTemperature = 50, MaxDcLinkVoltage = 720, ElectronicsCurrentConsumption24V = 0.5,
        AmbientConditionFactorCurrent = new CurveDataDb<CurvePoint3DDb> { CurvePoints = [new(40, 1000, 1), new(40, 2000, 0.9), new(50, 1000, 0.9), new(50, 2000, 0.8)] },
        PulseFrequencyFactorContinuousCurrent = Flat(), OutputFrequencyFactorCurrent = Flat(), OutputFrequencyFactorCurrent_2_5kHz = Flat()
    };

    /// <summary>
    /// Factor 1 from 0 to 10000 along the x axis, so pulse and output frequency never reduce the
    /// module's current.
    /// </summary>
    private static CurveDataDb<CurvePoint2DDb> Flat() => new() { CurvePoints = [new(0, 1), new(10000, 1)] };
}
