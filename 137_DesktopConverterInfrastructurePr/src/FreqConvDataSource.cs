/*
 * Builds the printable sections of a frequency converter report: general labels, type description,
 * article numbers, catalog data, operating conditions, utilization tables, braking resistor data,
 * configuration options and the product image. The constructor calls the converter-details service
 * and the configuration service once, synchronously, and stores both results. Every getter then
 * reads those stored results together with the injected ambient conditions, required output
 * frequency and article description. Most getters return null unless the accessor is a read-only
 * device and the converter is selected. When the details result has no DataId, they print
 * translated not-available placeholders, and a NullReferenceException while building rows makes
 * that section return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ProductAdapter;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.Common;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Cyravex.Plugin;

namespace Desktop.Converter.Infrastructure.PrintingNewGen;

/// <summary>
/// Report data source for a frequency converter, built on BaseDataSource. The two explicit
/// IBaseDataSource wrappers at the end pass their calls through to the base implementations.
/// </summary>
public class FreqConvDataSource : BaseDataSource, IFreqConvDataSource
{
    private readonly IReadOnlyProduct _product;
    private readonly IUnitGlobalization _unitGlobalization;
    private readonly IConfigurationHelper _configurationHelper;
    private readonly IConverterDataSourceHelper _converterDatasourceHelper;
    /// <summary>
    /// Selection flag checked by every section getter except the labels, type description and
    /// article numbers. When it is false, those getters return null, and the image getter returns
    /// an empty array.
    /// </summary>
    private readonly bool _isFreqConvSelected;
    private readonly string _articleDescription;
    private readonly AmbientConditions _ambientConditions;
    /// <summary>
    /// Details result fetched once in the constructor. A null DataId means no converter data is
    /// available, and the getters then fill their tables with placeholder rows instead of reading
    /// CatalogData or CompleteDimensioningData.
    /// </summary>
    private readonly GetFreqConvDetailsResult _getFreqConvDetailsResult;
    /// <summary>
    /// Configuration result fetched once in the constructor. Only GetDetailsAndOptions reads it,
    /// and that method returns null if the result or its Configuration is null.
    /// </summary>
    private readonly GetConfigurationResult _getConfigServiceResult;
    /// <summary>
    /// Required output frequency shown as the actual value in the output frequency row. When it is
    /// null, FormatValueWithLimit prints the not-available text in its place.
    /// </summary>
    private readonly double? _requiredOutputFrequency;
    /// <summary>
    /// Used only by GetDetailsAndOptions, to log a NullReferenceException before that section is
    /// dropped.
    /// </summary>
    private readonly ISizerLogger _logger;

    public FreqConvDataSource(
        IReadOnlyProduct product,
        IFormatHelper formatHelper,
        ISizerStatusCalculationService statusCalculationService,
        ISizerLogging sizerLogging,
        IUnitGlobalization unitGlobalization,
        IConfigurationHelper configurationHelper,
        IConverterDataSourceHelper converterDatasourceHelper,
        bool isFreqConvSelected,
        IServiceBase<GetFreqConvDetailsInput, GetFreqConvDetailsResult> getFreqConvDetails,
        GetFreqConvDetailsInput getFreqConvDetailsInput,
        IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
        GetConfigurationInput getConfigInput,
        string articleDescription,
        AmbientConditions ambientConditions,
        double? requiredOutputFrequency) : base(formatHelper, statusCalculationService, sizerLogging)
    {
        _product = product;
        _unitGlobalization = unitGlobalization;
        _configurationHelper = configurationHelper;
        _converterDatasourceHelper = converterDatasourceHelper;
        _isFreqConvSelected = isFreqConvSelected;
        _articleDescription = articleDescription;
        _ambientConditions = ambientConditions;
        _requiredOutputFrequency = requiredOutputFrequency;

        // Both services are called here and never again. Constructing the object blocks until both
        // requests return, and every later getter works from these two stored results.
        _getFreqConvDetailsResult = getFreqConvDetails.RequestSync(getFreqConvDetailsInput);
        _getConfigServiceResult = getConfiguration.RequestSync(getConfigInput);

        // The logger is named after this class. It is taken from the logging service passed to the
        // base constructor.
        _logger = SizerLogging.GetLogger(nameof(FreqConvDataSource));
    }

    public override GeneralLabelsData GetGeneralLabels(IReadOnlyAccessor accessor)
    {
        // The base class builds the common labels. If it returns null, no converter-specific text
        // is applied and null is passed on.
        var printingData = base.GetGeneralLabels(accessor);
        if (printingData == null)
        {
            return null;
        }

        // Replaces three of the base labels with converter-specific translations. The other
        // properties keep the values the base class set.
        printingData.DeviceNameText = FormatHelper.GetTranslatedText("ID_FrequencyConverter");
        printingData.MotorCharacteristicsText = FormatHelper.GetTranslatedText("ID_MotorCharacteristics");
        printingData.DetailedInformationText = FormatHelper.GetTranslatedText("ID_Printing_FreqConvData");

        return printingData;
    }

    public TypeDescriptionData GetTypeDescription(IReadOnlyAccessor accessor)
    {
        // The pattern check also returns null for a null accessor, because a null reference never
        // matches the type pattern.
        if (accessor is not IReadOnlyDevice device)
        {
            return null;
        }

        // The type description comes from the constructor argument, not from the device. The
        // device check above only decides whether the section is produced at all.
        try
        {
            var typeDescriptionData = new TypeDescriptionData
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_TypeDescription") + ":",
                TypeDescription = _articleDescription
            };
            return typeDescriptionData;
        }
        catch (NullReferenceException)
        {
            return null;
        }
    }

    public TableData GetArticleNumbers(IReadOnlyAccessor accessor)
    {
        if (accessor is not IReadOnlyDevice device)
        {
            return null;
        }

        // The table gets exactly one entry. Its value is the article number of the converter,
        // which is listed under a combined control unit and power module label.
        var tableData = new TableData
        {
            HeaderText = FormatHelper.GetTranslatedText("ID_Printing_ArticleNumbers") + ":", DataDictionary = new(2)
        };

        try
        {
            // Flattens the articles of every container whose type is "Inverter" and takes the
            // first one. If no such container has an article, the result is null, and the
            // null-conditional access yields a null Mlfb.
            var converterMlfb = device.GetContainers()
                .Where(x => x.ContainerType == "Inverter")
                .SelectMany(x => x.GetArticles()).FirstOrDefault()?.Mlfb;

            // The key joins two translated labels with " &" and a line break, so the single row
            // names both parts, each followed by a colon at the end.
            var key = FormatHelper.GetTranslatedText("ID_Printing_FreqConv_ControlUnit") + " &\n" +
                      FormatHelper.GetTranslatedText("ID_Printing_Converter_PowerModule") + ":";
            // A missing article number prints the translated not-available text instead of an
            // empty cell.
            tableData.DataDictionary.Add(key,
                converterMlfb ?? FormatHelper.GetTranslatedText("ID_NotAvailable"));
        }
        catch (NullReferenceException)
        {
            return null;
        }

        return tableData;
    }

    public CatalogData GetCatalogData(IReadOnlyAccessor accessor)
    {
        // Catalog data needs both a device accessor and a selected converter. Without either, the
        // section is left out.
        if (accessor is not IReadOnlyDevice || !_isFreqConvSelected)
        {
            return null;
        }

        var catalogData = new CatalogData
        {
            HeaderText = FormatHelper.GetTranslatedText("ID_Printing_FreqConvData"), DataRows = new(5)
        };

        // Without a DataId, the same four row labels are printed with not-available values. This
        // keeps the table layout the same as when data exists.
        if (_getFreqConvDetailsResult.DataId == null)
        {
            catalogData.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_Printing_LineData"),
                FormatHelper.GetTranslatedText("ID_NotAvailable")));
            catalogData.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_RatedPower"),
                FormatHelper.GetTranslatedText("ID_NotAvailable")));
            catalogData.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_MaxCurrent"),
                FormatHelper.GetTranslatedText("ID_NotAvailable")));
            catalogData.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_RatedCurrent"),
                FormatHelper.GetTranslatedText("ID_NotAvailable")));
        }
        else
        {
            try
            {
                // The line data cell starts with the phase count followed by "AC ". A value of 3
                // gives "3AC ", then the minimum and maximum line voltages formatted as one
                // hyphen-separated voltage range.
                var minMaxLineVoltage = $"{_getFreqConvDetailsResult.CatalogData.MainsPhases}AC " +
                                        FormatHelper.FormatValueUnit(new NumericOutputValue(
                                            _getFreqConvDetailsResult.CatalogData.MinLineVoltage,
                                            _getFreqConvDetailsResult.CatalogData.MaxLineVoltage,
                                            UnitGroupId.VoltageGroup, Separator.Hyphen, null));
                catalogData.DataRows.Add(new CatalogDataRow(
                    FormatHelper.GetTranslatedText("ID_Printing_LineData"),
                    minMaxLineVoltage));
                catalogData.DataRows.Add(new CatalogDataRow(
                    FormatHelper.GetTranslatedText("ID_RatedPower"),
                    FormatHelper.FormatValueUnit(new NumericOutputValue(_getFreqConvDetailsResult.CatalogData.RatedPower,
                        UnitGroupId.PowerGroup))));
                catalogData.DataRows.Add(new CatalogDataRow(
                    FormatHelper.GetTranslatedText("ID_MaxCurrent"),
                    FormatHelper.FormatValueUnit(new NumericOutputValue(_getFreqConvDetailsResult.CatalogData.MaxCurrent,
                        UnitGroupId.CurrentGroup))));
                catalogData.DataRows.Add(new CatalogDataRow(
                    FormatHelper.GetTranslatedText("ID_RatedCurrent"),
                    FormatHelper.FormatValueUnit(new NumericOutputValue(
                        _getFreqConvDetailsResult.CatalogData.RatedCurrent, UnitGroupId.CurrentGroup))));
            }
            catch (NullReferenceException)
            {
                // A null anywhere in CatalogData drops the whole section. No partially filled
                // table is returned.
                return null;
            }
        }

        return catalogData;
    }

    public TableData GetOperatingConditions(IReadOnlyAccessor accessor)
    {
        // Same device and selection gate as the other converter sections.
        if (accessor is not IReadOnlyDevice || !_isFreqConvSelected)
        {
            return null;
        }

        try
        {
            // Both ambient values are printed with a "≤ " prefix, because they are upper bounds
            // for operation. If _ambientConditions is null, dereferencing it throws, and the catch
            // returns null.
            var tableData = new TableData
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_OperatingConditions"),
                DataDictionary = new()
                {
                    {
                        FormatHelper.GetTranslatedText("ID_AmbientTemperature"),
                        "≤ " + FormatHelper.FormatValueUnit(new NumericOutputValue(_ambientConditions.AmbientTemperature,
                            UnitGroupId.TemperatureGroup))
                    },
                    {
                        FormatHelper.GetTranslatedText("ID_InstallationAltitude"),
                        "≤ " + FormatHelper.FormatValueUnit(new NumericOutputValue(
                            _ambientConditions.InstallationAltitude, UnitGroupId.AltitudeGroup))
                    }
                }
            };
            return tableData;
        }
        catch (NullReferenceException)
        {
            return null;
        }
    }

    public DataRowList<UtilizationDataRow> GetUtilizationData(IReadOnlyAccessor accessor)
    {
        if (accessor is not IReadOnlyDevice || !_isFreqConvSelected)
        {
            return null;
        }

        // The not-available text is translated once here and reused for every placeholder cell in
        // this table.
        const string notAvailable = "ID_NotAvailable";
        var notAvailableText = FormatHelper.GetTranslatedText(notAvailable);
        // The first row is a column header: an empty name followed by the translated Actual, Limit
        // and Unit titles. Data rows are added after it.
        var utilizationData = new DataRowList<UtilizationDataRow>
        {
            HeaderText = FormatHelper.GetTranslatedText("ID_FrequencyConverter_Utilization"),
            DataRows = new()
            {
                new UtilizationDataRow(string.Empty, FormatHelper.GetTranslatedText("ID_Actual"),
                    FormatHelper.GetTranslatedText("ID_Limit"),
                    FormatHelper.GetTranslatedText("ID_Unit"))
            }
        };

        // The placeholder branch adds six rows: continuous current, max current, overload, output
        // frequency, pulse frequency and regenerative. The data branch adds five or six rows of
        // the same kinds, because its overload row is conditional, plus an energy dissipation row.
        if (_getFreqConvDetailsResult.DataId == null)
        {
            utilizationData.DataRows.Add(new UtilizationDataRow(
                FormatHelper.GetTranslatedText("ID_ContinuousCurrentUtilization"), notAvailableText,
                notAvailableText, notAvailableText));
            utilizationData.DataRows.Add(new UtilizationDataRow(
                FormatHelper.GetTranslatedText("ID_MaxCurrentUtilization"), notAvailableText, notAvailableText,
                notAvailableText));
            utilizationData.DataRows.Add(new UtilizationDataRow(
                FormatHelper.GetTranslatedText("Sizer_ID_OverloadUtilization_Converter"), notAvailableText,
                notAvailableText, notAvailableText));
            utilizationData.DataRows.Add(new UtilizationDataRow(
                FormatHelper.GetTranslatedText("ID_OutputFrequency"), notAvailableText, notAvailableText,
                notAvailableText));
            utilizationData.DataRows.Add(new UtilizationDataRow(
                FormatHelper.GetTranslatedText("ID_PulseFrequency"), notAvailableText, notAvailableText,
                notAvailableText));
            utilizationData.DataRows.Add(new UtilizationDataRow(
                FormatHelper.GetTranslatedText("ID_FrequencyConverter_IsRegenerative"), notAvailableText,
                notAvailableText, notAvailableText));
        }
        else
        {
            try
            {
                // Thermal utilization is checked against a fixed 100 % limit. If the dimensioning
                // status is missing, the icon falls back to Ok, so a missing status never shows a
                // warning icon.
                utilizationData.DataRows.Add(new()
                {
                    Name = FormatHelper.GetTranslatedText("ID_ContinuousCurrentUtilization"),
                    ActualValue = FormatValueWithLimit(_getFreqConvDetailsResult.CompleteDimensioningData
                        .DimensioningResults?.ThermalUtilization),
                    LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(100, UnitGroupId.Percentage)),
                    Unit = FormatHelper.GetTranslatedText(
                        _unitGlobalization.GetDefaultUnit4TechText(UnitGroupId.DimensionlessGroup)),
                    StatusIcon = FormatHelper.RenderToByteArray(() =>
                        FormatHelper.GetIcon(_getFreqConvDetailsResult.CompleteDimensioningData
                            .DimensioningStatus?.Load.Ok_Converter_Thermal_Utilization ?? ValidationResult.Ok))
                });

                // Same layout as the continuous current row, but using MaxUtilization and the
                // max-utilization status.
                utilizationData.DataRows.Add(new()
                {
                    Name = FormatHelper.GetTranslatedText("ID_MaxCurrentUtilization"),
                    ActualValue = FormatValueWithLimit(_getFreqConvDetailsResult.CompleteDimensioningData
                        .DimensioningResults?.MaxUtilization),
                    LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(100, UnitGroupId.Percentage)),
                    Unit = FormatHelper.GetTranslatedText(
                        _unitGlobalization.GetDefaultUnit4TechText(UnitGroupId.DimensionlessGroup)),
                    StatusIcon = FormatHelper.RenderToByteArray(() =>
                        FormatHelper.GetIcon(_getFreqConvDetailsResult.CompleteDimensioningData
                            .DimensioningStatus?.Load.Ok_Converter_Current_Max_Utilization ??
                                             ValidationResult.Ok))
                });

                // Unlike the other rows, which fall back to Ok, this status falls back to Unknown,
                // so that the condition below can tell a missing check apart from a passed one.
                var statusOverload = _getFreqConvDetailsResult.CompleteDimensioningData.DimensioningStatus?.Load
                                         .Ok_Converter_Overload_Calculated ??
                                     ValidationResult.Unknown;
                // Overload row is printed only when the overload check produced a real verdict. A
                // missing status defaults to Unknown, so "not calculated" suppresses the row
                // entirely; any other result (OK, warning, error) shows it.
                if (statusOverload is not ValidationResult.Unknown)
                {
                    // Overload utilization is nullable. It stays null when the overload results
                    // object is missing.
                    var overloadUtilization =
                        _getFreqConvDetailsResult.CompleteDimensioningData.DimensioningResultsOverload
                            ?.OverloadUtilization;
                    // A null value is compared as 0, so it falls through to FormatValueWithLimit
                    // and prints the not-available text. For example, 125 prints "≥ 120", and 85.3
                    // is formatted normally.
                    string actualValueText =
                        Siemens.Sizer.Significance.Compare.Double.IsGreaterOrEqual(overloadUtilization ?? 0, 120) // Sizer has a maximum of 120 %
                            ? "≥ 120"
                            : FormatValueWithLimit(overloadUtilization);
                    // Picks one of two translation keys for the row label. The alternative label
                    // is used only when the overload result reports that it includes the
                    // additional overload result; a null value counts as false.
                    string overloadUtilizationText =
                        _getFreqConvDetailsResult.CompleteDimensioningData.DimensioningResultsOverload
                            ?.IncludesPtOverloadResult ?? false
                            ? "Sizer_ID_OverloadUtilization_Converter_I2t_Pt"
                            : "Sizer_ID_OverloadUtilization_Converter";
                    // The limit column shows the overload error limit from the same results
                    // object. The icon reuses the status read above, so the check and the icon
                    // always agree.
                    utilizationData.DataRows.Add(new()
                    {
                        Name = FormatHelper.GetTranslatedText(overloadUtilizationText),
                        ActualValue = actualValueText,
                        LimitValue =
                            FormatValueWithLimit(_getFreqConvDetailsResult.CompleteDimensioningData
                                .DimensioningResultsOverload?.OverloadUtilizationErrorLimit),
                        Unit = FormatHelper.GetTranslatedText(
                            _unitGlobalization.GetDefaultUnit4TechText(UnitGroupId.DimensionlessGroup)),
                        StatusIcon = FormatHelper.RenderToByteArray(() => FormatHelper.GetIcon(statusOverload))
                    });
                }


                // The catalog maximum output frequency is the limit. When it is missing, a null is
                // passed to the formatter.
                double? actualMaxFrequency = _getFreqConvDetailsResult.CatalogData.MaxOutputFrequency?.Value;
                utilizationData.DataRows.Add(new UtilizationDataRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_OutputFrequency"),
                    ActualValue = FormatValueWithLimit(_requiredOutputFrequency),
                    LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(
                        actualMaxFrequency, UnitGroupId.FreqGroup, string.Empty)),
                    Unit = FormatHelper.GetTranslatedText(_unitGlobalization.GetDefaultUnit4TechText(UnitGroupId
                        .FreqGroup)),
                    StatusIcon = FormatHelper.RenderToByteArray(() =>
                        FormatHelper.GetIcon(_getFreqConvDetailsResult.CompleteDimensioningData.DimensioningStatus
                            ?.Load.Ok_Converter_MaxOutputFrequency ?? ValidationResult.Ok))
                });

                // Pulse frequency and its limits are formatted through the overload of
                // FormatValueUnit that takes explicit unit ids, and the unit column uses the text
                // of that same frequency unit.
                double? pulseFrequency = _getFreqConvDetailsResult.CatalogData.PulseFrequency?.Value;
                var limitPulseFrequencyString = string.Empty;
                // The limit range is built only when both the minimum and the maximum are present,
                // for example "min - max". Otherwise the limit cell stays empty.
                if (_getFreqConvDetailsResult.CatalogData.PulseFrequencyLimits?.MinPulseFrequency != null &&
                    _getFreqConvDetailsResult.CatalogData.PulseFrequencyLimits?.MaxPulseFrequency != null)
                {
                    limitPulseFrequencyString = $"{FormatHelper.FormatValueUnit(
                        _getFreqConvDetailsResult.CatalogData.PulseFrequencyLimits.MinPulseFrequency?.Value,
                        3, UnitId.FreqInversOne, UnitId.One)} - {FormatHelper.FormatValueUnit(
                        _getFreqConvDetailsResult.CatalogData.PulseFrequencyLimits.MaxPulseFrequency?.Value,
                        3, UnitId.FreqInversOne, UnitId.One)}";
                }

                // The status icon defaults to Ok when there is no dimensioning status.
                utilizationData.DataRows.Add(new UtilizationDataRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_PulseFrequency"),
                    ActualValue = FormatHelper.FormatValueUnit(pulseFrequency,
                        3, UnitId.FreqInversOne, UnitId.One),
                    LimitValue = limitPulseFrequencyString,
                    Unit = FormatHelper.GetTranslatedText(_unitGlobalization.GetUnitText(UnitId.FreqInversOne)),
                    StatusIcon = FormatHelper.RenderToByteArray(() =>
                        FormatHelper.GetIcon(_getFreqConvDetailsResult.CompleteDimensioningData.DimensioningStatus
                            ?.PulseFrequency.Ok_Converter_PulseFrequencyCatalogData ?? ValidationResult.Ok))
                });

                // The value is true only for feedback into the main supply. Every other braking
                // technology prints "no". This row has no limit, unit or icon.
                bool isRegBrake = _getFreqConvDetailsResult?.CatalogData.RegenerativeBrake ==
                                  TechnologyRegenerativeBrake.FeedbackMainSupply;
                utilizationData.DataRows.Add(new()
                {
                    Name = FormatHelper.GetTranslatedText("ID_FrequencyConverter_IsRegenerative"),
                    ActualValue = isRegBrake
                        ? FormatHelper.GetTranslatedText("ID_yes")
                        : FormatHelper.GetTranslatedText("ID_no")
                });

                // Any missing link in the chain gives false, which prints "no".
                bool isEnergyDiss =
                    _getFreqConvDetailsResult?.CompleteDimensioningData?.RegenerativeEnergyData
                        ?.IsEnergyDissipation ??
                    false;
                utilizationData.DataRows.Add(new()
                {
                    Name = FormatHelper.GetTranslatedText("ID_EnergyDissipation"),
                    ActualValue = isEnergyDiss
                        ? FormatHelper.GetTranslatedText("ID_yes")
                        : FormatHelper.GetTranslatedText("ID_no")
                });
            }
            catch (NullReferenceException)
            {
                // A null reference in any row discards the whole utilization table.
                return null;
            }
        }

        return utilizationData;
    }

    public CatalogData GetBrakingResistorCatalogData(IReadOnlyAccessor accessor)
    {
        // Braking resistor data also requires a device accessor and a selected converter.
        if (accessor is not IReadOnlyDevice || !_isFreqConvSelected)
        {
            return null;
        }

        // The section exists only when adjusted braking resistor data is present. Otherwise the
        // method falls through to the null return at the end.
        if (_getFreqConvDetailsResult?.CompleteDimensioningData?.BrakingResistorAdjustedData != null)
        {
            var catalogData = new CatalogData
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_BrakingResistor_Data"), DataRows = new(3)
            };

            // Without a DataId, the three row labels are printed with not-available values.
            if (_getFreqConvDetailsResult.DataId == null)
            {
                catalogData.DataRows.Add(new CatalogDataRow(
                    FormatHelper.GetTranslatedText("ID_BrakingResistor_OhmicResistance"),
                    FormatHelper.GetTranslatedText("ID_NotAvailable")));
                catalogData.DataRows.Add(new CatalogDataRow(
                    FormatHelper.GetTranslatedText("ID_BrakingResistor_LoadDuration_Print"),
                    FormatHelper.GetTranslatedText("ID_NotAvailable")));
                catalogData.DataRows.Add(new CatalogDataRow(
                    FormatHelper.GetTranslatedText("ID_BrakingResistor_CycleTime"),
                    FormatHelper.GetTranslatedText("ID_NotAvailable")));
            }
            else
            {
                try
                {
                    // Resistance, strain period (printed as load duration) and cycle time are read
                    // from the adjusted resistor data and formatted in the resistance and time
                    // unit groups.
                    catalogData.DataRows.Add(new CatalogDataRow(
                        FormatHelper.GetTranslatedText("ID_BrakingResistor_OhmicResistance"),
                        FormatHelper.FormatValueUnit(
                            new NumericOutputValue(
                                _getFreqConvDetailsResult.CompleteDimensioningData.BrakingResistorAdjustedData
                                    .Resistance,
                                UnitGroupId.ResistanceGroup))));

                    catalogData.DataRows.Add(new CatalogDataRow(
                        FormatHelper.GetTranslatedText("ID_BrakingResistor_LoadDuration_Print"),
                        FormatHelper.FormatValueUnit(
                            new NumericOutputValue(
                                _getFreqConvDetailsResult.CompleteDimensioningData.BrakingResistorAdjustedData
                                    .StrainPeriod,
                                UnitGroupId.TimeGroup))));

                    catalogData.DataRows.Add(new CatalogDataRow(
                        FormatHelper.GetTranslatedText("ID_BrakingResistor_CycleTime"),
                        FormatHelper.FormatValueUnit(
                            new NumericOutputValue(
                                _getFreqConvDetailsResult.CompleteDimensioningData.BrakingResistorAdjustedData
                                    .CycleTime, UnitGroupId.TimeGroup))));
                }
                catch (NullReferenceException)
                {
                    return null;
                }
            }

            return catalogData;
        }

        return null;
    }

    public DataRowList<UtilizationDataRow> GetBrakingResistorSuitabilityData(IReadOnlyAccessor accessor)
    {
        // Same device and selection gate as the other converter sections.
        if (accessor is not IReadOnlyDevice || !_isFreqConvSelected)
        {
            return null;
        }

        const string notAvailable = "ID_NotAvailable";
        var notAvailableText = FormatHelper.GetTranslatedText(notAvailable);
        // The header depends on adjusted resistor data. With it, the table is titled as a
        // suitability check; without it, it is titled as regenerative power. The first row is the
        // Actual/Limit/Unit column header.
        var utilizationData = new DataRowList<UtilizationDataRow>
        {
            HeaderText = FormatHelper.GetTranslatedText(
                _getFreqConvDetailsResult.CompleteDimensioningData?.BrakingResistorAdjustedData != null
                    ? "ID_BrakingResistor_Suitability"
                    : "ID_BrakingResistor_RegenerativePower_Title"),
            DataRows = new()
            {
                new UtilizationDataRow(string.Empty, FormatHelper.GetTranslatedText("ID_Actual"),
                    FormatHelper.GetTranslatedText("ID_Limit"),
                    FormatHelper.GetTranslatedText("ID_Unit"))
            }
        };

        // Without a DataId, six placeholder rows are added and the table is returned at once.
        if (_getFreqConvDetailsResult.DataId == null)
        {
            utilizationData.DataRows.Add(new UtilizationDataRow(
                FormatHelper.GetTranslatedText("ID_BrakingResistor_LoadCycleDuration"), notAvailableText,
                notAvailableText, notAvailableText));
            utilizationData.DataRows.Add(new UtilizationDataRow(
                FormatHelper.GetTranslatedText("ID_BrakingResistor_LoadRegenerativeDutyCycle"), notAvailableText,
                notAvailableText, notAvailableText));
            utilizationData.DataRows.Add(new UtilizationDataRow(
                FormatHelper.GetTranslatedText("ID_BrakingResistor_LoadMeanRegenerativePower"), notAvailableText,
                notAvailableText, notAvailableText));
            utilizationData.DataRows.Add(new UtilizationDataRow(
                FormatHelper.GetTranslatedText("ID_BrakingResistor_MaxBrakingPower_Print"), notAvailableText,
                notAvailableText, notAvailableText));
            utilizationData.DataRows.Add(new UtilizationDataRow(
                FormatHelper.GetTranslatedText("ID_BrakingResistor_MeanBrakingPower_Print"), notAvailableText,
                notAvailableText, notAvailableText));
            utilizationData.DataRows.Add(new UtilizationDataRow(
                FormatHelper.GetTranslatedText("ID_BrakingResistor_EnergyUtilization"), notAvailableText,
                notAvailableText, notAvailableText));

            return utilizationData;
        }
        else
        {
            // If the status is not a FreqConvDimensioningStatus, the cast gives null, and every
            // braking resistor icon below falls back to Ok.
            var freqConvStatus =
                _getFreqConvDetailsResult.CompleteDimensioningData?.DimensioningStatus as FreqConvDimensioningStatus;

            // Power values are divided by 1000 before formatting. For example, 2500 becomes 2.5,
            // shown with the default electric power unit. The peak and continuous power limits are
            // taken as they are. Mean braking power prints not available unless adjusted resistor
            // data exists.
            try
            {
                //LoadCycleDuration
                utilizationData.DataRows.Add(new()
                {
                    Name = FormatHelper.GetTranslatedText("ID_BrakingResistor_LoadCycleDuration"),
                    ActualValue = FormatValueWithLimit(_getFreqConvDetailsResult.CompleteDimensioningData
                        ?.BrakingResistorDimensioningResults?.LoadCycleDuration),
                    LimitValue = string.Empty,
                    Unit = FormatHelper.GetTranslatedText(
                        _unitGlobalization.GetDefaultUnit4TechText(UnitGroupId.TimeGroup))
                });

                //LoadRegenerativeDutyCycle
                utilizationData.DataRows.Add(new()
                {
                    Name = FormatHelper.GetTranslatedText("ID_BrakingResistor_LoadRegenerativeDutyCycle"),
                    ActualValue = FormatValueWithLimit(_getFreqConvDetailsResult.CompleteDimensioningData
                        ?.BrakingResistorDimensioningResults?.LoadRegenerativeDutyCycle),
                    LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(100, UnitGroupId.Percentage)),
                    Unit = FormatHelper.GetTranslatedText(
                        _unitGlobalization.GetDefaultUnit4TechText(UnitGroupId.DimensionlessGroup))
                });

                //LoadMeanRegenerativePower
                utilizationData.DataRows.Add(new()
                {
                    Name = FormatHelper.GetTranslatedText("ID_BrakingResistor_LoadMeanRegenerativePower"),
                    ActualValue = FormatValueWithLimit(
                        _getFreqConvDetailsResult.CompleteDimensioningData?.BrakingResistorDimensioningResults
                            ?.LoadMeanRegenerativePower / 1000),
                    LimitValue = string.Empty,
                    Unit = FormatHelper.GetTranslatedText(
                        _unitGlobalization.GetDefaultUnit4TechText(UnitGroupId.ElectricPowerGroup))
                });

                // Starts at 0. If neither maximum braking power is set, the row prints a formatted
                // 0 rather than the not-available text, because the value passed is never null.
                double actualValue = 0;
                if (_getFreqConvDetailsResult.CompleteDimensioningData?.BrakingResistorDimensioningResults is
                    { MaximumBrakingPowerFromElectricalBrake: not null, MaximumBrakingPowerFromLoad: not null })
                {
                    // When both sources are present, the larger one is used. For example, 3000
                    // from the electrical brake and 4500 from the load give 4500, which is printed
                    // as 4.5.
                    actualValue = Math.Max(
                        _getFreqConvDetailsResult.CompleteDimensioningData.BrakingResistorDimensioningResults
                            .MaximumBrakingPowerFromElectricalBrake.Value,
                        _getFreqConvDetailsResult.CompleteDimensioningData.BrakingResistorDimensioningResults
                            .MaximumBrakingPowerFromLoad.Value);
                }
                else if (_getFreqConvDetailsResult.CompleteDimensioningData?
                             .BrakingResistorDimensioningResults?.MaximumBrakingPowerFromElectricalBrake != null)
                {
                    // Only the electrical brake value is present.
                    actualValue = _getFreqConvDetailsResult.CompleteDimensioningData
                        .BrakingResistorDimensioningResults.MaximumBrakingPowerFromElectricalBrake!.Value;
                }
                else if (_getFreqConvDetailsResult.CompleteDimensioningData?.BrakingResistorDimensioningResults
                             ?.MaximumBrakingPowerFromLoad != null)
                {
                    // Only the load value is present.
                    actualValue = _getFreqConvDetailsResult.CompleteDimensioningData.BrakingResistorDimensioningResults
                        .MaximumBrakingPowerFromLoad.Value;
                }

                //MaxBrakingPower
                utilizationData.DataRows.Add(new()
                {
                    Name = FormatHelper.GetTranslatedText("ID_BrakingResistor_MaxBrakingPower_Print"),
                    ActualValue = FormatValueWithLimit(actualValue / 1000),
                    LimitValue = FormatValueWithLimit(_getFreqConvDetailsResult.CompleteDimensioningData
                        ?.BrakingResistorAdjustedData?.PeakPower.Value),
                    Unit = FormatHelper.GetTranslatedText(
                        _unitGlobalization.GetDefaultUnit4TechText(UnitGroupId.ElectricPowerGroup)),
                    StatusIcon = FormatHelper.RenderToByteArray(() =>
                        FormatHelper.GetIcon(freqConvStatus?.BrakingResistor.Ok_MaxBrakingPower ??
                                             ValidationResult.Ok))
                });

                //MeanBrakingPower
                utilizationData.DataRows.Add(new()
                {
                    Name = FormatHelper.GetTranslatedText("ID_BrakingResistor_MeanBrakingPower_Print"),
                    ActualValue =
                        FormatValueWithLimit(_getFreqConvDetailsResult.CompleteDimensioningData
                            ?.BrakingResistorAdjustedData != null
                            ? _getFreqConvDetailsResult.CompleteDimensioningData?
                                  .BrakingResistorDimensioningResults?.MeanBrakingPower / 1000d
                            : null),
                    LimitValue = FormatValueWithLimit(_getFreqConvDetailsResult.CompleteDimensioningData
                        ?.BrakingResistorAdjustedData?.ContinuousPower.Value),
                    Unit = FormatHelper.GetTranslatedText(
                        _unitGlobalization.GetDefaultUnit4TechText(UnitGroupId.ElectricPowerGroup)),
                    StatusIcon = FormatHelper.RenderToByteArray(() =>
                        FormatHelper.GetIcon(freqConvStatus?.BrakingResistor.Ok_MeanBrakingPower ??
                                             ValidationResult.Ok))
                });

                //EnergyUtilization
                utilizationData.DataRows.Add(new()
                {
                    Name = FormatHelper.GetTranslatedText("ID_BrakingResistor_EnergyUtilization"),
                    ActualValue = FormatValueWithLimit(_getFreqConvDetailsResult.CompleteDimensioningData
                        ?.BrakingResistorDimensioningResults?.Utilization),
                    LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(100, UnitGroupId.Percentage)),
                    Unit = FormatHelper.GetTranslatedText(
                        _unitGlobalization.GetDefaultUnit4TechText(UnitGroupId.DimensionlessGroup)),
                    StatusIcon = FormatHelper.RenderToByteArray(() =>
                        FormatHelper.GetIcon(freqConvStatus?.BrakingResistor.Ok_Utilization ?? ValidationResult.Ok))
                });
            }
            catch (NullReferenceException)
            {
                // A null reference in any row discards the whole suitability table.
                return null;
            }
        }

        return utilizationData;
    }

    public DetailsAndOptionsData GetDetailsAndOptions(IReadOnlyAccessor accessor)
    {
        if (accessor is not IReadOnlyDevice
            || !_isFreqConvSelected)
        {
            return null;
        }

        try
        {
            // Returns null when the configuration service produced no result or no configuration,
            // so no empty options table is printed.
            if (_getConfigServiceResult?.Configuration == null)
            {
                return null;
            }

            var detailsAndOptionsData = new DetailsAndOptionsData
            {
                HeaderText = FormatHelper.GetTranslatedText("Sizer_ID_FreqConv_Configuration"),
                OptionWMlfbs = new List<Option>()
            };

            // The options are supplied by the configuration helper from the stored configuration.
            // This section has a header and an option list but no data rows.
            detailsAndOptionsData.OptionWMlfbs.AddRange(
                _configurationHelper.GetOptionMlfbsFromOptionCollection(_getConfigServiceResult.Configuration));
            return detailsAndOptionsData;
        }
        catch (NullReferenceException ex)
        {
            // This is the only getter that logs before dropping its section. The null-conditional
            // call also tolerates a missing logger.
            _logger?.Warning(ex, "NullReferenceException occured in printing");
            return null;
        }
    }

    public byte[] GetProductImage(IReadOnlyAccessor accessor)
    {
        // This getter returns an empty array instead of null when its gate fails.
        if (accessor is not IReadOnlyDevice || !_isFreqConvSelected)
        {
            return Array.Empty<byte>();
        }

        // The image is looked up from the product each time the method is called. It is not
        // cached.
        return _converterDatasourceHelper.GetProductImageForFreqConv(_product);
    }

    /// <summary>
    /// Formats a nullable number in the dimensionless unit group, or returns the not-available text
    /// for null. Many utilization and power cells use it, including some that show physical
    /// quantities.
    /// </summary>
    private string FormatValueWithLimit(double? value)
    {
        // Lower threshold that is handed to the formatter, together with a "< " text built from
        // it.
        double limit = 0.01;

        if (value != null)
        {
            // The threshold text is built with the formatter's current culture, so the decimal
            // separator matches the rest of the printout, for example "< 0,01" under a
            // comma-decimal culture.
            return FormatHelper.FormatValueUnit(
                new NumericOutputValue(value, UnitGroupId.DimensionlessGroup, "< " +
                                                                              limit.ToString(
                                                                                  FormatHelper.CurrentCulture)),
                limit);
        }

        return FormatHelper.GetTranslatedText("ID_NotAvailable");
    }

    #region Wrapper methods for interface implementation

    /// <summary>
    /// Explicit interface implementations that pass the shared properties and overall-state
    /// sections straight to BaseDataSource.
    /// </summary>
    TableData IBaseDataSource.GetPropertiesData(IReadOnlyAccessor accessor) => base.GetPropertiesData(accessor);

    OverallState IBaseDataSource.GetOverallState(IReadOnlyAccessor accessor) => base.GetOverallState(accessor);

    #endregion
}
