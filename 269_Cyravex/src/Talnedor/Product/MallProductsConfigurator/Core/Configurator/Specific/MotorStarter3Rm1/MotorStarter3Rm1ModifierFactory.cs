/*
 * Bundles the default HTML modifiers with factory methods for the two extra modifiers that
 * MotorStarter3Rm1Configurator applies. These are the feature-flag route modifier and the
 * three-letter language modifier.
 */
using Cyravex.Base.Locale;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.MotorStarter3Rm1;

internal class MotorStarter3Rm1ModifierFactory
{
    /// <summary>
    /// Only passed into RouteModifier, which reads the 3RM1 API flag mode.
    /// </summary>
    private readonly IFeatureService _featureService;
    /// <summary>
    /// Only passed into LanguageThreeLetterModifier.
    /// </summary>
    private readonly ILocaleAppComponent _localeAppComponent;

    public MotorStarter3Rm1ModifierFactory(
        IFeatureService featureService,
        ILocaleAppComponent localeAppComponent,
        IDefaultHtmlModifierFactory defaultModifiers)
    {
        DefaultModifiers = defaultModifiers;
        _featureService = featureService;
        _localeAppComponent = localeAppComponent;
    }

    public IDefaultHtmlModifierFactory DefaultModifiers { get; }

    /// <summary>
    /// Returns a new modifier on every call; the flag is read inside Modify and not here.
    /// </summary>
    public IHtmlModifier RouteModifier() => new RouteModifier(_featureService);

    public IHtmlModifier LanguageThreeLetterModifier() => new LanguageThreeLetterModifier(_localeAppComponent);
}
