/*
 * Writes two smart line module rows into a temporary SQLite file and reads them back through the
 * real database adapters. It then runs the search, the suitability filter, validation, the details
 * service and the filter controller's power filter against a DC link that draws 8 kW. The
 * constructor seeds the database before any adapter is built, so every read sees both rows.
 * Dispose releases the connection pools before deleting the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dalrilin.CPD.Designer.Tests;
using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.ApplicationServices.LineModule.CommonCalculations;
using Shared.Converter.ApplicationServices.LineModule.SS_FindSuitableLineModules;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.ApplicationServices.LineModule.VS_ValidateLineModule;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.DomainServices.LineModule;
using Shared.Converter.DomainServices.MotorModule;
using Shared.Database.Infrastructure.Adapters.DcLink;
using Shared.Database.Infrastructure.Adapters.Help;
using Shared.Database.Infrastructure.Adapters.LineModule;
using Shared.Database.Infrastructure.Adapters.MotorModule;
using Shared.Database.Infrastructure.Adapters.System;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;
using Shared.Database.Infrastructure.Enums;
using Siemens.Sizer.Significance;
using Xunit;
using LineModuleType = Shared.Common.DomainModel.Commons.Enums.LineModule;

namespace Desktop.Plugin.Tests;

/// <summary>
/// The line-module search, validation and details of a DC link (the services 190 registers) over air-cooled smart line
/// module rows written for the run and read through 238's adapters: a 16 kW module carrying 8 kW is Ok and suitable, a 5 kW one Error.
/// </summary>
public sealed class LineModuleSelectionTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, and the GUID gives each instance its own
    /// database file.
    /// </summary>
    private readonly string _path = Path.Combine(Path.GetTempPath(), $"line-modules-{Guid.NewGuid():N}.db");
    /// <summary>
    /// The seeding context and the provider share this pool. Dispose closes it.
    /// </summary>
    private readonly SqliteConnectionPool _pool = new();
    private readonly LineModuleData _lineModules;
    private readonly LineModuleCalculationHelper _helper;
    private readonly DcLinkDbAdapter _dcLinkDb;
    private readonly SystemDbAdapter _systemDb;

    public LineModuleSelectionTests()
    {
        // The using block disposes the seeding context after SaveChanges, before the provider
        // opens the same file.
        using (var context = new SizerContext(_path, false, null, null, _pool))
        {
            context.Database.EnsureCreated();
            // Each row uses its id as both Id and ProductId.
            context.LineModuleProducts.AddRange(Row(1, "LM-LARGE", 16, 35), Row(2, "LM-SMALL", 5, 10));
            context.SaveChanges();
        }

        // Reads the same file through the same pool the seeding used.
        var provider = new SizerContextProvider(_path, _pool);
        var seriesFilter = new ProductSeriesFeatureFilter(null);
        _lineModules = new LineModuleData(new LineModuleDbAdapter(provider, seriesFilter), new ConfigurableLinkDbAdapter(provider));
        _systemDb = new SystemDbAdapter(provider);
        // The helper gets real motor-module and system adapters and null for the other two
        // dependencies.
        _helper = new LineModuleCalculationHelper(new MotorModuleDbAdapter(provider, null, seriesFilter), _systemDb, null, null);
        _dcLinkDb = new DcLinkDbAdapter(provider);
    }

    /// <summary>A smart line module row as the catalogue holds it (powers in kW, air cooled, 380-480 V).</summary>
    private static LineModuleDb Row(int id, string orderNumber, double ratedPower, double maxPower) => new()
    {
        Id = id, OrderNumber = orderNumber, ShortOptions = "", SeriesId = 3, SeriesName = "SLM", SeriesNameShort = "SLM", ProductId = id,
        ProductDescription = LineModuleTypeDb.Smart, TypeOfConstruction = TypeOfConstructionDb.Booksize, FrameSize = "FS1",
        CoolingMethod = FreqConvCoolingMethodDb.AirCooled, MinSupplyVoltage = 380, MaxSupplyVoltage = 480, RatedPower = ratedPower, MaxPower = maxPower,
        DcLinkCapacity = 705, DcLinkCapacity400V50Hz = 20000, MaxCableLengthShielded = 350, MaxAltitude = 4000, MaxAmbientTemperature = 55, MaxParallel = 1, TransformerWindings = "1",
        RatedPowerFactorVoltage = Flat(), MaxPowerFactorVoltage = Flat(), PowerFactorPallelLineModule = Flat(),
        AmbientConditionFactorCurrent = new CurveDataDb<CurvePoint3DDb>
        {
            CurvePoints = ConverterSelectionStatusTests.AmbientCurve.CurvePoints.Select(p => new CurvePoint3DDb(p.X, p.Y, p.Z)).ToList()
        }
    };

    /// <summary>
    /// The factor is 1 at both 380 and 480 V, so the power-factor curves leave the ratings
    /// unchanged at the 400 V used here.
    /// </summary>
    private static CurveDataDb<CurvePoint2DDb> Flat() => new() { CurvePoints = [new(380, 1), new(480, 1)] };

    /// <summary>A DC link on 400 V with one booksize axis that takes 8 kW continuous and 12 kW at most.</summary>
    private static DcLinkDataInput DcLink()
    {
        // Both voltage getters return 400 typed as double?, because the fake returns object.
        var dimSpec = Fake<IDcLinkDimSpecProviderForLineModule>.Of((name, _) => name switch
        {
            "get_SupplySystemVoltage" or "get_LineVoltage" => (double?)400,
            "get_AmbientConditions" => ConverterSelectionStatusTests.Ambient(),
            "get_LineModuleType" => LineModuleType.Smart,
            "GetCoolingMethod" => CoolingMethod.AirCooled,
            _ => null
        });
        // Demands are in W while the rows hold kW. 8000 W against 16 kW gives the asserted 50
        // percent. The 5 kW row cannot carry 8000 W.
        return new DcLinkDataInput(["axis"], new PowerRequirementsOnDcLink(8000, 12000, 0, 0), dimSpec, 0, 1000,
            new Dictionary<string, double> { ["axis"] = 1000 }, [TypeOfConstruction.Booksize], []);
    }

    /// <summary>
    /// The combi expansion data is empty, so no motor module joins the line module.
    /// </summary>
    private static MotorModuleDataForLineModuleCombi NoCombi() => new(ExpansionMotorModuleDataInput.Empty, [], null);

    /// <summary>
    /// Builds a fresh service for each call. Only the filter settings change between calls; the
    /// rows and the DC link stay the same.
    /// </summary>
    private FindSuitableLineModulesResult Search(ProductFilterSettings settings) =>
        new SS_FindSuitableLineModules(_dcLinkDb, ConverterSelectionStatusTests.Infrastructure(), _helper, new AxisValidator(null, _helper, null))
            .RequestSync(new FindSuitableLineModulesInput(_lineModules, DcLink(), settings, false, [], NoCombi(), null, 1, null));

    [Fact]
    public void Line_module_search_and_validation_rate_a_fitting_air_cooled_module_Ok_and_suitable_and_a_too_small_one_Error()
    {
        // With no criteria, both rows come back, so each can be rated.
        var found = Search(new ProductFilterSettings([], [], [])).BaseTypeSolutions.ToDictionary(b => b.OrderNumber);
        Assert.Equal(ValidationResult.Ok, found["LM-LARGE"].DimensioningStatus.Ok_Applicability);
        // 8 kW of 16 kW rated.
        Assert.Equal(50, found["LM-LARGE"].DimensioningResults.ThermalUtilization!.Value, 1);
        Assert.Equal(ValidationResult.Error, found["LM-SMALL"].DimensioningStatus.Ok_Applicability);

        // The suitables-only entry drops every row not rated Ok, which leaves only LM-LARGE.
        var suitable = Search(new ProductFilterSettings([new SelectionFilterCriteria(FilterCriteria.FilterID_Suitability, [FilterCriteria.FilterEntry_SuitablesOnly])], [], []));
        Assert.Equal(["LM-LARGE"], suitable.BaseTypeSolutions.Select(b => b.OrderNumber));

        var validation = new VS_ValidateLineModule(ConverterSelectionStatusTests.Infrastructure(), null, _helper, _dcLinkDb);
        // Validation must agree with the search: Ok for the large row and Error for the small one.
        Assert.Equal(ValidationResult.Ok, validation.RequestSync(new ValidateLineModuleInput("LM-LARGE", _lineModules, null, DcLink(), null, null, NoCombi(), 1)).OverallValidationResult);
        Assert.Equal(ValidationResult.Error, validation.RequestSync(new ValidateLineModuleInput("LM-SMALL", _lineModules, null, DcLink(), null, null, NoCombi(), 1)).OverallValidationResult);

        // The details page shows the DC link's demand in kW beside the module's ratings.
        var details = new SS_GetLineModuleDetails(ConverterSelectionStatusTests.Infrastructure(), null, _helper, null, _systemDb, _dcLinkDb, null)
            .RequestSync(new GetLineModuleDetailsInput("LM-LARGE", _lineModules, "SLM", null, DcLink(), null, false, [], false, false, NoCombi(), null, false, null, 1));
        // The 8000 W demand appears as 8 kW, compared to three places.
        Assert.Equal(8, details.DimensioningData!.LineModulePowerData.ContinuousPower, 3);
    }

    [Fact]
    public void Line_module_power_filter_set_on_the_filter_controller_keeps_only_the_modules_in_its_range()
    {
        // Every dependency is null. Only the power filter and the settings it yields are used.
        var filters = new ProductFilterController(null, null, null, null, null);
        filters.PowerFilter.MinValue = new SZDouble(10);

        // With the minimum at 10, only the 16 kW row remains. The 5 kW row falls below it.
        Assert.Equal(["LM-LARGE"], Search(filters.GetActualProductFilterSettings()).BaseTypeSolutions.Select(b => b.OrderNumber));
    }

    public void Dispose()
    {
        // The pools are released and SQLite's own pools cleared first, because an open connection
        // can keep the file locked and make the delete fail.
        _pool.Dispose();
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        File.Delete(_path);
    }
}
