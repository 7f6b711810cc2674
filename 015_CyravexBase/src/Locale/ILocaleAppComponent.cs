using System;
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Base.ValueObjects;
using Newtonsoft.Json;

namespace Cyravex.Base.Locale;

/// <summary>
/// Culture state for the UI; preview cultures are kept apart from the active ones.
/// </summary>
public interface ILocaleAppComponent
{
    string CurrentBrowserLanguage { set; get; }

    /// <summary>
    /// Setting this or the preview culture raises CultureChanging before the change and
    /// CultureChanged during it.
    /// </summary>
    CultureInfo CurrentCulture { get; set; }

    CultureInfo CurrentCulturePreview { get; set; }

    /// <summary>
    /// FallbackCulture is read-only and gives a culture to use when no other one applies.
    /// </summary>
    CultureInfo FallbackCulture { get; }

    IEnumerable<CultureInfo> InstalledCultures { get; }

    IEnumerable<CultureInfo> SupportedCultures { get; }

    IEnumerable<CultureInfo> SupportedCulturesPreview { get; }

    /// <summary>
    /// Called during value change in the culture or preview culture. Arguments contain the old and the new culture values.
    /// </summary>
    event EventHandler<CultureEventArgs>? CultureChanged;

    /// <summary>
    /// Called before the culture info is changed. Arguments contain the new and the previous value.
    /// </summary>
    event EventHandler<CultureEventArgs>? CultureChanging;
}
