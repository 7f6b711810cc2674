/*
 * Drives the axis supply controller and the motor-converter combination check against one fake
 * portfolio database. In the supply part, the axis's portfolio settings and converter id come from
 * local variables, so changing them between calls changes what the controller reads. A fake change
 * observer records every Register and UnRegister call. After Initialize and one
 * RegulatedPowerSupplyChanged notification, the test expects new voltages, a registration moved to
 * the new converter and two DataChanged events. The combination part runs the real service job
 * over a products provider on the same database and expects only the motor series whose converter
 * series the database lists.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.UI.Backend.PortfolioControllers;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.ApplicationServices.SS_GetCountrySelection;
using Shared.Axis.ApplicationServices.SS_GetPossibleProductSeriesAndCombinations;
using Shared.Axis.DomainModel.PortfolioSelection;
using Shared.Axis.DomainServices.IAxisDomainServicesImplementation;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Services.Tests;
using Siemens.Sizer.Significance;
using Xunit;

namespace Desktop.UI.Backend.Tests;

public class AxisSupplyControllerTests
{
    [Fact]
    public void Supply_voltage_follows_the_axis_and_only_offered_motor_converter_series_combine()
    {
        // The portfolio database: motor series 1 and 2, converter series 10; series 2 pairs only with the unknown converter 11.
        IDBAdapterForPortfolioSelection db = Fake<IDBAdapterForPortfolioSelection>.Of((m, _) => m switch
        {
            "GetCountrySelections" => new List<IPortSelCountryPreselections>(),
            "GetMotorSeriesForPortfolioSelection" => new List<IPortSelMotorSeries> { MotorSeries(1, "1FK7"), MotorSeries(2, "1FT7") },
            "GetFreqConvSeriesByCUPMCombination" => new List<IPortSelFreqConvSeries>
            {
                Fake<IPortSelFreqConvSeries>.Of((p, _) => p switch { "get_SeriesID" => 10, "get_SeriesDescription" => "G120", _ => null })
            },
            "GetMotorSeriesAndFreqConvSeriesCombination" => new List<MotorFreqConvSeriesIdCombination> { new(1, 10), new(2, 11) },
            "GetFreqConvSeriesInformations" => new List<FrequencyConverterProperties> { new() { SeriesId = 10, SeriesName = "G120", RatedPowerMin = 0.5, RatedPowerMax = 30 } },
            _ => null
        });
        // One service infrastructure serves the country service here and the combinations service
        // further down.
        var infrastructure = new ServiceInfrastructure(null, LoadControllerTests.Logging);

        // The axis: 400 V 3 AC 50 Hz, permanently 380 V, with frequency converter fc-1.
        double divergentVoltage = 380;
        // Both divergentVoltage and converterId are captured by the fake lambdas, so reassigning
        // them later changes what the settings and the axis return on the next call.
        string converterId = "fc-1";
        // The calculated minimum undervoltage is ninety percent of the divergent voltage: 380 ×
        // 0.9 = 342 at first, and 360 × 0.9 = 324 after the change.
        IPortfolioSettings settings = Fake<IPortfolioSettings>.Of((m, _) => m switch
        {
            "GetStandardVoltageOfSupplySystem" => new SZDouble(400),
            "GetPermanentlyDivergentSupplyVoltage" => new SZDouble(divergentVoltage),
            "GetMainsPhases" => 3,
            "GetFrequency" => 50,
            "GetCalculatedMinTempUndervoltage" => divergentVoltage * 0.9,
            _ => null
        });
        // The converter fake is created anew on every GetFrequencyConverter call, so its Id always
        // reflects the current converterId.
        IAxis axis = Fake<IAxis>.Of((m, _) => m switch
        {
            "get_Id" => "axis-1",
            "GetPortfolioSettings" => settings,
            "GetFrequencyConverter" => Fake<IFrequencyConverter>.Of((p, _) => p == "get_Id" ? converterId : null),
            _ => null
        });
        var registrations = new List<(string Id, HashSet<int> Codes)>();
        var unregistered = new List<string>();
        // Register's second argument is the observed id and its third the notification codes,
        // which are copied into a set per call. UnRegister's second argument is the id.
        IChangeObserver observer = Fake<IChangeObserver>.Of((m, args) =>
        {
            if (m == "Register") registrations.Add(((string)args[1], new HashSet<int>((IEnumerable<int>)args[2])));
            if (m == "UnRegister") unregistered.Add((string)args[1]);
            return null;
        });

        // As 190 hands them to the portfolio page: the country service over its job and the database adapter.
        var countries = new SS_GetCountrySelection(new GetCountrySelectioServiceJob(infrastructure, db), infrastructure);
        var supply = new SupplyController(axis, countries, Fake<IAxisTransformController>.Of(), observer);
        // Counts DataChanged over the whole supply part, Initialize included.
        int dataChanged = 0;
        supply.DataChanged += (_, _) => dataChanged++;

        supply.Initialize();

        // After Initialize, the standard voltage comes straight from the settings.
        Assert.Equal(400, supply.VoltageInformation.NumericInputStandardVoltageOfSupplySystem.DomainValue!.Value.Value);
        // 342 = 380 × 0.9, compared to six decimal places.
        Assert.Equal(342, supply.CalculatedMinUndervoltage, 6);
        // The flattened (id, code) pairs must include the axis with SupplySystemChanged and, on
        // the next line, the converter fc-1 with SupplyVoltageChanged.
        Assert.Contains(("axis-1", (int)AxisNotifications.SupplySystemChanged), registrations.SelectMany(r => r.Codes.Select(c => (r.Id, c))));
        Assert.Contains(("fc-1", (int)ConverterNotifications.SupplyVoltageChanged), registrations.SelectMany(r => r.Codes.Select(c => (r.Id, c))));

        // A new regulated power supply with another converter: the registration moves and the voltages are read again.
        divergentVoltage = 360;
        converterId = "fc-2";
        // The notification names axis-1 with RegulatedPowerSupplyChanged. At this point the axis
        // reports fc-2 and the settings report 360 V.
        supply.Notify(new HashSet<OccurredNotifications> { new("axis-1", new HashSet<int> { (int)AxisNotifications.RegulatedPowerSupplyChanged }) });

        // Only fc-1 is unregistered, and fc-2 is the last id registered, so the registration moved
        // to the new converter.
        Assert.Equal(["fc-1"], unregistered);
        Assert.Equal("fc-2", registrations.Last().Id);
        // 324 = 360 × 0.9.
        Assert.Equal(324, supply.CalculatedMinUndervoltage, 6);
        // Two DataChanged events in total, across Initialize and the notification.
        Assert.Equal(2, dataChanged);
        supply.Deinitialize();

        // The motor-converter combination check for the same supply, through 195's service and 197's provider.
        var combinationsService = new SS_GetPossibleProductSeriesCombinations(
            new GetPossibleProductSeriesCombinationsServiceJob(infrastructure, new PortfolioProductsProvider(db)), infrastructure);
        ICombinationsServiceCaller caller = new CombinationsServiceCaller(combinationsService);
        // The selection uses the divergent 360 V, three phases and 50 Hz for a single axis with no
        // relevant line module.
        var data = new PortfolioSelectionData
        {
            StandardVoltageOfSupplySystem = new SZDouble(400),
            PermanentlyDivergentSupplyVoltage = new SZDouble(360),
            Phases = 3,
            Frequency = 50,
            Gearbox = new GearboxPortfolio(),
            LineModule = LineModule.Irrelevant,
            AxisDriveType = AxisDriveType.SingleAxis,
        };

        GetPossibleProductSeriesAndCombinationsResult result = caller.CallCombinationsService(data);

        // Of the pairs (1, 10) and (2, 11), only the first has a converter series the database
        // lists. So 1FK7 with G120 is the single combination, and 1FT7 is missing from the motor
        // options as well.
        var combination = Assert.Single(result.MotorFreqConvCombinations);
        Assert.Equal(("1FK7", "G120"), (combination.MotorSeriesName, combination.FreqConvSeriesName));
        Assert.Equal(["1FK7"], result.MotorOptions.Select(o => o.Name));
        Assert.Equal(["G120"], result.FreqConvOptions.Select(o => o.Name));
    }

    /// <summary>
    /// Motor series fake reporting the given id and description; other members return null.
    /// </summary>
    private static IPortSelMotorSeries MotorSeries(int id, string description) =>
        Fake<IPortSelMotorSeries>.Of((m, _) => m switch { "get_SeriesID" => id, "get_SeriesDescription" => description, _ => null });
}
