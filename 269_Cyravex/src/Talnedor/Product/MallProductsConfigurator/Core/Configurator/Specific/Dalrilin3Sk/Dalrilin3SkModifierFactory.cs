/*
 * Bundles the default HTML modifiers with a factory method for the three-letter language modifier,
 * which Dalrilin3SkConfigurator uses.
 */
using Cyravex.Base.Locale;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.Dalrilin3Sk;

internal class Dalrilin3SkModifierFactory
{
    private readonly ILocaleAppComponent _localeAppComponent;

    public Dalrilin3SkModifierFactory(
        ILocaleAppComponent localeAppComponent,
        IDefaultHtmlModifierFactory defaultModifiers)
    {
        DefaultModifiers = defaultModifiers;
        _localeAppComponent = localeAppComponent;
    }

    public IDefaultHtmlModifierFactory DefaultModifiers { get; }

    /// <summary>
    /// Each call returns a new instance that shares the locale component injected here.
    /// </summary>
    public IHtmlModifier LanguageThreeLetterModifier() => new LanguageThreeLetterModifier(_localeAppComponent);
}
