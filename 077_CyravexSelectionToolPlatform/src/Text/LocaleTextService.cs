/*
 * Resolves localized text by id and culture from three sources in turn: start-page carousel texts,
 * application database texts, then plugin texts. If none of them has the text, the id itself is
 * returned. The carousel texts are loaded once in the constructor into a cache keyed by text id
 * and two-letter language.
 */
using System.Globalization;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects.StartPages;
using Cyravex.Business;
using Cyravex.Cache;
using Cyravex.Plugin;
using Cyravex.Shared;

namespace Cyravex.SelectionTool.Platform.Text;

internal class LocaleTextService : ILocaleTextService
{
    /// <summary>
    /// Starts empty so lookups still work, and simply miss, when the start page service returns no
    /// carousel.
    /// </summary>
    private Cache<TwinKey, string> _externalMediaCache = new();
    private readonly IApplicationDatabaseService _applicationDatabaseService;
    private readonly IStartPageService _startPageService;
    private readonly IPluginTextProvider _pluginTextProvider;

    public LocaleTextService(IPluginTextProvider pluginTextProvider, IApplicationDatabaseService applicationDatabaseService, IStartPageService startPageService)
    {
        _pluginTextProvider = pluginTextProvider;
        _applicationDatabaseService = applicationDatabaseService;
        _startPageService = startPageService;
        LoadMediaInformations();
    }

    private string GetExternalMediaText(string textId, CultureInfo cultureInfo)
    {
        var key = new TwinKey(textId, cultureInfo.TwoLetterISOLanguageName);
        if (_externalMediaCache.ContainsKey(key))
        {
            return _externalMediaCache.GetKeyValue(key);
        }

        // Fallback order: for "fr" the cache is tried for fr, then en, then de; for "en" it is
        // tried for en, then de twice.
        key = cultureInfo.TwoLetterISOLanguageName != "en" ? new TwinKey(textId, "en") : new TwinKey(textId, "de");
        if (_externalMediaCache.ContainsKey(key))
        {
            return _externalMediaCache.GetKeyValue(key);
        }

        key =new TwinKey(textId, "de");
        if (_externalMediaCache.ContainsKey(key))
        {
            return _externalMediaCache.GetKeyValue(key);
        }

        return null;
    }
    
    public string GetText(string textId, CultureInfo cultureInfo, EditionsFilterMode editionsFilterMode = EditionsFilterMode.Use)
    {
        var externalMediaText = GetExternalMediaText(textId, cultureInfo);
        if (!string.IsNullOrEmpty(externalMediaText))
        {
            return externalMediaText;
        }

        var applicationText = _applicationDatabaseService.GetApplicationText(textId, cultureInfo);
        // A database result equal to the id is treated as missing, so the plugin texts still get a
        // chance.
        if (!string.IsNullOrEmpty(applicationText) && !applicationText.Equals(textId))
        {
            return applicationText;
        }

        var pluginJson = _pluginTextProvider.GetText(textId, cultureInfo);
        if (!string.IsNullOrEmpty(pluginJson))
        {
            return pluginJson;
        }

        // Returning the id rather than null lets callers always display something.
        return textId;
    }

    private void LoadMediaInformations()
    {
        var startPagesCarousel = _startPageService.GetStartPagesCarousel();
        if (startPagesCarousel == null)
        {
            return;
        }
        _externalMediaCache = new Cache<TwinKey, string>();
        foreach (var localizedText in startPagesCarousel.Texts)
        {
            // Entries with no language or no value are skipped, so they cannot hide a database or
            // plugin text.
            if (!string.IsNullOrEmpty(localizedText.Language) && !string.IsNullOrEmpty(localizedText.Value))
            {
                _externalMediaCache.Add(new TwinKey(localizedText.Id, localizedText.Language), localizedText.Value);
            }
        }
    }
}
