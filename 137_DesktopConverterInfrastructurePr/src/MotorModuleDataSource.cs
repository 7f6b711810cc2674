/*
 * Builds the printable report sections for a motor module: general labels, type description,
 * article numbers, catalog ratings, a utilization table, configuration options and a product
 * image. The constructor calls the motor-module-details and configuration services once,
 * synchronously, and keeps their results in fields that every section method later reads, so
 * section calls need no further service round trips. Each section method except the general labels
 * first checks that the accessor is an IReadOnlyDevice, and the catalog, utilization, options and
 * image methods also need the motor module to be selected. Sections that cannot be built come back
 * as null, and the image comes back as an empty array. Several methods also turn a
 * NullReferenceException into a null section, so one missing part of the results drops only that
 * section.
 */
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Cyravex.Plugin;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ProductAdapter;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Converter.Infrastructure.PrintingNewGen;

/// <summary>
/// Section builder for the motor module; the two explicit interface members at the end route
/// IBaseDataSource calls to the base class versions.
/// </summary>
public class MotorModuleDataSource : BaseDataSource, IMotorModuleDataSource
{
    private readonly IReadOnlyProduct _product;
    private readonly IUnitGlobalization _unitGlobalization;
    /// <summary>
    /// Gate for the catalog, utilization, options and image sections; when false they return null
    /// or an empty image.
    /// </summary>
    private readonly bool _isMotorModuleSelected;
    /// <summary>
    /// Cached service result; a null BaseTypeData switches the catalog and utilization sections to
    /// rows that read "not available".
    /// </summary>
    private readonly GetMotorModuleDetailsResult _getMotorModuleDetailsResult;
    private readonly string _articleDescription;
    /// <summary>
    /// Shown as the actual value of the output frequency row; null prints the not-available text.
    /// </summary>
    private readonly double? _requiredOutputFrequency;
    private readonly GetConfigurationResult _getConfigServiceResult;
    private readonly IConfigurationHelper _configurationHelper;
    private readonly IConverterDataSourceHelper _converterDatasourceHelper;
    /// <summary>
    /// When not null or empty, this number is printed as the power module article number instead of
    /// one looked up on the device.
    /// </summary>
    private readonly string _dmmPrimaryOrderNumber;

    /// <summary>
    /// Both RequestSync calls run here and are not wrapped in a try block, so construction waits
    /// for the two services and any exception they throw reaches the caller. The product may be
    /// null; it is only handed to the image helper.
    /// </summary>
    public MotorModuleDataSource(
        IReadOnlyProduct? product,
        IFormatHelper formatHelper,
        ISizerStatusCalculationService statusCalculationService,
        ISizerLogging sizerLogging,
        IUnitGlobalization unitGlobalization,
        string articleDescription,
        bool isMotorModuleSelected,
        GetMotorModuleDetailsInput motorModuleDetailsInput,
        IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult> getMotorModuleDetails,
        IConverterDataSourceHelper converterDatasourceHelper,
        double? requiredOutputFrequency,
        IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
        GetConfigurationInput getConfigInput,
        IConfigurationHelper configurationHelper,
        string dmmPrimaryOrderNumber)
        : base(formatHelper, statusCalculationService, sizerLogging)
    {
        _product = product;
        _unitGlobalization = unitGlobalization;
        _articleDescription = articleDescription;
        _isMotorModuleSelected = isMotorModuleSelected;
        _requiredOutputFrequency = requiredOutputFrequency;
        _configurationHelper = configurationHelper;
        _converterDatasourceHelper = converterDatasourceHelper;
        _getMotorModuleDetailsResult = getMotorModuleDetails.RequestSync(motorModuleDetailsInput);
        _getConfigServiceResult = getConfiguration.RequestSync(getConfigInput);
        _dmmPrimaryOrderNumber = dmmPrimaryOrderNumber;
    }

    /// <summary>
    /// Keeps the base labels and replaces only the device name, motor characteristics and detailed
    /// information texts. A null result from the base class is passed through unchanged.
    /// </summary>
    public override GeneralLabelsData? GetGeneralLabels(IReadOnlyAccessor accessor)
    {
        GeneralLabelsData? generalLablesData = base.GetGeneralLabels(accessor);
        if (generalLablesData is null)
        {
            return null;
        }

        generalLablesData.DeviceNameText = FormatHelper.GetTranslatedText("ID_MotorModule");
        generalLablesData.MotorCharacteristicsText = FormatHelper.GetTranslatedText("ID_MotorCharacteristics");
        generalLablesData.DetailedInformationText = FormatHelper.GetTranslatedText("ID_Printing_MotorModuleData");
        return generalLablesData;
    }

    /// <summary>
    /// Only the accessor's type is tested; the description text itself is the string given to the
    /// constructor.
    /// </summary>
    public TypeDescriptionData? GetTypeDescription(IReadOnlyAccessor accessor)
    {
        if (accessor is not IReadOnlyDevice readOnlyDevice)
        {
            return null;
        }

        // A NullReferenceException while building the section yields a null section instead of an
        // exception.
        try
        {
            return new TypeDescriptionData
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_TypeDescription") + ":",
                TypeDescription = _articleDescription
            };
        }
        catch (System.NullReferenceException)
        {
            return null;
        }
    }

    /// <summary>
    /// Produces a table with a single "power module" entry. It takes the stored order number when
    /// one is set. Otherwise it uses the Mlfb of the first article whose "isPrimaryArticle"
    /// property is "1" in any "MotorModule" container, and if neither is found it uses the
    /// not-available text. Example: an empty stored number and no flagged article print "not
    /// available".
    /// </summary>
    public TableData? GetArticleNumbers(IReadOnlyAccessor accessor)
    {
        if (accessor is not IReadOnlyDevice readOnlyDevice)
        {
            return null;
        }

        TableData generalLablesData = new TableData
        {
            HeaderText = FormatHelper.GetTranslatedText("ID_Printing_ArticleNumbers") + ":",
            DataDictionary = new(2),
        };

        // A null container or article collection in the lookup ends here and discards the whole
        // table.
        try
        {
            generalLablesData.DataDictionary.Add(FormatHelper.GetTranslatedText("ID_Printing_Converter_PowerModule") + ":", 
                (string.IsNullOrEmpty(_dmmPrimaryOrderNumber) 
                    ? readOnlyDevice.GetContainers().Where(x => x.ContainerType == "MotorModule").SelectMany(x => x.GetArticles()).FirstOrDefault(x=>x.GetProperty("isPrimaryArticle") == "1")?.Mlfb 
                    : _dmmPrimaryOrderNumber)
                    ?? FormatHelper.GetTranslatedText("ID_NotAvailable"));
        }
        catch (System.NullReferenceException)
        {
            return null;
        }

        return generalLablesData;
    }

    /// <summary>
    /// Always three rows, in this order: rated power, maximum current, rated current. Their values
    /// come from BaseTypeData, or all read "not available" when it is missing.
    /// </summary>
    public CatalogData? GetCatalogData(IReadOnlyAccessor accessor)
    {
        if (accessor is not IReadOnlyDevice readOnlyDevice || !_isMotorModuleSelected)
        {
            return null;
        }

        CatalogData portGeneralData = new CatalogData
        {
            HeaderText = FormatHelper.GetTranslatedText("ID_Printing_MotorModuleData"),
            DataRows = new(4),
        };

        if (_getMotorModuleDetailsResult.BaseTypeData == null)
        {
            portGeneralData.DataRows.Add(
                new CatalogDataRow(FormatHelper.GetTranslatedText("ID_RatedPower"),
                FormatHelper.GetTranslatedText("ID_NotAvailable")));
            portGeneralData.DataRows.Add(
                new CatalogDataRow(FormatHelper.GetTranslatedText("ID_MaxCurrent"),
                FormatHelper.GetTranslatedText("ID_NotAvailable")));
            portGeneralData.DataRows.Add(
                new CatalogDataRow(FormatHelper.GetTranslatedText("ID_RatedCurrent"),
                FormatHelper.GetTranslatedText("ID_NotAvailable")));
        }
        else
        {
            try
            {
                // Power uses the PSent unit group and both currents use the Current group, so the
                // formatter picks the display unit for each.
                portGeneralData.DataRows.Add(
                    new CatalogDataRow(FormatHelper.GetTranslatedText("ID_RatedPower"),
                    FormatHelper.FormatValueUnit(new NumericOutputValue(_getMotorModuleDetailsResult.BaseTypeData.RatedPower, UnitGroupId.PSent, null))));
                portGeneralData.DataRows.Add(
                    new CatalogDataRow(FormatHelper.GetTranslatedText("ID_MaxCurrent"),
                    FormatHelper.FormatValueUnit(new NumericOutputValue(_getMotorModuleDetailsResult.BaseTypeData.MaxCurrent, UnitGroupId.Current, null))));
                portGeneralData.DataRows.Add(
                    new CatalogDataRow(FormatHelper.GetTranslatedText("ID_RatedCurrent"),
                    FormatHelper.FormatValueUnit(new NumericOutputValue(_getMotorModuleDetailsResult.BaseTypeData.RatedCurrent, UnitGroupId.Current, null))));
            }
            catch (System.NullReferenceException)
            {
                return null;
            }
        }

        return portGeneralData;
    }

    /// <summary>
    /// The first row is a column header (actual, limit, unit) with no icon. Without BaseTypeData,
    /// five placeholder rows follow. Otherwise the rows are continuous current, maximum current,
    /// overload when it has a status, output frequency and pulse frequency, so there are four or
    /// five data rows. Any NullReferenceException while filling them discards the whole table.
    /// </summary>
    public DataRowList<UtilizationDataRow>? GetUtilizationData(IReadOnlyAccessor accessor)
    {
        if (accessor is not IReadOnlyDevice readOnlyDevice || !_isMotorModuleSelected)
        {
            return null;
        }

        // Looked up once and reused for every cell of the placeholder rows.
        string notAvailableText = FormatHelper.GetTranslatedText("ID_NotAvailable");

        DataRowList<UtilizationDataRow>? utilizationDataRowList = new DataRowList<UtilizationDataRow>
        {
            HeaderText = FormatHelper.GetTranslatedText("ID_MotorModule_Utilization"),
            DataRows =
            [
                new UtilizationDataRow(name: string.Empty,
                                       actualValue: FormatHelper.GetTranslatedText("ID_Actual"),
                                       limitValue: FormatHelper.GetTranslatedText("ID_Limit"),
                                       unit: FormatHelper.GetTranslatedText("ID_Unit"),
                                       statusIcon: null!)
            ]
        };

        if (_getMotorModuleDetailsResult.BaseTypeData == null)
        {
            utilizationDataRowList.DataRows.Add(new UtilizationDataRow(name: FormatHelper.GetTranslatedText("ID_ContinuousCurrentUtilization"),
                                                                       actualValue: notAvailableText,
                                                                       limitValue: notAvailableText,
                                                                       unit: notAvailableText,
                                                                       statusIcon: null!));
            utilizationDataRowList.DataRows.Add(new UtilizationDataRow(name: FormatHelper.GetTranslatedText("ID_MaxCurrentUtilization"),
                                                                       actualValue: notAvailableText,
                                                                       limitValue: notAvailableText,
                                                                       unit: notAvailableText,
                                                                       statusIcon: null!));
            utilizationDataRowList.DataRows.Add(new UtilizationDataRow(name: FormatHelper.GetTranslatedText("Sizer_ID_OverloadUtilization_Converter"),
                                                                       actualValue: notAvailableText,
                                                                       limitValue: notAvailableText,
                                                                       unit: notAvailableText,
                                                                       statusIcon: null!));
            utilizationDataRowList.DataRows.Add(new UtilizationDataRow(name: FormatHelper.GetTranslatedText("ID_OutputFrequency"),
                                                                       actualValue: notAvailableText,
                                                                       limitValue: notAvailableText,
                                                                       unit: notAvailableText,
                                                                       statusIcon: null!));
            utilizationDataRowList.DataRows.Add(new UtilizationDataRow(name: FormatHelper.GetTranslatedText("ID_PulseFrequency"),
                                                                       actualValue: notAvailableText,
                                                                       limitValue: notAvailableText,
                                                                       unit: notAvailableText,
                                                                       statusIcon: null!));
        }
        else
        {
            try
            {
                // The actual value is the thermal utilization against a fixed limit of 100, with
                // the unit text taken from the default unit of group F. A missing status falls
                // back to Ok, so the icon then shows success.
                utilizationDataRowList.DataRows.Add(new UtilizationDataRow()
                {
                    Name = FormatHelper.GetTranslatedText("ID_ContinuousCurrentUtilization"),
                    ActualValue = FormatValueWithLimit(_getMotorModuleDetailsResult.BaseTypeData.DimensioningResults?.ThermalUtilization),
                    LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(100, UnitGroupId.Dimensionless)),
                    Unit = FormatHelper.GetTranslatedText(_unitGlobalization.GetDefaultUnit4TechText(UnitGroupId.F)),
                    StatusIcon = FormatHelper.RenderToByteArray(() => FormatHelper.GetIcon(_getMotorModuleDetailsResult.BaseTypeData.DimensioningStatus?.Load.Ok_Converter_Thermal_Utilization ?? ValidationResult.Ok))
                });
                utilizationDataRowList.DataRows.Add(new UtilizationDataRow()
                {
                    Name = FormatHelper.GetTranslatedText("ID_MaxCurrentUtilization"),
                    ActualValue = FormatValueWithLimit(_getMotorModuleDetailsResult.BaseTypeData.DimensioningResults?.MaxUtilization),
                    LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(100, UnitGroupId.Dimensionless)),
                    Unit = FormatHelper.GetTranslatedText(_unitGlobalization.GetDefaultUnit4TechText(UnitGroupId.F)),
                    StatusIcon = FormatHelper.RenderToByteArray(() => FormatHelper.GetIcon(_getMotorModuleDetailsResult.BaseTypeData.DimensioningStatus?.Load.Ok_Converter_Current_Max_Utilization ?? ValidationResult.Ok))
                });

                // When DimensioningStatus is null the status becomes Unknown, and the check below
                // skips that value.
                ValidationResult statusOverload = _getMotorModuleDetailsResult.BaseTypeData.DimensioningStatus?.Load.Ok_Converter_Overload_Calculated ?? ValidationResult.Unknown;

                // The overload row is added only when the status holds a verdict. A missing
                // status defaults to NotAvailable, so only a missing status leaves the row out and
                // the table shrinks by one row.
                if (statusOverload is not ValidationResult.Unknown)
                {   
                    // Utilization at or above 120 is printed as the literal "≥ 120" instead of a
                    // number. For example, 135 prints "≥ 120" and 80 prints the formatted 80.
                    // Missing overload results reach FormatValueWithLimit with null and print "not
                    // available".
                    string actualValue = _getMotorModuleDetailsResult.DimensioningResultsOverload?.OverloadUtilization.IsGreaterOrEqual(120) ?? false ? "≥ 120" : FormatValueWithLimit(_getMotorModuleDetailsResult.DimensioningResultsOverload?.OverloadUtilization);
                    // The label switches to the I2t/Pt variant only when the overload result says
                    // it includes a Pt result; missing results use the plain label.
                    string resourceId = _getMotorModuleDetailsResult.DimensioningResultsOverload?.IncludesPtOverloadResult ?? false ? "Sizer_ID_OverloadUtilization_Converter_I2t_Pt" : "Sizer_ID_OverloadUtilization_Converter";
                    
                    utilizationDataRowList.DataRows.Add(new UtilizationDataRow()
                    {
                        Name = FormatHelper.GetTranslatedText(resourceId),
                        ActualValue = actualValue,
                        LimitValue = FormatValueWithLimit(_getMotorModuleDetailsResult.DimensioningResultsOverload?.OverloadUtilizationErrorLimit),
                        Unit = FormatHelper.GetTranslatedText(_unitGlobalization.GetDefaultUnit4TechText(UnitGroupId.F)),
                        StatusIcon = FormatHelper.RenderToByteArray(() => FormatHelper.GetIcon(statusOverload)),
                    });
                }
                
                // AdjustedData is read without a null check, so a null there ends in the catch
                // below and the whole table is dropped.
                double? frequencyLimit = _getMotorModuleDetailsResult.AdjustedData.MaxOutputFrequency;
                utilizationDataRowList.DataRows.Add(new UtilizationDataRow()
                {
                    Name = FormatHelper.GetTranslatedText("ID_OutputFrequency"),
                    ActualValue = FormatValueWithLimit(_requiredOutputFrequency),
                    LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(frequencyLimit, UnitGroupId.Frequency, string.Empty)),
                    Unit = FormatHelper.GetTranslatedText(_unitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Frequency)),
                    StatusIcon = FormatHelper.RenderToByteArray(() => FormatHelper.GetIcon(_getMotorModuleDetailsResult.BaseTypeData.DimensioningStatus?.Load.Ok_Converter_MaxOutputFrequency ?? ValidationResult.Ok))
                });

                // ConverterPulseFrequencyData and its catalog data are dereferenced directly, so a
                // null in this chain also drops the table.
                double? preSetValue = _getMotorModuleDetailsResult.ConverterPulseFrequencyData.PulseFrequencyCatalogData.PulseFrequency.Value;

                // The limit cell stays empty unless both the minimum and the maximum are present.
                // Then it reads "min - max", each formatted with the same call and arguments as
                // the actual value, so the limit and the actual value appear in the same form.
                string pulseFrequencyLimitText = string.Empty;
                if (_getMotorModuleDetailsResult.ConverterPulseFrequencyData.PulseFrequencyLimits?.MinPulseFrequency != null
                    && _getMotorModuleDetailsResult.ConverterPulseFrequencyData.PulseFrequencyLimits?.MaxPulseFrequency != null)
                {
                    pulseFrequencyLimitText = string.Format("{0} - {1}",
                        FormatHelper.FormatValueUnit(_getMotorModuleDetailsResult.ConverterPulseFrequencyData.PulseFrequencyLimits.MinPulseFrequency?.Value, 3, UnitId.Hz, UnitId.kHz),
                        FormatHelper.FormatValueUnit(_getMotorModuleDetailsResult.ConverterPulseFrequencyData.PulseFrequencyLimits.MaxPulseFrequency?.Value, 3, UnitId.Hz, UnitId.kHz));
                }

                utilizationDataRowList.DataRows.Add(new UtilizationDataRow()
                {
                    Name = FormatHelper.GetTranslatedText("ID_PulseFrequency"),
                    ActualValue = FormatHelper.FormatValueUnit(preSetValue, 3, UnitId.Hz, UnitId.kHz),
                    LimitValue = pulseFrequencyLimitText,
                    Unit = FormatHelper.GetTranslatedText(_unitGlobalization.GetUnitText(UnitId.kHz)),
                    StatusIcon = FormatHelper.RenderToByteArray(() => FormatHelper.GetIcon(_getMotorModuleDetailsResult.BaseTypeData.DimensioningStatus?.PulseFrequency.Ok_Converter_PulseFrequencyCatalogData ?? ValidationResult.Ok))
                });
            }
            catch (System.NullReferenceException)
            {
                return null;
            }
        }

        return utilizationDataRowList;
    }

    /// <summary>
    /// Returns null unless the configuration service gave a configuration. Otherwise it lists the
    /// option order numbers that the helper extracts from that configuration, under a configuration
    /// header.
    /// </summary>
    public DetailsAndOptionsData? GetDetailsAndOptions(IReadOnlyAccessor accessor)
    {
        if (accessor is not IReadOnlyDevice || !_isMotorModuleSelected)
        {
            return null;
        }

        try
        {
            if (_getConfigServiceResult?.Configuration == null)
            {
                return null;
            }

            DetailsAndOptionsData detailsAndOptionsData = new DetailsAndOptionsData
            {
                HeaderText = FormatHelper.GetTranslatedText("Sizer_ID_MotorModule_Configuration"),
                OptionWMlfbs = new()
            };

            detailsAndOptionsData.OptionWMlfbs.AddRange(_configurationHelper.GetOptionMlfbsFromOptionCollection(_getConfigServiceResult.Configuration));

            return detailsAndOptionsData;
        }
        catch (System.NullReferenceException)
        {
            return null;
        }
    }

    /// <summary>
    /// An empty array, not null, marks "no image", so callers always get a byte array.
    /// </summary>
    public byte[] GetProductImage(IReadOnlyAccessor accessor)
    {
        if (accessor is not IReadOnlyDevice || !_isMotorModuleSelected)
        {
            return System.Array.Empty<byte>();
        }

        return _converterDatasourceHelper.GetProductImageForFreqConv(_product);
    }

    /// <summary>
    /// A null value prints the not-available text. Otherwise the value is formatted as a
    /// dimensionless number with a 0.01 tolerance and the label "&lt; 0.01", written with the
    /// current culture's number format (for example "&lt; 0,01" under a comma-decimal culture). The
    /// tolerance is passed to the formatter together with this label.
    /// </summary>
    private string FormatValueWithLimit(double? value)
    {
        double tolerance = 0.01;

        return value is not null ?
            FormatHelper.FormatValueUnit(new NumericOutputValue(value, UnitGroupId.Dimensionless, $"< {tolerance.ToString(FormatHelper.CurrentCulture)}"), tolerance) :
            FormatHelper.GetTranslatedText("ID_NotAvailable");
    }

    /// <summary>
    /// Explicit implementations, so calls made through the IBaseDataSource interface run the base
    /// class versions.
    /// </summary>
    TableData? IBaseDataSource.GetPropertiesData(IReadOnlyAccessor accessor) => base.GetPropertiesData(accessor);

    OverallState? IBaseDataSource.GetOverallState(IReadOnlyAccessor accessor) => base.GetOverallState(accessor);
}
