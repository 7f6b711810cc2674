/*
 * Builds the localized article text that the order list shows for a frequency converter axis. The
 * two public entry points choose a route by article type. Primary products go through the
 * order-list data service, using either the product selected on the axis or a database lookup by
 * order number. Additional products are looked up among the secondary order numbers that the
 * configuration engine returns. Every primary route ends in the overload that takes a
 * GetFreqConvData4OrderListResult. That overload assembles the text from translated parts and logs
 * it when a logger was supplied.
 */
using System.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvData4OrderList;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;

public class FreqConvOrderListHelper
{
    /// <summary>
    /// Created once for the type and shared by all calls; it is used only to scale the rated power
    /// to a display unit.
    /// </summary>
    private static readonly IUnitGlobalization UnitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();

    /// <summary>
    /// A logger is created only when logging is enabled, so every later LogIfNeeded call does
    /// nothing otherwise. Primary products are described from the converter selected on the axis
    /// and additional products from the configuration engine; any other article type yields an
    /// empty string.
    /// </summary>
    public static string GetArticleDescription4FreqConv(IReadOnlyAxis readOnlyAxis, ArticleType articleType,
        ISS_GetFreqConvData4OrderList getFreqConvData4OrderList, IConfigInputBuilderFactory configInputBuilderFactory,
        string articleOrderNumber, IConfigurator configurator,
        ISizerGlobalization sizerGlobalization, ISizerLogging sizerLogging, bool isLoggingEnabled, CultureInfo cultureInfo)
    {
        ISizerLogger? logger = isLoggingEnabled ? sizerLogging.GetLogger(nameof(FreqConvOrderListHelper)) : null;

        switch (articleType)
        {
            case ArticleType.PrimaryProduct:
                return GetArticleDescription4FreqConv(getFreqConvData4OrderList, configInputBuilderFactory, readOnlyAxis,
                    sizerGlobalization, cultureInfo, logger);
            case ArticleType.AdditionalProduct:
                return GetArticleDescription4AdditionalProduct(articleOrderNumber, readOnlyAxis, configurator,
                    configInputBuilderFactory, cultureInfo, logger);
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Differs from the overload above only for primary products, whose description is derived from
    /// articleOrderNumber through the database instead of from the axis's current selection.
    /// </summary>
    public static string GetArticleDescription4DriveSystemInverter(IReadOnlyAxis readOnlyAxis, ArticleType articleType,
        ISS_GetFreqConvData4OrderList getFreqConvData4OrderList, IConfigInputBuilderFactory configInputBuilderFactory,
        IDBAdapterForFreqConv dbAdapterForFreqConv,
        string articleOrderNumber, IConfigurator configurator,
        ISizerGlobalization sizerGlobalization, ISizerLogging sizerLogging, bool isLoggingEnabled, CultureInfo cultureInfo)
    {
        ISizerLogger? logger = isLoggingEnabled ? sizerLogging.GetLogger(nameof(FreqConvOrderListHelper)) : null;

        switch (articleType)
        {
            case ArticleType.PrimaryProduct:
                return GetArticleDescription4FreqConvFromOrderNumber(articleOrderNumber,
                    getFreqConvData4OrderList, dbAdapterForFreqConv,
                    sizerGlobalization, cultureInfo, logger);
            case ArticleType.AdditionalProduct:
                return GetArticleDescription4AdditionalProduct(articleOrderNumber, readOnlyAxis, configurator,
                    configInputBuilderFactory, cultureInfo, logger);
            default:
                return string.Empty;
        }
    }

    public static string GetArticleDescription4FreqConv(ISS_GetFreqConvData4OrderList getFreqConvData4OrderList,
        IConfigInputBuilderFactory configInputBuilderFactory, IReadOnlyAxis readOnlyAxis,
        ISizerGlobalization sizerGlobalization, CultureInfo cultureInfo, ISizerLogger? sizerLogger = null)
    {
        // The builder may be missing; then configInput is null and the service request below
        // receives a null context and null order numbers instead of failing here.
        ConfigInput? configInput = configInputBuilderFactory
            .GetFreqConvInputBuilder(readOnlyAxis.Id, null, cultureInfo)?
            .CreateConfigInput();

        GetFreqConvData4OrderListInput stateInput =
            new GetFreqConvData4OrderListInput(readOnlyAxis.GetFrequencyConverter().GetSelectedProductId(), cultureInfo,
                configInput?.ConfigContext, configInput?.OrderNumbers);
        GetFreqConvData4OrderListResult result = getFreqConvData4OrderList.RequestSync(stateInput);

        return GetArticleDescription4FreqConv(result, sizerGlobalization, cultureInfo, sizerLogger);
    }

    public static string GetArticleDescription4FreqConvFromOrderNumber(string inverterOrderNumber,
        ISS_GetFreqConvData4OrderList getFreqConvData4OrderList, IDBAdapterForFreqConv dbAdapterForFreqConv,
        ISizerGlobalization sizerGlobalization, CultureInfo cultureInfo, ISizerLogger? sizerLogger = null)
    {
        // Hyphens are stripped only for the database lookup, while the unmodified
        // inverterOrderNumber goes into OrderNumbers below. A null adapter, a null order number or
        // an unknown converter all end in a null return.
        var converter = dbAdapterForFreqConv?.GetConverter(inverterOrderNumber?.Replace("-", ""));
        if (converter is null)
        {
            return null;
        }

        int? seriesId = converter.GeneralData?.SeriesId;
        // Starts from an empty context and adds the series ID only when the database record has
        // one, so the service sees no SeriesID key rather than a default value.
        var configContext = new ConfigContext(new Dictionary<string, object>());
        if (seriesId.HasValue)
        {
            configContext.ContextDictionary.Add(ConfigContextList.SeriesID, seriesId.Value);
        }

        // Missing general or environmental data falls back to defaults: series ID 0, air cooled,
        // IP 0 and zero mains phases.
        var getFreqConvData4OrderListInput = new GetFreqConvData4OrderListInput(
            new FreqConvProductId(
                converter.GeneralData?.OrderNumber,
                converter.GeneralData?.SeriesId ?? 0,
                converter.GeneralData?.Series,
                converter.GeneralData?.ShortOptions,
                converter.GeneralData?.CoolingMethod ?? CoolingMethod.AirCooled,
                converter.GeneralData?.IpProtection ?? 0,
                converter.EnvironmentalConstraints?.MainsPhases ?? 0,
                converter.ElectricalData?.MainsFrequency,
                converter.ElectricalData!.ReferenceVoltage),
            cultureInfo,
            configContext,
            new OrderNumbers(inverterOrderNumber, null, null));
        GetFreqConvData4OrderListResult
            getFreqConvData4OrderListResult = getFreqConvData4OrderList.RequestSync(getFreqConvData4OrderListInput);
        return GetArticleDescription4FreqConv(getFreqConvData4OrderListResult, sizerGlobalization, cultureInfo,
            sizerLogger);
    }

    public static string GetArticleDescription4FreqConv(FreqConvBasetypeData? freqConvBaseTypeData,
        ISizerGlobalization sizerGlobalization, CultureInfo cultureInfo, ISizerLogger? sizerLogger = null)
    {
        // Repackages the base-type data as a service result carrying the five fields the formatter
        // reads, so base-type data and service results share one text format; null input gives an
        // empty string.
        return freqConvBaseTypeData is null
            ? string.Empty
            : GetArticleDescription4FreqConv(new GetFreqConvData4OrderListResult(freqConvBaseTypeData.Series,
                    freqConvBaseTypeData.SeriesDescription, freqConvBaseTypeData.TypeOfConstruction,
                    freqConvBaseTypeData.RatedPower,
                    freqConvBaseTypeData.FrameSize),
                sizerGlobalization, cultureInfo, sizerLogger);
    }

    public static string GetArticleDescription4FreqConv(GetFreqConvData4OrderListResult getFreqConvData4OrderListResult,
        ISizerGlobalization sizerGlobalization, CultureInfo cultureInfo, ISizerLogger? sizerLogger = null)
    {
        string articleText;
        // An invalid result produces empty text. A valid result that is not in the database
        // produces only the translated not-available message, with no product details.
        if (getFreqConvData4OrderListResult.IsResultValid)
        {
            if (!getFreqConvData4OrderListResult.IsAvailableInDb)
            {
                articleText = sizerGlobalization.GetTranslatedText("ID_Product_Not_Available", cultureInfo, true);
            }
            else
            {
                // Series and series description are held as text keys and translated for the
                // requested culture.
                string series = sizerGlobalization.GetTranslatedText(getFreqConvData4OrderListResult.Series,
                    cultureInfo, true);
                string seriesDescription = sizerGlobalization.GetTranslatedText(
                    getFreqConvData4OrderListResult.SeriesDescription, cultureInfo, true);
                string typeOfConstruction = string.Empty;
                // The construction type is appended only when it is not Unknown, and the enum
                // member name is used as the translation key. The leading comma is part of the
                // value, so an unknown type leaves no extra separator.
                if (getFreqConvData4OrderListResult.TypeOfConstruction != TypeOfConstruction.Unknown)
                {
                    typeOfConstruction = ", " + sizerGlobalization.GetTranslatedText(
                        getFreqConvData4OrderListResult.TypeOfConstruction.ToString(),
                        cultureInfo, true);
                }

                string ratedPower = "";

                if (getFreqConvData4OrderListResult.RatedPower is not null)
                {
                    // Rated power becomes the translated label, the value scaled by the unit
                    // globalization, and the translated unit text, separated by single spaces.
                    ratedPower = sizerGlobalization.GetTranslatedText("ID_RatedPower", cultureInfo, true);
                    var (ratedPowerValue, powerUnitText) =
                        UnitGlobalization.ConvertValueToOptimalUnit(
                            getFreqConvData4OrderListResult.RatedPower.Value,
                            UnitGroupId.Power);
                    string powerUnitTypeKey = sizerGlobalization.GetTranslatedText(powerUnitText,
                        cultureInfo, true);
                    ratedPower = $"{ratedPower} {ratedPowerValue} {powerUnitTypeKey}";
                }

                string frameSize = "";
                // Frame size is left out when null or empty; otherwise it is appended as a comma,
                // the translated label, a space and the raw frame size.
                if (!string.IsNullOrEmpty(getFreqConvData4OrderListResult.FrameSize))
                {
                    frameSize = ", " + sizerGlobalization.GetTranslatedText("ID_Framesize", cultureInfo, true) + " " +
                                getFreqConvData4OrderListResult.FrameSize;
                }

                // The parts come in the order series, description, frame size, construction, rated
                // power. For example, series S, description D, frame size FSB and construction C
                // give "S, D, <frame size label> FSB, C, " followed by the rated power part.
                articleText = series + ", " + seriesDescription + frameSize + typeOfConstruction + ", " + ratedPower;
            }
        }
        else
        {
            articleText = "";
        }

        // Reached from every branch, including the empty-text one.
        LogIfNeeded(sizerLogger, $"ArticleText - {articleText}");
        return articleText;
    }

    /// <summary>
    /// Returns an empty string when the axis or the builder factory is null. Returns null when the
    /// configurator is null, the configuration has no order numbers, or no secondary order number
    /// matches.
    /// </summary>
    public static string? GetArticleDescription4AdditionalProduct(string orderNumber, IReadOnlyAxis axis,
        IConfigurator configurator,
        IConfigInputBuilderFactory configInputBuilderFactory, CultureInfo cultureInfo,
        ISizerLogger? sizerLogger = null)
    {
        if (axis is null || configInputBuilderFactory is null)
        {
            return string.Empty;
        }

        ConfigInput? configInput =
            configInputBuilderFactory.GetFreqConvInputBuilder(axis.Id, null, cultureInfo)?.CreateConfigInput();

        IConfiguration configuration;
        // The token source lives only for the synchronous GetConfiguration call and is disposed
        // right after it; nothing in this method cancels it.
        using (var cancellationTokenSource = new CancellationTokenSource())
        {
            configuration = configurator?
                .GetConfiguration(configInput?.OrderNumbers, configInput?.ConfigContext, cultureInfo,
                    cancellationTokenSource.Token);
        }

        // The order number is normalized with RemoveHyphens before the exact, case-sensitive
        // comparison below, and the first matching secondary order number supplies the article
        // text.
        orderNumber = ArticleWithQuantity.RemoveHyphens(orderNumber);
        string? articleDescription = configuration?.OrderNumbers?.SecondaryOrderNumbers
            .FirstOrDefault(o => o.OrderNumber.Equals(orderNumber))?.ArticleText;

        // Logs the normalized order number, not the one the caller passed in.
        LogIfNeeded(sizerLogger, $"ArticleText - Additional product ({orderNumber}) (ConfigEngine) - {articleDescription}");

        return articleDescription;
    }

    /// <summary>
    /// Keeps the null check for the optional logger in one place, so callers can pass null freely.
    /// </summary>
    private static void LogIfNeeded(ISizerLogger? sizerLogger, string message)
    {
        if (sizerLogger is not null)
        {
            sizerLogger.Info(message);
        }
    }
}
