// Written from its callers (016 TranslatorFactory, the plug-ins 270/275/276): a text of the program or of a plug-in by
// its id, in the current culture, formatted with its arguments, that tells its bindings when the culture changes.
using System.ComponentModel;
using System.Globalization;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.ServiceLocation;

namespace Cyravex.Plugin;

/// <summary>
///   How a text is changed after it was looked up and formatted.
/// </summary>
[PublicAPI]
public enum ProgramTextEffect
{
    None,
    ToLower,
    Uppercase
}

[PublicAPI]
public class ProgramText : IProgramText
{
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly ILocaleTextService _localeText;
    private readonly IPluginTextProvider _pluginTextProvider;
    private readonly object[] _args;

    /// <summary>
    ///   A text of a plug-in: the host services are taken from the service locator.
    /// </summary>
    public ProgramText(string id, params object[] args) : this(id, ProgramTextEffect.None, args)
    {
    }

    public ProgramText(string id, ProgramTextEffect effect, params object[] args)
        : this(ServiceLocator.Current.GetInstance<ILocaleAppComponent>(),
               ServiceLocator.Current.GetInstance<ILocaleTextService>(),
               ServiceLocator.Current.GetInstance<IPluginTextProvider>(),
               id, effect, args)
    {
    }

    internal ProgramText(ILocaleAppComponent localeAppComponent, ILocaleTextService localeText, IPluginTextProvider pluginTextProvider,
                         string id, ProgramTextEffect effect, object[] args)
    {
        _localeAppComponent = localeAppComponent;
        _localeText = localeText;
        _pluginTextProvider = pluginTextProvider;
        _args = args ?? Array.Empty<object>();
        Id = id;
        Effect = effect;
        if (localeAppComponent != null)
        {
            CultureChangedWeakManager.AddHandler(localeAppComponent, OnCultureChanged);
        }
    }

    /// <summary>
    ///   A text that shows nothing (the safety evaluation (276) gives it for levels that have no text).
    /// </summary>
    public static ProgramText Empty { get; } = new(null, null, null, string.Empty, ProgramTextEffect.None, null);

    public ProgramTextEffect Effect { get; }

    public string Id { get; }

    /// <summary>
    ///   The plug-ins' text of the id comes first, the program's text second; the id itself stands when neither has it.
    /// </summary>
    public string Text
    {
        get
        {
            var culture = _localeAppComponent?.CurrentCulture ?? CultureInfo.CurrentUICulture;
            var text = _pluginTextProvider?.GetText(Id, culture);
            if (string.IsNullOrEmpty(text))
            {
                text = _localeText?.GetText(Id, culture);
            }

            if (string.IsNullOrEmpty(text))
            {
                text = Id;
            }

            if (_args.Length > 0)
            {
                text = string.Format(culture, text, _args);
            }

            return Effect switch
            {
                ProgramTextEffect.ToLower => text.ToLower(culture),
                ProgramTextEffect.Uppercase => text.ToUpper(culture),
                _ => text
            };
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public override string ToString() => Text;

    private void OnCultureChanged(object sender, CultureEventArgs e)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Text)));
    }
}

/// <summary>
///   The name and the description of an article in the current culture.
/// </summary>
[PublicAPI]
public class ArticleText : INotifyPropertyChanged
{
    private readonly ITranslator _translator;

    /// <summary>
    ///   The text of an article for a plug-in or the host's catalog: the host services are taken from the service locator.
    /// </summary>
    public ArticleText(string mlfb)
        : this(mlfb, ServiceLocator.Current.GetInstance<ITranslator>(), ServiceLocator.Current.GetInstance<ILocaleAppComponent>())
    {
    }

    public ArticleText(string mlfb, ITranslator translator, ILocaleAppComponent localeAppComponent)
    {
        Mlfb = mlfb;
        _translator = translator;
        if (localeAppComponent != null)
        {
            CultureChangedWeakManager.AddHandler(localeAppComponent, OnCultureChanged);
        }
    }

    public string Mlfb { get; }

    public string Name => _translator.Name(Mlfb);

    public string Description => _translator.Description(Mlfb);

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnCultureChanged(object sender, CultureEventArgs e)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Name)));
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Description)));
    }
}
