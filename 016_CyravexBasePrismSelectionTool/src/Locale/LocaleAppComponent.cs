/*
 * Keeps the application's UI culture in step with the language stored in app settings, allowing
 * only supported cultures and switching to the fallback culture otherwise. The CurrentCulture
 * getter re-reads the settings on every call. The setter raises CultureChanging, writes the
 * two-letter name back to settings, raises CultureChanged and then sets
 * CultureInfo.CurrentUICulture. The constructor chooses the first culture from the saved setting
 * or from the system culture. A separate preview culture is kept beside it, and both are saved to
 * and restored from JSON by the state methods.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Settings;
using Cyravex.Logging;

namespace Cyravex.Base.Prism.SelectionTool.Locale;

public class LocaleAppComponent : ILocaleAppComponent, IStateSerializable
{
    private readonly IAppSettings _appSettings;
    private CultureInfo _currentCulture;
    private CultureInfo _currentCulturePreview;

    public LocaleAppComponent(IAppSettings appSettings)
    {
        _appSettings = appSettings;
        SetCurrentCultureFromSystem();
    }

    private void RaiseCultureChanged(CultureInfo culture)
    {
        CultureChanged?.Invoke(this, new CultureEventArgs(culture));
    }

    private void RaiseCultureChanging(CultureInfo culture)
    {
        CultureChanging?.Invoke(this, new CultureEventArgs(culture));
    }

    public event EventHandler<CultureEventArgs> CultureChanged;
    public event EventHandler<CultureEventArgs> CultureChanging;

    public CultureInfo CurrentCulture
    {
        get
        {
            if(_appSettings is null)
            {
                return FallbackCulture;
            }
            string settingsLanguage = _appSettings.Language;
            // Matches the settings language against the supported cultures by two-letter ISO name,
            // and takes the first supported culture when none match (null if the list is empty).
            // The getter also overwrites _currentCulture, so each read resynchronises that field
            // with the settings.
            _currentCulture = SupportedCultures.FirstOrDefault(culture => culture.TwoLetterISOLanguageName == settingsLanguage) ?? SupportedCultures.FirstOrDefault();
            return _currentCulture;
        }

        set
        {
            if (value is null)
            {
                return;
            }

            // Reading the getter here refreshes _currentCulture from settings, so the no-change
            // checks below compare against the stored language and not a stale field.
            CultureInfo oldCulture = CurrentCulture;
            bool useFallbackCulture = false;

            // Only the language part counts: a requested "de-AT" is accepted if any supported
            // culture has the two-letter name "de", and the requested instance itself is stored.
            if(SupportedCultures.Any(l => l.TwoLetterISOLanguageName == value.TwoLetterISOLanguageName))
            {
                if(_currentCulture == value)
                {
                    return;
                }

                RaiseCultureChanging(value);
                _currentCulture = value;
                _appSettings.Language = value.TwoLetterISOLanguageName;
                RaiseCultureChanged(_currentCulture);
            }
            else
            {
                // The requested language is not supported, so the fallback culture is applied; if
                // it is already current, nothing happens and no events fire.
                CultureInfo fallbackCulture = FallbackCulture;
                if (_currentCulture == fallbackCulture)
                {
                    return;
                }

                useFallbackCulture = true;
                RaiseCultureChanging(FallbackCulture);
                _currentCulture = FallbackCulture;
                _appSettings.Language = fallbackCulture.TwoLetterISOLanguageName;
                RaiseCultureChanged(_currentCulture);
            }

            // Reached only after a real change, because both no-change paths return early. The log
            // shows the requested language even when the fallback was applied.
            CultureInfo.CurrentUICulture = _currentCulture;
            GLog.Info(this, $"CultureChanged: {oldCulture?.TwoLetterISOLanguageName} -> {value.TwoLetterISOLanguageName} {(useFallbackCulture ? "use fallback culture)" : string.Empty)}");
        }
    }

    public CultureInfo CurrentCulturePreview 
    { 
        get => _currentCulturePreview;
        // Unlike CurrentCulture, this has no equality check and does not touch CurrentUICulture.
        // Every non-null assignment stores the display name in settings and raises CultureChanged
        // with the preview culture.
        set
        {
            if (value is null)
            {
                return;
            }

            _currentCulturePreview = value;
            _appSettings.LanguagePreview = value.DisplayName;
            RaiseCultureChanged(_currentCulturePreview);
        }
    } 

    public CultureInfo FallbackCulture
    {
        get
        {
            return Base.Globalization.SupportedCultures.FallbackCulture;
        }
    }
    
    public IEnumerable<CultureInfo> InstalledCultures
    {
        get
        {
            // Lists the cultures installed in the operating system, which are not limited to the
            // supported set.
            return CultureInfo.GetCultures(CultureTypes.InstalledWin32Cultures);
        }
    }

    /// <summary>
    /// Uses the saved settings language if it is supported, otherwise the system culture; the
    /// setter then maps an unsupported system language to the fallback. Example: setting empty,
    /// system "fr-FR", "fr" not supported → fallback culture.
    /// </summary>
    public void SetCurrentCultureFromSystem()
    {
        AddDeviceIdToLog();
        GLog.Info(this, $"System culture is '{CultureInfo.CurrentCulture}', UI culture is '{CultureInfo.CurrentUICulture}'");

        string appSettingsLanguage = _appSettings.Language;
        CultureInfo currentCulture = SupportedCultures.FirstOrDefault(c => c.TwoLetterISOLanguageName == appSettingsLanguage);

        if (currentCulture is null)
        {
            currentCulture = CultureInfo.CurrentCulture;
            GLog.Info("Culture 'not set' => Fallback to System culture '" + currentCulture.TwoLetterISOLanguageName + "'", this);
        }

        CurrentCulture = currentCulture;
    }

    private void AddDeviceIdToLog()
    {
        GLog.Info("DeviceId: " + _appSettings.DeviceId, this);
    }

    public IEnumerable<CultureInfo> SupportedCultures
    {
        get { return Base.Globalization.SupportedCultures.GetAll();  }
    }

    public IEnumerable<CultureInfo> SupportedCulturesPreview 
    { 
        get => Base.Globalization.SupportedCultures.GetAll(); 
    }

    public string CurrentBrowserLanguage { get; set; }

    public void DeserializeState(string serializedData)
    {
        // Each empty or null field leaves the current value unchanged. CurrentCulture is restored
        // before the preview culture.
        var localeAppComponentStateData = JsonSerializer.Deserialize<LocaleAppComponentStateData>(serializedData);

        if (!String.IsNullOrEmpty(localeAppComponentStateData.CurrentCulture))
        {
            // The stored value is a two-letter name, so CreateSpecificCulture expands it to a
            // specific culture (for example "de" to a German regional culture) before it goes
            // through the setter's support check.
            CurrentCulture = CultureInfo.CreateSpecificCulture(localeAppComponentStateData.CurrentCulture);
        }

        if (!String.IsNullOrEmpty(localeAppComponentStateData.CurrentCulturePreview))
        {
            CurrentCulturePreview = CultureInfo.CreateSpecificCulture(localeAppComponentStateData.CurrentCulturePreview);
        }

        if (!String.IsNullOrEmpty(localeAppComponentStateData.CurrentBrowserLanguage))
        {
            CurrentBrowserLanguage = localeAppComponentStateData.CurrentBrowserLanguage;
        }
    }

    public string SerializeState()
    {
        // Only two-letter names are written, so a region such as "-AT" does not survive a round
        // trip. A preview culture that was never set is written as null.
        return JsonSerializer.Serialize(new LocaleAppComponentStateData { CurrentCulture = CurrentCulture.TwoLetterISOLanguageName, CurrentCulturePreview = CurrentCulturePreview?.TwoLetterISOLanguageName, CurrentBrowserLanguage = CurrentBrowserLanguage });
    }

    /// <summary>
    /// JSON shape used by SerializeState and DeserializeState; the property names are the JSON
    /// keys.
    /// </summary>
    sealed class LocaleAppComponentStateData
    {
        public string CurrentCulture { get; set; }
        public string CurrentCulturePreview { get; set; }
        public string CurrentBrowserLanguage { get; set; }
    }
}
