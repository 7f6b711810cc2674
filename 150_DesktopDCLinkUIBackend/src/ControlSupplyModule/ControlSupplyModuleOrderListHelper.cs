/*
 * Builds the article text for the default Csm record by joining its translated series name and
 * product description with a comma, or uses a translated not-available text when no record exists.
 * It logs the result only when logging is enabled.
 */
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Siemens.Sizer.Logging.Interfaces;
using System.Globalization;

namespace Desktop.DCLink.UI.Backend.ControlSupplyModule;

public static class ControlSupplyModuleOrderListHelper
{
    public static string GetArticleDescriptionForCsm(
        IDbAdapterForCsm? dbAdapterForCsm,
        ISizerGlobalization? sizerGlobalization,
        ISizerLogging? sizerLogging,
        bool isLoggingEnabled,
        CultureInfo cultureInfo)
    {
        // The logger is fetched only when isLoggingEnabled is true. Otherwise log stays null and
        // LogIfNeeded does nothing.
        var log = isLoggingEnabled ? sizerLogging?.GetLogger(nameof(ControlSupplyModuleOrderListHelper)) : null;

        var csmData = dbAdapterForCsm?.GetDefaultCsmData();
        string articleText;
        if (csmData != null)
        {
            var seriesName = sizerGlobalization?.GetTranslatedText(csmData.SeriesName, cultureInfo, true);
            var productDescription = sizerGlobalization?.GetTranslatedText(csmData.ProductDescription, cultureInfo, true);
            // A null sizerGlobalization makes both values null, so the method returns an empty
            // string and skips logging.
            if (seriesName == null || productDescription == null)
            {
                return string.Empty;
            }

            // For example, series "A" and description "B" give "A, B".
            articleText = $"{seriesName}, {productDescription}";
        }
        else
        {
            // With no translator the text falls back to empty, but it is still logged.
            articleText = sizerGlobalization?.GetTranslatedText("ID_Product_Not_Available", cultureInfo, true) ?? string.Empty;
        }

        LogIfNeeded(log, $"ArticleText - {articleText}");

        return articleText;
    }

    private static void LogIfNeeded(ISizerLogger? sizerLogger, string message)
    {
        sizerLogger?.Info(message);
    }
}
