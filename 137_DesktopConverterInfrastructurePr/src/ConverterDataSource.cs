/*
 * Builds the formatted texts, tables, product image and datasheet link that describe an axis's
 * converter in printouts. The constructor resolves the converter and drive type from the axis.
 * Depending on whether the drive type is single-axis, it fetches either frequency-converter or
 * motor-module details once, and later calls read those cached results together with the inputs
 * bundle. Most values come from ConverterData first and MotorModuleData second. FormatHelper turns
 * numbers into unit strings and text IDs into translated text. Several methods dereference the
 * axis and its drive type, so they expect the instance to have been built with a non-null axis.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Converter.Infrastructure.Globalization;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
// using Shared.Converter.DomainModel.ConverterApplicationService; -- no part declares this namespace and nothing here uses it
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
// using Shared.Converter.Infrastructure.Adapter.Interfaces.SinamicsG120C; -- no part declares this namespace and nothing here uses it
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;
using Cyravex.Plugin;


namespace Desktop.Converter.Infrastructure.PrintingNewGen;

public class ConverterDataSource : BaseDataSource, IConverterDataSource
{
    /// <summary>
    /// Null when no axis was given or the axis returns no converter; order-number lookups then fall
    /// back to the axis-level combi motor-module order number.
    /// </summary>
    private readonly IReadOnlyConverter? _converter;
    protected IReadOnlyAxis? Axis { get; }
    private readonly ConverterDataInputs _converterDataInputs;
    private readonly IConverterDataSourceHelper _dataSourceHelper;
    private readonly IDcLinkDataSource? _dcLinkDataSource;
    private readonly IDownloadableDatasheet _downloadableDatasheet;
    /// <summary>
    /// Set only for single-axis drive types; stays null for other drive types and when the axis is
    /// null.
    /// </summary>
    private readonly GetFreqConvDetailsResult? _freqConvDetails;
    /// <summary>
    /// Set only for drive types that are not single-axis; it is the counterpart of
    /// _freqConvDetails.
    /// </summary>
    private readonly GetMotorModuleDetailsResult? _momoDetails;
    /// <summary>
    /// Null when the instance is constructed without an axis.
    /// </summary>
    private readonly AxisDriveType? _axisDriveType;


    /// <summary>
    /// Maps each motor-module load type to the text ID that is translated for the power-unit
    /// summary. A LoadType with no entry here makes the indexer throw KeyNotFoundException.
    /// </summary>
    private readonly Dictionary<LoadType, string> motorModuleLoadTypeMap = new()
    {
        { LoadType.Normal, "ID_LoadType_Normal" },
        { LoadType.C_Type, "ID_LoadType_C" },
        { LoadType.D_Type, "ID_LoadType_D" },
    };

    public ConverterDataSource(IReadOnlyAxis? axis, ConverterDataInputs converterDataInputs, IConverterDataSourceHelper dataSourceHelper,
        IDcLinkDataSource? dcLinkDataSource, IFormatHelper formatHelper, ISizerStatusCalculationService statusCalculationService,
        ICpuPulseFrequencyLimitForConverter cpuPulseFrequencyLimitForConverter, IDownloadableDatasheet downloadalbleDatasheet, ISizerLogging sizerLogging) : base(formatHelper, statusCalculationService,sizerLogging)
    {
        Axis = axis;
        _converter = axis?.GetConverter();
        _converterDataInputs = converterDataInputs;
        _dataSourceHelper = dataSourceHelper;
        _dcLinkDataSource = dcLinkDataSource;
        _downloadableDatasheet = downloadalbleDatasheet;

        // Without an axis, no details are fetched and the drive type stays null, so methods that
        // read _axisDriveType or Axis with the null-forgiving operator cannot be used.
        if (axis is not null)
        {
            _axisDriveType = axis.GetPortfolioSettings().GetAxisDriveType();

            if (_axisDriveType.Value.IsSingleAxis())
            {
                _freqConvDetails = dataSourceHelper.GetFreqConvDetails(axis, _converter, converterDataInputs);
            }
            else
            {
                _momoDetails = dataSourceHelper.GetMoMoDetails(axis, converterDataInputs, cpuPulseFrequencyLimitForConverter);
            }
        }
    }

    /// <summary>
    /// Picks the image source by drive type: the frequency-converter product for single-axis
    /// drives, the motor-module product otherwise. Requires a non-null axis.
    /// </summary>
    private byte[] GetProductImage()
    {
        if (_axisDriveType!.Value.IsSingleAxis())
        {
            return _dataSourceHelper.GetProductImageForFreqConv(Axis!.GetProduct(ProductType.FrequencyConverter));
        }

        return _dataSourceHelper.GetProductImageForMotorModule(Axis!.GetProduct(ProductType.MotorModule));
    }

    public ConverterOverviewData? GetConverterOverviewDetails()
    {
        // The order number comes from the converter's primary order number and falls back to the
        // axis's combi motor-module order number. If it is still empty after hyphens are added, no
        // overview is built and null is returned.
        var orderNumber = _converter?.GetOrderNumbersForConfiguration()?.PrimaryOrderNumber ?? Axis.GetCombiMotorModuleOrderNumber();
        orderNumber = ArticleWithQuantity.AddHyphens(orderNumber);
        if (string.IsNullOrEmpty(orderNumber))
        {
            return null;
        }
        var baseTypeName = _converter?.GetSelectedBaseTypeProductFamily() ?? string.Empty;

        // Ratings prefer ConverterData and fall back to MotorModuleData. When both are missing,
        // the header still renders, passing null values to FormatValueUnit with a default of 3
        // significant digits.
        var converterCurrent = _converterDataInputs.ConverterData?.GetRatedCurrentOfSelectedConverter()
                               ?? _converterDataInputs.MotorModuleData?.GetRatedCurrentOfSelectedConverter();

        var converterRatedPower = _converterDataInputs.ConverterData?.GetRatedPowerOfSelectedConverter()
                                  ?? _converterDataInputs.MotorModuleData?.GetRatedPowerOfSelectedConverter();

        // Without a dimensioning calculator, all three currents are null and the rows below are
        // formatted from nulls.
        var (cont, max, rated) = _converterDataInputs.ConverterDimensioningCalculator?.GetCurrents(System.Threading.CancellationToken.None)
                                 ?? (null, null, null);


        // The header reads as the translated power-unit label, then the order number, base type
        // family, rated current and rated power, in the form "label: order, family, current /
        // power".
        var converterPowerUnit = $"{FormatHelper.GetTranslatedText("ID_PrintingNewGen_Overview_PowerUnit")}: {orderNumber}, {baseTypeName}, " +
                                 $"{FormatHelper.FormatValueUnit(converterCurrent?.Value, converterCurrent?.SigDigits ?? 3, UnitGroupId.Current, UnitId.Amp)} / " +
                                 $"{FormatHelper.FormatValueUnit(converterRatedPower?.Value, converterRatedPower?.SigDigits ?? 3, UnitGroupId.ActivePower, UnitId.kW)}";

        var converterOverviewData = new ConverterOverviewData
        {
            HeaderText = converterPowerUnit,
            TableData = new PrintableTableGeneric<ConverterOverviewDataRow, UtilizationTableHeader>
            {
                Rows = new List<ConverterOverviewDataRow>(),
                Headers = new UtilizationTableHeader
                {
                    Required = FormatHelper.GetTranslatedText("ID_Printing_Header_Required"),
                    Available = FormatHelper.GetTranslatedText("ID_Printing_Header_Available"),
                    Utilization = FormatHelper.GetTranslatedText("ID_Utilization")
                }
            },
            ProductImage = GetProductImage(),
            DatasheetLink = GetDatasheetLink()
        };

        // Voltages follow the same ConverterData-then-MotorModuleData fallback. When neither
        // yields a value, both voltage arguments passed to GetConverterApplicationRequirements
        // stay null.
        var allCalculatedVoltages = _converterDataInputs.ConverterData?.GetAllCalculatedVoltages()
                                    ?? _converterDataInputs.MotorModuleData?.GetAllCalculatedVoltages();

        CalculatedVoltages? calculatedVoltages = null;
        List<CalculatedVoltages>? converterVoltagesForSelectedMotors = null;

        if (allCalculatedVoltages.HasValue)
        {
            (calculatedVoltages, converterVoltagesForSelectedMotors) = allCalculatedVoltages.Value;
        }
        var applicationRequirements = _converterDataInputs.MotorDataForConverterDimensioning?.GetConverterApplicationRequirements(calculatedVoltages, converterVoltagesForSelectedMotors);


        // This row compares the required continuous current with the available maximum. For
        // example, cont 8 A and max 10 A give 8 / 10 * 100 = 80 %. If either is null, the lifted
        // arithmetic yields null.
        converterOverviewData.TableData.Rows.Add(
            new ConverterOverviewDataRow(
                FormatHelper.GetTranslatedText("ID_ContinuousCurrent"),
                FormatHelper.FormatValueUnit(cont, 3, UnitGroupId.Current, UnitId.Amp),
                FormatHelper.FormatValueUnit(max, 3, UnitGroupId.Current, UnitId.Amp),
                FormatHelper.FormatValueUnit(cont / max * 100, 3, UnitGroupId.Unbound, UnitId.Percentage)));

        // Peak utilization divides the application's required maximum current by the rated
        // current; for example, 15 A against 10 A rated gives 150 %. A missing requirement or
        // rating leaves it null.
        var maxCurrentPercent = applicationRequirements?.MaxCurrent / rated * 100;
        converterOverviewData.TableData.Rows.Add(
            new ConverterOverviewDataRow(
                FormatHelper.GetTranslatedText("ID_PeakCurrent"),
                FormatHelper.FormatValueUnit(applicationRequirements?.MaxCurrent, 3, UnitGroupId.Current, UnitId.Amp),
                FormatHelper.FormatValueUnit(rated, 3, UnitGroupId.Current, UnitId.Amp),
                FormatHelper.FormatValueUnit(maxCurrentPercent, 3, UnitGroupId.Unbound, UnitId.Percentage)));

        // Frequency-converter details, which exist only for single-axis drives, decide first.
        // Otherwise the DC-link source is asked, and false is used when neither supplies a value.
        var customBrakingResistorSelected = _freqConvDetails?.CustomBrakingResistorSelected ?? _dcLinkDataSource?.HasCustomBrakingResistor() ?? false;
        var catalogBrakingResistorSelected = _freqConvDetails?.HasBrakingResistorCatalogData ?? _dcLinkDataSource?.HasBrakingResistor() ?? false;

        // A custom resistor takes precedence over a catalog one. Exactly one braking-resistor row
        // is always added, showing custom, yes or no in the available column.
        if (customBrakingResistorSelected)
        {
            converterOverviewData.TableData.Rows.Add(new ConverterOverviewDataRow(
                FormatHelper.GetTranslatedText("ID_BrakingResistor"), string.Empty, FormatHelper.GetTranslatedText("ID_BrakingResistor_Custom"), string.Empty));
        }
        else if (catalogBrakingResistorSelected)
        {
            converterOverviewData.TableData.Rows.Add(new ConverterOverviewDataRow(FormatHelper.GetTranslatedText("ID_BrakingResistor"), string.Empty, FormatHelper.GetTranslatedText("ID_yes"), string.Empty));
        }
        else
        {
            converterOverviewData.TableData.Rows.Add(new ConverterOverviewDataRow(FormatHelper.GetTranslatedText("ID_BrakingResistor"), string.Empty, FormatHelper.GetTranslatedText("ID_no"), string.Empty));
        }

        return converterOverviewData;
    }

    /// <summary>
    /// Only ConverterData is consulted here, with no motor-module fallback. Returns an empty string
    /// when that input is absent or has no rated current.
    /// </summary>
    public string GetConverterRatedCurrentForCommonOverview()
    {
        var converterRatedCurrent = _converterDataInputs.ConverterData?.GetRatedCurrentOfSelectedConverter();
        return converterRatedCurrent.HasValue
            ? FormatHelper.FormatValueUnit(converterRatedCurrent.Value.Value, converterRatedCurrent.Value.SigDigits,
                UnitGroupId.Current, UnitId.Amp)
            : string.Empty;
    }

    public string GetPowerUnitForCommonOverview()
    {
        var result = string.Empty;
        // Single-axis drives have no power-unit summary and get an empty string. Requires a
        // non-null axis.
        if (_axisDriveType!.Value.IsSingleAxis())
        {
            return result;
        }

        // When a combi slot type exists, its translated text is prefixed to the result, followed
        // by a comma and a space.
        var combiSlotType = Axis!.GetCombiSlotType();
        var combiSlotText = combiSlotType is not null
            ? FormatHelper.GetTranslatedText(combiSlotType.Value.GetTextId()) + ", "
            : string.Empty;
        var momo = Axis.GetMotorModule();

        var momoData = _converterDataInputs.MotorModuleData;
        if ( momoData is null) return result;
        // The order number prefers the selected motor module's base type, then falls back to the
        // combi order number and finally to an empty string.
        var orderNumber = momo?.GetSelectedBaseTypeOrderNumber() ?? Axis.GetCombiMotorModuleOrderNumber() ?? string.Empty;
        var cuGeneration = Axis.GetCuGeneration();
        // The lookup is keyed by order number and control-unit generation. A miss yields an empty
        // string rather than a partial text.
        if (!_converterDataInputs.MotorModuleData!.TryGetProductData(orderNumber, cuGeneration, out var potentialResult)) 
            return string.Empty;
        // The result takes the form "slot, series, series description, load type", with the load
        // type translated through motorModuleLoadTypeMap.
        result =
            $"{combiSlotText}{potentialResult!.GeneralData.Series}, {potentialResult.GeneralData.SeriesDescription}, {FormatHelper.GetTranslatedText(motorModuleLoadTypeMap[potentialResult.GeneralData.LoadType])}";

        return result;
    }

    public string GetConverterTextForCommonOverview()
    {
        // Drive-system axes describe the inverter from the motor's drive-system order number; all
        // other axes use the selected converter's family and rated power.
        if (Axis!.IsAxis4DriveSystem())
        {
            return CreateDriveSystemConverterArticleData();
        }

        return GetConverterText();
    }

    private string GetConverterText()
    {
        // Empty when ConverterData is missing or has no rated power. The family part may be blank
        // when the axis has no converter.
        var result = string.Empty;
        var converterRatedPower = _converterDataInputs.ConverterData?.GetRatedPowerOfSelectedConverter();
        if (converterRatedPower.HasValue)
        {
            result =
                $"{Axis!.GetConverter()?.GetSelectedBaseTypeProductFamily()}, {FormatHelper.GetTranslatedText("ID_RatedPower")} {FormatHelper.FormatValueUnit(converterRatedPower.Value.Value, converterRatedPower.Value.SigDigits, UnitGroupId.ActivePower, UnitId.kW)}";
        }

        return result;
    }

    private string CreateDriveSystemConverterArticleData()
    {
        // The order number may be null when the axis has no motor. FreqConvDbAdapter is
        // dereferenced without a check, so it must be set for drive-system axes.
        var orderNumber = Axis!.GetMotor()?.GetDriveSystemInverterOrderNumbers(string.Empty)?.PrimaryOrderNumber;

        var freqConvProductData = _converterDataInputs.FreqConvDbAdapter!.GetConverter(orderNumber);
        if (freqConvProductData is not null)
        {
            var converterSeriesName = FormatHelper.GetTranslatedText(freqConvProductData.GeneralData.Series);
            var converterRatedPowerText = FormatHelper.GetTranslatedText("ID_RatedPower");
            var ratedPower = FormatHelper.FormatValueUnit(freqConvProductData.ElectricalData.RatedPower.Value,
                freqConvProductData.ElectricalData.RatedPower.SigDigits,
                UnitGroupId.Power, UnitId.kW);

            // Produces "series, rated-power label - power". An empty string is returned when the
            // database has no matching converter.
            return $"{converterSeriesName}, {converterRatedPowerText} - {ratedPower}";
        }

        return string.Empty;
    }

    public int? GetConverterSeriesId()
    {
        // Null when no converter was resolved from the axis.
        return _converter?.GetSelectedBaseTypeSeriesId();
    }

    public double? GetTerminalVoltage()
    {
        // Both voltage getters read only ConverterData's calculated voltages and return null when
        // that input or its result is missing.
        return _converterDataInputs.ConverterData?.GetCalculatedVoltages()?.TerminalVoltage;
    }

    public double? GetDcLinkVoltage()
    {
        return _converterDataInputs.ConverterData?.GetCalculatedVoltages()?.DcLinkVoltage;
    }

    public DatasheetObject GetDatasheetLink()
    {
        // Uses the same order-number fallback and hyphenation as the overview header, so the link
        // matches the article shown there. The number is passed as a one-element collection.
        var orderNumber = _converter?.GetOrderNumbersForConfiguration()?.PrimaryOrderNumber ?? Axis!.GetCombiMotorModuleOrderNumber();
        orderNumber = ArticleWithQuantity.AddHyphens(orderNumber);

        var datasheetObject = new DatasheetObject
        {
            Text = FormatHelper.GetTranslatedText("Sizer_ID_DatasheetLink_Tooltip"),
            Url = _downloadableDatasheet.GenerateLink([orderNumber]),
            Image = FormatHelper.GetImageToBytes("ID_icon_download")
        };

        return datasheetObject;
    }

   

    /// <summary>
    /// These explicit interface members route IBaseDataSource calls for properties and overall
    /// state to the BaseDataSource implementations.
    /// </summary>
    TableData? IBaseDataSource.GetPropertiesData(IReadOnlyAccessor accessor) => base.GetPropertiesData(accessor);
    OverallState IBaseDataSource.GetOverallState(IReadOnlyAccessor accessor) => base.GetOverallState(accessor);
}
