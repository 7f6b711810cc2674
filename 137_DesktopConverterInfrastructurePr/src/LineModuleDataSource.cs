/*
 * Builds the printable texts, tables and images that describe one line module for a project
 * printout. The constructor stores its collaborators and synchronously fetches two service
 * results, the line-module details and the configuration. Later calls read those stored results,
 * so they show the state at construction time. Most report methods take an accessor but only check
 * that it is a device. Their values come from the stored line module, the product data looked up
 * by its selected order number, the project's DC link and the DC-link data source.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Converter.Infrastructure.Globalization;
using Cyravex.Plugin;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.ApplicationServices.LineModule.VS_ValidateLineModule;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.DomainModel;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Desktop.Converter.Infrastructure.PrintingNewGen
{
    /// <summary>
    /// Serves line-module data for printing. Each getter returns null, or an "ID_NotAvailable" row,
    /// when its inputs are missing, rather than failing.
    /// </summary>
    public class LineModuleDataSource : BaseDataSource, ILineModuleDataSource
    {
        private readonly IUnitGlobalization _unitGlobalization;
        private readonly IReadOnlyLineModule _lineModule;
        private readonly IReadOnlyProject _project;
        private readonly ILineModuleDataFactory _lineModuleDataFactory;
        private readonly ILineModuleDataSourceHelper _lineModuleDataSourceHelper;
        private readonly IDcLinkDataSource _dcLinkDataSource;
        private readonly IDownloadableDatasheet _downloadableDatasheet;
        /// <summary>
        /// Filled once in the constructor. It stays null when the details service is absent or the
        /// module's construction type is Unknown.
        /// </summary>
        private readonly GetLineModuleDetailsResult _getLineModuleDetailsResult;
        /// <summary>
        /// Filled once in the constructor from the optional configuration service, so it is null
        /// when no service is passed.
        /// </summary>
        private readonly GetConfigurationResult _getConfigServiceResult;
        private readonly IConfigurationHelper _configurationHelper;

        public LineModuleDataSource(
            IReadOnlyLineModule lineModule,
            IReadOnlyProject project,
            ILineModuleDataFactory lineModuleDataFactory,
            ILineModuleDataSourceHelper lineModuleDataSourceHelper,
            IDcLinkDataSource dcLinkDataSource,
            GetLineModuleDetailsInput lineModuleDetailsInput,
            ISS_GetLineModuleDetails? getLineModuleDetails,
            IServiceBase<GetConfigurationInput, GetConfigurationResult>? getConfiguration,
            GetConfigurationInput getConfigInput,
            IConfigurationHelper configurationHelper,
            IFormatHelper formatHelper,
            ISizerStatusCalculationService statusCalculationService,
            IDownloadableDatasheet downloadalbleDatasheet,
            IUnitGlobalization unitGlobalization,
            ISizerLogging sizerLogging
            ) : base(formatHelper, statusCalculationService, sizerLogging)
        {
            _unitGlobalization = unitGlobalization;
            _lineModule = lineModule;
            _project = project;
            _lineModuleDataFactory = lineModuleDataFactory;
            _lineModuleDataSourceHelper = lineModuleDataSourceHelper;
            _dcLinkDataSource = dcLinkDataSource;
            _downloadableDatasheet = downloadalbleDatasheet;
            _configurationHelper = configurationHelper;
            // The details request is skipped only for an existing module whose construction type
            // is Unknown. A null module short-circuits the condition to true, so the request is
            // still made.
            if (lineModule is null || lineModule.GetTypeOfConstruction() != TypeOfConstruction.Unknown)
            {
                // RequestSync blocks until the result arrives. A null service leaves the field
                // null through the null-conditional call.
                _getLineModuleDetailsResult = getLineModuleDetails?.RequestSync(lineModuleDetailsInput);
            }
            // The configuration is requested whatever the module's construction type.
            // GetDetailsAndOptions later reads only this stored result.
            _getConfigServiceResult = getConfiguration?.RequestSync(getConfigInput);
        }

        public string GetAssignedControlUnitId()
        {
            // Yields null when no line module was supplied.
            return _lineModule?.GetAssignedControlUnitId();
        }

        /// <summary>
        /// Builds the prefix that marks parallel modules in article numbers and catalog values. For
        /// example, 3 parallel connections give "3x ", while 1 or fewer give an empty string, so a
        /// single module shows no prefix.
        /// </summary>
        private string GetMultiplierText()
        {
            var lineModulesCount = _lineModule.GetNumberOfParallelConnections();
            if (lineModulesCount <= 1)
            {
                return string.Empty;
            }
            return $"{lineModulesCount}x ";
        }

        public string GetLineModuleTextForCommonOverview()
        {
            // The product data is looked up by the selected base-type order number. An unknown or
            // empty number makes TryGetProductData fail, and the method then returns an empty
            // string.
            var _lineModuleDataHandler = _lineModuleDataFactory.GetLineModuleData();
            var orderNumber = _lineModule?.GetSelectedBaseTypeOrderNumber() ?? string.Empty;

            // A missing data source, or a null from it, falls back to the enum value 0 before the
            // cast.
            var powerCalcMethod = (PowerCalculationMethod)(_dcLinkDataSource?.GetPowerCalculationMethod() ?? 0);

            BaseLineModuleProductData lineModuleProductData;
            if (!_lineModuleDataHandler.TryGetProductData(orderNumber, out lineModuleProductData))
            {
                return string.Empty;
            }

            // Only TotalPowerRating gets its own text id. Every other calculation method,
            // including the 0 fallback, prints the paraxial text.
            var powerCalcText = powerCalcMethod == PowerCalculationMethod.TotalPowerRating
                ? "ID_DCLink_Power_Calculation_TotalPowerRating"
                : "ID_DCLink_Power_Calculation_ParaxialRating";

            // Rated and max power are formatted with a fixed 3 significant digits, not with the
            // product's own SigDigits.
            var overviewText = new StringBuilder()
                .Append($"{_lineModule?.Name} - {_lineModule?.GetSelectedBaseTypeProductFamily()} ")
                .Append($"{FormatHelper.GetTranslatedText(lineModuleProductData.GeneralData.LineModuleType.GetTextId())}, ")
                .Append($"{FormatHelper.GetTranslatedText(powerCalcText)}, ")
                .Append($"{FormatHelper.GetTranslatedText("ID_RatedPower")} ").Append($"{FormatHelper.FormatValueUnit(lineModuleProductData.ElectricalData.RatedPower.Value, 3, UnitGroupId.Power, UnitId.Watt)} ")
                .Append($"{FormatHelper.GetTranslatedText("ID_MaxPower")} ").Append($"{FormatHelper.FormatValueUnit(lineModuleProductData.ElectricalData.MaxPower.Value, 3, UnitGroupId.Power, UnitId.Watt)}");
            return overviewText.ToString();
        }

        public ConverterOverviewData? GetCombiOverviewDetails(string axisId)
        {
            // The validation result comes from the helper for this project and module. A null
            // result falls through the null-conditional below to a null return.
            var validationResult = _lineModuleDataSourceHelper.GetAxisValidationResult(_project, _lineModule);
            // Axes is enumerated as key/value pairs, so FirstOrDefault yields a default pair with a
            // null Key when no axis matches; the pair's Value is the converter result for that axis.
            var firstValue = validationResult?.Axes.FirstOrDefault(x => x.Key.AxisId == axisId);
            // A null Key means either no validation result or no axis with the requested id.
            // Either way there is no overview.
            if (firstValue?.Key is null)
            {
                return null;
            }

            var currentEntry = firstValue.Value.Key;
            var type = currentEntry.Type;
            var converterResult = firstValue.Value.Value;
            var axisRatedCurrent = converterResult.BaseTypeData.RatedCurrent;
            var axisRatedPower = converterResult.BaseTypeData.RatedPower;
            // The continuous actual current may be null. The utilization below then becomes null
            // as well.
            var axisXContActCurrent = converterResult.ActualCurrentsData.ContinuousCurrent;

            StringBuilder headerText = new StringBuilder()
                .Append($"{FormatHelper.GetTranslatedText("ID_PrintingNewGen_Overview_PowerUnit")}: ")
                .Append($"{_lineModule.GetSelectedBaseTypeProductFamily()}, ")
                .Append($"{FormatHelper.GetTranslatedText(type.GetTextId())}, ")
                .Append($"{FormatHelper.FormatValueUnit(axisRatedCurrent.Value, axisRatedCurrent.SigDigits, UnitGroupId.Current, UnitId.Ampere)} / ")
                .Append($"{FormatHelper.FormatValueUnit(axisRatedPower.Value, axisRatedPower.SigDigits, UnitGroupId.Power, UnitId.Watt)}");

            // The product image is taken from the product of type LineModule in the DC link that
            // holds this module's id. This needs GetDCLinkByDevice to find a DC link for the
            // module.
            ConverterOverviewData converterOverviewData = new()
            {
                HeaderText = headerText.ToString(),
                TableData = new PrintableTableGeneric<ConverterOverviewDataRow, UtilizationTableHeader>()
                {
                    Rows = new List<ConverterOverviewDataRow>(),
                    Headers = new UtilizationTableHeader()
                    {
                        Required = FormatHelper.GetTranslatedText("ID_Printing_Header_Required"),
                        Available = FormatHelper.GetTranslatedText("ID_Printing_Header_Available"),
                        Utilization = FormatHelper.GetTranslatedText("ID_Utilization"),
                    }
                },
                ProductImage = _lineModuleDataSourceHelper.GetProductImageForLineModule(
                        _project.GetDCLinkByDevice(_lineModule.Id).GetProduct(ProductType.LineModule, _lineModule.Id)),
                DatasheetLink = GetDatasheetLink()
            };

            var axisCurrent = converterResult.AdjustedData.AdjustedRatedCurrent;
            // Utilization is the actual continuous current as a percentage of the adjusted rated
            // current. For example, 30 A actual against 40 A adjusted gives 75. A zero adjusted
            // current or a null actual yields null instead of a division.
            var axisXContCurrentUtil = axisCurrent is not 0.0 && axisXContActCurrent is not null ? axisXContActCurrent / axisCurrent * 100 : null;
            converterOverviewData.TableData.Rows.Add(new ConverterOverviewDataRow(
                FormatHelper.GetTranslatedText("ID_ContinuousCurrent"),
                FormatHelper.FormatValueUnit(axisXContActCurrent, 0, UnitGroupId.Current, UnitId.Ampere),
                FormatHelper.FormatValueUnit(axisCurrent, 0, UnitGroupId.Current, UnitId.Ampere),
                FormatHelper.FormatValueUnit(axisXContCurrentUtil, 0, UnitGroupId.Relative, UnitId.Percentage)
                ));

            var axisMax = converterResult.AdjustedData.AdjustedMaxCurrent;
            var axisXMaxActCurrent = converterResult.ActualCurrentsData.MaxCurrent;
            // Same percentage for peak current. For example, 120 A actual against 160 A adjusted
            // max gives 75. Only a zero denominator is guarded here, and a null actual carries
            // through the arithmetic as null.
            var axisXMaxCurrentUtil = axisMax is not 0.0 ? axisXMaxActCurrent / axisMax * 100 : null;
            converterOverviewData.TableData.Rows.Add(new ConverterOverviewDataRow(
                FormatHelper.GetTranslatedText("ID_PeakCurrent"),
                FormatHelper.FormatValueUnit(converterResult.ActualCurrentsData.MaxCurrent, 0, UnitGroupId.Current, UnitId.Ampere),
                FormatHelper.FormatValueUnit(axisMax, 0, UnitGroupId.Current, UnitId.Ampere),
                FormatHelper.FormatValueUnit(axisXMaxCurrentUtil, 0, UnitGroupId.Relative, UnitId.Percentage)
                ));

            // Exactly one braking-resistor row is added. A custom resistor takes precedence over a
            // standard one, and a missing data source ends in the "ID_no" row.
            if (_dcLinkDataSource?.HasCustomBrakingResistor() == true)
            {
                converterOverviewData.TableData.Rows.Add(new ConverterOverviewDataRow(
                    FormatHelper.GetTranslatedText("ID_BrakingResistor"),
                    string.Empty,
                    FormatHelper.GetTranslatedText("ID_BrakingResistor_Custom"),
                    string.Empty
                    ));
            }
            else if (_dcLinkDataSource?.HasBrakingResistor() == true)
            {
                converterOverviewData.TableData.Rows.Add(new ConverterOverviewDataRow(
                    FormatHelper.GetTranslatedText("ID_BrakingResistor"),
                    string.Empty,
                    FormatHelper.GetTranslatedText("ID_yes"),
                    string.Empty
                    ));
            }
            else
            {
                converterOverviewData.TableData.Rows.Add(new ConverterOverviewDataRow(
                    FormatHelper.GetTranslatedText("ID_BrakingResistor"),
                    string.Empty,
                    FormatHelper.GetTranslatedText("ID_no"),
                    string.Empty
                    ));
            }

            return converterOverviewData;
        }

        public DatasheetObject GetDatasheetLink()
        {
            // Hyphens are added to the order number before the link is built. With no module or no
            // selected order number, the link is generated from an empty string.
            var orderNumber = ArticleWithQuantity.AddHyphens(_lineModule?.GetSelectedBaseTypeOrderNumber() ?? string.Empty);
            return new DatasheetObject
            {
                Text = FormatHelper.GetTranslatedText("Sizer_ID_DatasheetLink_Tooltip"),
                Url = _downloadableDatasheet.GenerateLink(orderNumber),
                Image = FormatHelper.GetImageToBytes("ID_icon_download")
            };
        }

        #region GetData

        /// <summary>
        /// Reuses the base labels and only replaces the device name and the detailed-information
        /// caption. A null from the base passes through unchanged.
        /// </summary>
        public override GeneralLabelsData? GetGeneralLabels(IReadOnlyAccessor accessor)
        {
            var generalLabelsData = base.GetGeneralLabels(accessor);
            if (generalLabelsData is null) { return null; }

            generalLabelsData.DeviceNameText = FormatHelper.GetTranslatedText("ID_LineModule");
            generalLabelsData.DetailedInformationText = FormatHelper.GetTranslatedText("Sizer_ID_Printing_LineModule_Data");
            return generalLabelsData;
        }

        public TypeDescriptionData? GetTypeDescription(IReadOnlyAccessor accessor)
        {
            // The accessor is only type-checked as a device. The printed data comes from the
            // stored line module.
            if (accessor is not IReadOnlyDevice device)
            {
                return null;
            }

            try
            {
                // Any null met along the chain, such as a missing line module or product-data
                // section, ends in the catch and a null result.
                var _lineModuleDataHandler = _lineModuleDataFactory.GetLineModuleData();
                var orderNumber = _lineModule.GetSelectedBaseTypeOrderNumber() ?? string.Empty;

                if (!_lineModuleDataHandler.TryGetProductData(orderNumber, out var lineModuleProductData))
                {
                    return null;
                }

                // Unlike the common overview, rated power here uses the product's own significant
                // digits, and the type uses the full text id.
                return new TypeDescriptionData
                {
                    HeaderText = FormatHelper.GetTranslatedText("ID_Printing_TypeDescription") + ":",
                    TypeDescription = new StringBuilder()
                        .Append($"{_lineModule.GetSelectedBaseTypeProductFamily()}, ")
                        .Append($"{FormatHelper.GetTranslatedText(lineModuleProductData.GeneralData.LineModuleType.GetFullTextId())}, ")
                        .Append($"{FormatHelper.GetTranslatedText("ID_RatedPower")} ")
                        .Append($"{FormatHelper.FormatValueUnit(lineModuleProductData.ElectricalData.RatedPower.Value, lineModuleProductData.ElectricalData.RatedPower.SigDigits, UnitGroupId.Power, UnitId.Watt)}")
                        .ToString(),
                };
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a one-entry table. Its key is an empty string and its value is the primary
        /// line-module article number, or "ID_NotAvailable".
        /// </summary>
        public TableData? GetArticleNumbers(IReadOnlyAccessor accessor)
        {
            if (accessor is not IReadOnlyDevice device)
            {
                return null;
            }

            var tableDataResult = new TableData
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_ArticleNumbers") + ":",
                DataDictionary = new Dictionary<string, string>(2)
            };
            try
            {
                string lineModuleText = string.Empty;
                // Takes the first article whose "isPrimaryArticle" property is "1" from all
                // containers of type "LineModule". Containers and articles are scanned in their
                // given order.
                var lineModuleMlfb = device.GetContainers()
                    .Where(x => x.ContainerType == "LineModule")
                    .SelectMany(x => x.GetArticles())
                    .FirstOrDefault(x => x.GetProperty("isPrimaryArticle") == "1")?.Mlfb;

                if (string.IsNullOrEmpty(lineModuleMlfb))
                {
                    tableDataResult.DataDictionary.Add(lineModuleText, FormatHelper.GetTranslatedText("ID_NotAvailable"));
                }
                else tableDataResult.DataDictionary.Add(lineModuleText, GetMultiplierText() + lineModuleMlfb);
            }
            catch (NullReferenceException)
            {
                return null;
            }

            return tableDataResult;
        }

        public CatalogData? GetCatalogData(IReadOnlyAccessor accessor)
        {
            // Non-device accessors and modules without a selected order number get no catalog
            // section at all. An unknown order number gets rows marked not available.
            if (accessor is not IReadOnlyDevice device || string.IsNullOrEmpty(_lineModule.GetSelectedBaseTypeOrderNumber()))
            {
                return null;
            }

            var dcLinkModelId = _project.GetDCLinkByDevice(_lineModule.Id).Id;

            var _lineModuleDataHandler = _lineModuleDataFactory.GetLineModuleData();
            var orderNumber = _lineModule?.GetSelectedBaseTypeOrderNumber() ?? string.Empty;
            var parallelismCount = _lineModule!.GetNumberOfParallelConnections();

            var powerCalcMethod = (PowerCalculationMethod)(_dcLinkDataSource?.GetPowerCalculationMethod() ?? 0);

            bool valuesAvailable = _lineModuleDataHandler.TryGetProductData(orderNumber, out var lineModuleProductData);
            CatalogData catalogData = new()
            {
                HeaderText = FormatHelper.GetTranslatedText("Sizer_ID_Printing_LineModule_Data"),
                DataRows = new List<CatalogDataRow>(4)
            };

            // Without product data, both power rows are still printed with "ID_NotAvailable", so
            // the section keeps its shape.
            if (!valuesAvailable)
            {
                catalogData.DataRows.Add(new CatalogDataRow(
                    FormatHelper.GetTranslatedText("ID_RatedPower"),
                    FormatHelper.GetTranslatedText("ID_NotAvailable"),
                    ""
                    ));

                catalogData.DataRows.Add(new CatalogDataRow(
                    FormatHelper.GetTranslatedText("ID_MaxPower"),
                    FormatHelper.GetTranslatedText("ID_NotAvailable"),
                    ""
                    ));

                return catalogData;
            }

            try
            {
                // The printed power is the single product's rating from the product data,
                // formatted through NumericOutputValue. The multiplier prefix only marks how many
                // modules run in parallel and does not scale the value.
                catalogData.DataRows.Add(new CatalogDataRow(
                    FormatHelper.GetTranslatedText("ID_RatedPower"),
                    GetMultiplierText() + FormatHelper.FormatValueUnit(new NumericOutputValue(lineModuleProductData.ElectricalData.RatedPower, UnitGroupId.Power)),
                    ""
                    ));

                catalogData.DataRows.Add(new CatalogDataRow(
                    FormatHelper.GetTranslatedText("ID_MaxPower"),
                    GetMultiplierText() + FormatHelper.FormatValueUnit(new NumericOutputValue(lineModuleProductData.ElectricalData.MaxPower, UnitGroupId.Power)),
                    ""
                    ));
            }
            catch (NullReferenceException)
            {
                return null;
            }

            return catalogData;
        }

        public DataRowList<UtilizationDataRow>? GetUtilizationData(IReadOnlyAccessor accessor)
        {
            if (accessor is not IReadOnlyDevice device || string.IsNullOrEmpty(_lineModule.GetSelectedBaseTypeOrderNumber()))
            {
                return null;
            }

            var textNotAvailable = FormatHelper.GetTranslatedText("ID_NotAvailable");
            // The first data row holds the column captions (actual, limit, unit), so the real
            // values start at the second row.
            DataRowList<UtilizationDataRow> utilizationDataRows = new DataRowList<UtilizationDataRow>
            {
                HeaderText = FormatHelper.GetTranslatedText("Sizer_ID_LineModule_Utilization"),
                DataRows = new List<UtilizationDataRow>
                {
                    new UtilizationDataRow(string.Empty, FormatHelper.GetTranslatedText("ID_Actual"), FormatHelper.GetTranslatedText("ID_Limit"), FormatHelper.GetTranslatedText("ID_Unit"))
                }
            };

            var _lineModuleDataHandler = _lineModuleDataFactory.GetLineModuleData();
            var orderNumber = _lineModule.GetSelectedBaseTypeOrderNumber() ?? string.Empty;

            bool valueAvailable = _lineModuleDataHandler.TryGetProductData(orderNumber, out var lineModuleProductData);
            // The cast yields null when the module's validation result is of another type. The
            // status icons then fall back to Ok.
            var validationResult = _lineModule.GetValidationResult() as ValidateLineModuleResult;

            // Missing product data gives two placeholder rows with every column set to
            // "ID_NotAvailable".
            if (!valueAvailable)
            {
                utilizationDataRows.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_ContinuousPowerUtilization"), textNotAvailable, textNotAvailable, textNotAvailable));
                utilizationDataRows.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_MaxPowerUtilization"), textNotAvailable, textNotAvailable, textNotAvailable));
                return utilizationDataRows;
            }
            try
            {
                utilizationDataRows.DataRows.Add(new()
                {
                    Name = FormatHelper.GetTranslatedText("ID_ContinuousCurrentUtilization"),
                    ActualValue = FormatValueWithLimit(_getLineModuleDetailsResult?.BaseTypeData.DimensioningResults?.ThermalUtilization),
                    LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(100.0, UnitGroupId.Relative)),
                    Unit = FormatHelper.GetTranslatedText(_unitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Relative)),
                    StatusIcon = FormatHelper.RenderToByteArray(() => FormatHelper.GetIcon(validationResult?.DimensioningStatus?.Power.Ok_LineModule_Power_Thermal_Utilization ?? ValidationResult.Ok))
                });

                utilizationDataRows.DataRows.Add(new()
                {
                    Name = FormatHelper.GetTranslatedText("ID_MaxCurrentUtilization"),
                    ActualValue = FormatValueWithLimit(_getLineModuleDetailsResult?.BaseTypeData.DimensioningResults?.MaxUtilization),
                    LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(100.0, UnitGroupId.Relative)),
                    Unit = FormatHelper.GetTranslatedText(_unitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Relative)),
                    StatusIcon = FormatHelper.RenderToByteArray(() => FormatHelper.GetIcon(validationResult?.DimensioningStatus?.Power.Ok_LineModule_Power_Max_Utilization ?? ValidationResult.Ok))
                });
            }
            catch (NullReferenceException)
            {
                return null;
            }

            return utilizationDataRows;
        }

        public DetailsAndOptionsData? GetDetailsAndOptions(IReadOnlyAccessor accessor)
        {
            if (accessor is not IReadOnlyDevice device || string.IsNullOrEmpty(_lineModule.GetSelectedBaseTypeOrderNumber()))
            {
                return null;
            }

            try
            {
                // Reads only the configuration fetched in the constructor. Without it, no options
                // section is produced.
                if (_getConfigServiceResult?.Configuration is null) return null;

                DetailsAndOptionsData detailsAndOptionsData = new()
                {
                    HeaderText = FormatHelper.GetTranslatedText("Sizer_ID_LineModule_Configuration"),
                    OptionWMlfbs = new List<Option>(),
                };
                // The option list is built by the configuration helper from the stored
                // configuration's option collection.
                detailsAndOptionsData.OptionWMlfbs.AddRange(_configurationHelper.GetOptionMlfbsFromOptionCollection(_getConfigServiceResult.Configuration));

                return detailsAndOptionsData;
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike the other getters, this one returns an empty byte array rather than null when the
        /// accessor is not a device or no order number is selected.
        /// </summary>
        public byte[]? GetProductImage(IReadOnlyAccessor accessor)
        {
            if (accessor is not IReadOnlyDevice device || string.IsNullOrEmpty(_lineModule.GetSelectedBaseTypeOrderNumber()))
            {
                return Array.Empty<byte>();
            }

            // Uses the same DC-link product lookup as GetCombiOverviewDetails, so it also depends
            // on the module's DC link being found.
            return _lineModuleDataSourceHelper.GetProductImageForLineModule(
                _project.GetDCLinkByDevice(_lineModule.Id).GetProduct(ProductType.LineModule, _lineModule.Id));
        }

        /// <summary>
        /// A null value prints "ID_NotAvailable". Otherwise the formatter gets a threshold of 0.01
        /// and the text "&lt; " plus that threshold written in the current culture, for example
        /// "&lt; 0,01" under a culture with a decimal comma. The unit group is left at its default
        /// value.
        /// </summary>
        private string FormatValueWithLimit(double? value)
        {
            const double limit = 0.01;
            return value == null ? FormatHelper.GetTranslatedText("ID_NotAvailable") : FormatHelper.FormatValueUnit(new NumericOutputValue(value, default(UnitGroupId), "< " + limit.ToString(FormatHelper.CurrentCulture)), limit);
        }

        #endregion GetData


        /// <summary>
        /// The explicit interface implementation forwards to the base class, so calls through
        /// IBaseDataSource get the base properties table unchanged.
        /// </summary>
        TableData? IBaseDataSource.GetPropertiesData(IReadOnlyAccessor accessor)
        {
            return base.GetPropertiesData(accessor);
        }

        /// <summary>
        /// The overall state also comes straight from the base implementation, with no
        /// line-module-specific logic.
        /// </summary>
        OverallState IBaseDataSource.GetOverallState(IReadOnlyAccessor accessor)
        {
            return base.GetOverallState(accessor);
        }
    }
}
