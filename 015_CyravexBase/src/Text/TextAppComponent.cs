/*
 * Resolves localized texts by id for the culture currently held by the locale component, and
 * republishes that component's culture changes as TextChanged. The constructor subscribes to
 * CultureChanged and Dispose unsubscribes. Without Dispose, the locale component keeps a reference
 * to this instance through the handler.
 */
using System;
using System.Globalization;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Text;

namespace Cyravex.Base.Text;

public class TextAppComponent : ITextAppComponent
{
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly ILocaleTextService _localeTextService;

    public TextAppComponent(ILocaleAppComponent localeAppComponent, ILocaleTextService localeTextService)
    {
        _localeTextService = localeTextService;
        _localeAppComponent = localeAppComponent;
        localeAppComponent.CultureChanged += OnCultureChanged;
    }

    private void OnCultureChanged(object sender, CultureEventArgs cultureEventArgs)
    {
        TextChanged?.Invoke(cultureEventArgs.Culture);
    }

    public event Action<CultureInfo> TextChanged;

    /// <summary>
    /// Gets the current culture set in the locale application component.
    /// </summary>
    public CultureInfo CurrentCulture => _localeAppComponent.CurrentCulture;

    public string GetText(string id)
    {
        return _localeTextService.GetText(id, CurrentCulture);
    }

    public string GetTextPreview(string id)
    {
        return _localeTextService.GetText(id, CurrentCulture);
    }

    /// <summary>
    /// Builds the id from the enum type name, the splitter and the value name, so Color.Red with
    /// the default splitter looks up Color_Red.
    /// </summary>
    public string GetText(Enum enumValue, string splitter = "_")
    {
        return GetText($"{enumValue.GetType().Name}{splitter}{enumValue}");
    }

    public void Dispose()
    {
        _localeAppComponent.CultureChanged -= OnCultureChanged;
    }
}
