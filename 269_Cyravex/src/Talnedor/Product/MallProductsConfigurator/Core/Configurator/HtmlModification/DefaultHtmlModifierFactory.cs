/*
 * Builds a fresh IHtmlModifier on each call. The kmat, base URL, hook URL and saved-data modifiers
 * capture the string passed in. The region and language modifiers instead receive the commercial
 * and locale services and read their values only when Modify runs, so a region or culture change
 * after creation is still picked up. Each modifier replaces its own placeholder, so the order in
 * which callers apply them only matters if an inserted value itself contains another placeholder.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification
{
    internal class DefaultHtmlModifierFactory : IDefaultHtmlModifierFactory
    {
        private readonly ICommercialService _commercialService;
        private readonly ILocaleAppComponent _localeAppComponent;

        public DefaultHtmlModifierFactory(ICommercialService commercialService, ILocaleAppComponent localeAppComponent)
        {
            _commercialService = commercialService;
            _localeAppComponent = localeAppComponent;
        }

        public IHtmlModifier KmatModifier(string forKmatValue)
        {
            return new KmatModifier(forKmatValue);
        }

        public IHtmlModifier MallRegionModifier()
        {
            return new MallRegionModifier(_commercialService);
        }

        public IHtmlModifier LanguageModifier()
        {
            return new LanguageModifier(_localeAppComponent);
        }

        public IHtmlModifier BaseUrlModifier(string forBaseUrl)
        {
            return new BaseUrlModifier(forBaseUrl);
        }

        public IHtmlModifier HookUrlModifier(string forHookUrl)
        {
            return new HookUrlModifier(forHookUrl);
        }

        public IHtmlModifier ErrorHookUrlModifier(string forErrorHookUrl)
        {
            return new ErrorHookUrlModifier(forErrorHookUrl);
        }

        public IHtmlModifier SavedDataModifier(string forSavedData)
        {
            return new SavedDataModifier(forSavedData);
        }
    }
}
