/*
 * Runs the frequency-converter and motor-module search jobs on an axis with no motor against two
 * catalogue rows, one large and one small, built in code. Both jobs get the same 8 A rms / 10 A
 * peak load and must rate the large unit Ok with its thermal utilization and the small one Error.
 * Helpers build the infrastructure, ambient conditions, derating curve and product rows.
 * Infrastructure, Ambient and AmbientCurve are internal so the other test classes reuse them.
 * Every database is a fake keyed by member name that returns null for calls the test does not
 * script.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dalrilin.CPD.Designer.Tests;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindSuitableFreqConvs;
using Shared.Converter.ApplicationServices.MotorModule.CommonCalculations;
using Shared.Converter.ApplicationServices.MotorModule.SS_FindSuitableMotorModules;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Common.ValidationChecks;
using Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation;
using Shared.Converter.DomainServices.FrequencyConverter.ValidationChecks;
using Shared.Converter.DomainServices.MotorModule.IConverterDomainServicesImplementation;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Xunit;

namespace Desktop.Plugin.Tests;

/// <summary>
/// The converter and motor-module searches on a load without a motor (the jobs 190 registers), with catalogue rows made for the run:
/// a check that is not done (cooling of an air-cooled unit, overload without a current course, speed without a
/// synchronous motor) must not outrank Ok.
/// </summary>
public class ConverterSelectionStatusTests
{
    /// <summary>
    /// Every row and every series filter in the settings use this id. If a row and the filter
    /// disagreed, that row would not be found.
    /// </summary>
    private const int Series = 7;

    /// <summary>
    /// The point at (40, 1000) has factor 1. The expected utilization of 66.7 is the unreduced
    /// ratio 8/12, which shows no derating reaches the ratings under these ambient values.
    /// </summary>
    internal static readonly CurveData3D AmbientCurve = new([new(40, 1000, 1), new(40, 2000, 0.9), new(50, 1000, 0.9), new(50, 2000, 0.8)]);

    /// <summary>
    /// Answers only the SizerLogging getter, and that logging fake answers only GetLogger, with a
    /// logger that does nothing.
    /// </summary>
    internal static IServiceInfrastructure Infrastructure()
    {
        var logging = Fake<ISizerLogging>.Of((name, _) => name == "GetLogger" ? Fake<ISizerLogger>.Of() : null);
        return Fake<IServiceInfrastructure>.Of((name, _) => name == "get_SizerLogging" ? logging : null);
    }

    /// <summary>An axis without a motor, as 176's motor data factory gives it for a load-only axis.</summary>
    private static MotorData NoMotor() => new(Fake<IDBAdapterForMotors>.Of(), Fake<IDBAdapterForMotorSeries>.Of(), null, null, null, null,
        new MotorPortfolioSelectionSettings(MotorSolution.MainsMotorAtConverter, default, default, new AmbientConditionsMotor(Ambient(), default), default, default,
            default, false, [], null, new SelectedSafetyPortfolioSettings(default, default, default)),
        StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz, Fake<ILoadDataProviderForRotaryMotors>.Of(), null, null, null, null, null, null, null);

    /// <summary>
    /// The same instance feeds the converter settings, the motor-module settings and the
    /// line-module tests' DC link, so every search sees one ambient.
    /// </summary>
    internal static AmbientConditions Ambient() => new(1000, 40, 25);

    /// <summary>
    /// Uses the same standard supply system as NoMotor, so the axis and the converter agree on the
    /// supply.
    /// </summary>
    private static ConverterVoltageData Voltage() => new(StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz, new SZDouble(400));

    /// <summary>
    /// Rated and max current come from the arguments. Base-load current is half the rated, so 12 A
    /// rated gives 6 A. Supply runs from 380 to 480 V. Every row shares the series and the derating
    /// curve, so the only difference between the rows is their currents.
    /// </summary>
    private static FreqConvProductData Converter(string orderNumber, double ratedCurrent, double maxCurrent) => new(
        new FreqConvProductDataId(orderNumber),
        new GeneralData(orderNumber, "", "G", Series, "Converter", TypeOfConstruction.Blocksize, "FSA", CoolingMethod.AirCooled, Configuration.CabinetUnit,
            false, new SZDouble(4000), null, 20, 0, new ProductDimensions(100, 200, 150)),
        new EnvironmentalConstraints(new SZDouble(2000), new SZDouble(50), null, null, new SZDouble(380), new SZDouble(480), 3, new SZDouble(300)),
        new ElectricalData(new SZDouble(ratedCurrent), null, new SZDouble(maxCurrent), null, null, null, new SZDouble(400), new SZDouble(400), null,
            new SZDouble(560), new SZDouble(720), null, new SZDouble(ratedCurrent * 0.5), null, 50, null, null, null),
        new DeratingCurveData(AmbientCurve, null, null, null, null, null, null, null),
        new ProductPortfolioData([], PortfolioInstallation.CentralCabinetMounted, [], null, [ControlMode.V_f, ControlMode.Vector], null, null, false));

    [Fact]
    public void Converter_search_on_a_load_rates_a_large_enough_converter_Ok_with_its_utilization_and_a_too_small_one_Error()
    {
        var large = Converter("FC-LARGE", 12, 20);
        var small = Converter("FC-SMALL", 4, 6);
        // GetConverter returns the large row for an int argument. For a string it looks up the
        // order number and returns null if none matches. The pulse-frequency answer echoes back
        // the control mode (fifth argument) and the pulse frequency (third) with a fixed 550
        // output limit.
        var converterDb = Fake<IDBAdapterForFreqConv>.Of((name, args) => name switch
        {
            "GetRelevantConverters" => new List<FreqConvProductData> { large, small },
            "GetConverter" => args[0] is int ? large : new[] { large, small }.FirstOrDefault(c => c.GeneralData.OrderNumber == (string)args[0]),
            "GetSupportedControlModes" => new List<ControlMode> { ControlMode.V_f, ControlMode.Vector },
            "GetPossiblePulseFrequenciesByControlMode" => new List<int> { 4000, 8000 },
            "GetPulseFrequencyDataWithMaximumPossibleOutputFrequency" => new PulseFrequencyCatalogData((ControlMode)args[4], (SZDouble)args[2], new SZDouble(550)),
            _ => null
        });
        // Mains motor at converter matches the solution in NoMotor, and the series filter holds
        // only Series.
        var settings = new FreqConvPortfolioSelectionSettingsBuilder().WithMotorSolution(MotorSolution.MainsMotorAtConverter)
            .WithFreqConvAmbientConditions(Ambient()).WithFreqConvVoltageData(Voltage()).WithFreqConvSeries([Series]).Build();
        var axisData = Fake<IAxisDataForFC>.Of((name, _) => name == "GetPortfolioSelectionSettings" ? settings : null);
        // The same settings instance as the axis fake, so the axis and the converter data cannot
        // disagree. Vector control is also what the job input requests.
        var converterData = new FCData(converterDb, Fake<IDBAdapterForPortfolioSelection>.Of(), Fake<IDBAdapterForDcLink>.Of(), Fake<IConfigurator>.Of(),
            null, null, null, settings, null, ControlMode.Vector);
        var sysConstr = Fake<IDBAdapterForSysConstr>.Of();
        // The job and its combination checks share one system-constraint fake.
        var job = new FindSuitableFreqConvsServiceJob(Infrastructure(), converterDb, sysConstr,
            new FreqConvValidationChecks(new MotorConverterCombinationChecks(sysConstr, null, null)));

        // The large row (12 A rated, 20 A max) covers both 8 A and 10 A. The small row (4 A, 6 A)
        // falls short on both.
        var load = new SimpleLoadCurrents { RequiredRmsCurrent = 8, RequiredMaxCurrent = 10 };
        var result = job.Execute(new FindSuitableFreqConvsInput(new ProductFilterSettings([], [], []), NoMotor(), axisData, converterData,
            new DimensioningSpecifications(false, false, false), ControlMode.Vector, load), null, CancellationToken.None);

        // ToDictionary throws on a duplicate key, so this line also requires each order number to
        // appear only once in the solutions.
        var found = result.BaseTypeSolutions.ToDictionary(b => b.OrderNumber);
        Assert.Equal(ValidationResult.Ok, found["FC-LARGE"].DimensioningStatus.Ok_Applicability);
        // 8 A of 12 A rated.
        Assert.Equal(66.7, found["FC-LARGE"].DimensioningResults.ThermalUtilization!.Value, 1);
        Assert.Equal(ValidationResult.Error, found["FC-SMALL"].DimensioningStatus.Ok_Applicability);
    }

    /// <summary>
    /// Builds a booksize module row whose base-load current is half the rated. It uses the same
    /// series, cooling and derating curve as the converter rows.
    /// </summary>
    private static MotorModuleProductData Module(string orderNumber, double ratedCurrent, double maxCurrent) => new(
        new MotorModuleGeneralData(orderNumber, "", "MM", Series, "Single Motor Module", TypeOfConstruction.Booksize, default, "FSA", CoolingMethod.AirCooled,
            new ProductDimensions(50, 400, 270), new SZDouble(8000), new SZDouble(8000), false, default, "MM", ControlUnitGeneration.None, 0),
        new MotorModuleElectricalData(new SZDouble(ratedCurrent), new SZDouble(maxCurrent), null, null, new SZDouble(ratedCurrent * 0.5), null, null, null, null,
            new SZDouble(720), null, new SZDouble(0.5), null),
        new DeratingCurveData(AmbientCurve, null, null, null, null, null, null, null), new SZDouble(300));

    [Fact]
    public void Motor_module_search_on_a_simple_load_rates_a_large_enough_module_Ok_with_its_utilization_and_a_too_small_one_Error()
    {
        var large = Module("MM-LARGE", 12, 20);
        var small = Module("MM-SMALL", 4, 6);
        // GetConverter looks up a string order number and returns null if none matches. Any other
        // argument yields the large row. The pulse data always reports Vector, matching the only
        // supported control mode.
        var moduleDb = Fake<IDBAdapterForMotorModules>.Of((name, args) => name switch
        {
            "GetRelevantConverters" => new List<MotorModuleProductData> { large, small },
            "GetRelevantConvertersSeriesInformation" => new List<ConverterSeriesInfo> { new(Series, "MM") },
            "GetConverter" => args[0] is string orderNumber ? new[] { large, small }.FirstOrDefault(m => m.GeneralData.OrderNumber == orderNumber) : large,
            "GetSupportedControlModes" => new List<ControlMode> { ControlMode.Vector },
            "GetPossiblePulseFrequenciesByControlMode" => new List<int> { 4000, 8000 },
            "GetPulseFrequencyDataWithMaximumPossibleOutputFrequency" => new PulseFrequencyCatalogData(ControlMode.Vector, (SZDouble)args[2], new SZDouble(550)),
            _ => null
        });
        // Adds a 400 V supply and a 560 V DC link to the settings the converter test used. The
        // same Series filter keeps both module rows in reach.
        var settings = new MotorModulePortfolioSelectionSettingsBuilder().WithMotorSolution(MotorSolution.MainsMotorAtConverter).WithSupplyVoltage(400)
            .WithMotorModuleAmbientConditions(Ambient()).WithMotorModuleVoltageData(Voltage()).WithMotorModuleSeries([Series]).WithDcLinkVoltage(560).Build();
        var moduleData = new MMData(Fake<IDBAdapterForDcLink>.Of(), moduleDb, Fake<IConfigurator>.Of(), null, null, ControlUnitGeneration.None,
            Fake<IDBAdapterForPortfolioSelection>.Of(), settings, null, ControlMode.Vector, null);
        // The calculation helper reads the same module fake as MMData, so the job and the helper
        // see identical rows.
        var job = new FindSuitableMotorModulesServiceJob(Infrastructure(),
            new MotorModuleCalculationHelper(moduleDb, Fake<IDBAdapterForSysConstr>.Of(), Fake<IConfigurator>.Of()));

        var load = new SimpleLoadCurrents { RequiredRmsCurrent = 8, RequiredMaxCurrent = 10 };
        // The list of motor modules is empty, so the search rates only catalogue rows against the
        // simple load.
        var result = job.Execute(new FindSuitableMotorModulesInput(moduleData, [], settings, NoMotor(), new ProductFilterSettings([], [], []),
            new DimensioningSpecifications(false, false, false), ControlMode.Vector, load), null, CancellationToken.None);

        var found = result.BaseTypeSolutions.ToDictionary(b => b.OrderNumber);
        Assert.Equal(ValidationResult.Ok, found["MM-LARGE"].DimensioningStatus.Ok_Applicability);
        // The same 8 A over 12 A rated as the converter case, about 66.7 percent.
        Assert.Equal(66.7, found["MM-LARGE"].DimensioningResults.ThermalUtilization!.Value, 1);
        Assert.Equal(ValidationResult.Error, found["MM-SMALL"].DimensioningStatus.Ok_Applicability);
    }
}
