/*
 * Replaces every "{languageThreeLetter}" placeholder with the three-letter ISO language of the
 * culture current at call time, for example "eng" for en-US. The placeholder does not overlap
 * "{language}", so both modifiers can run in either order.
 */
using Cyravex.Base.Locale;
using System;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification
{
    internal class LanguageThreeLetterModifier : IHtmlModifier
    {

        private readonly ILocaleAppComponent _localeAppComponent;

        public LanguageThreeLetterModifier(ILocaleAppComponent localeAppComponent)
        {
            _localeAppComponent = localeAppComponent;
        }

        public string Modify(string html)
        {
            return html.Replace("{languageThreeLetter}", _localeAppComponent.CurrentCulture.ThreeLetterISOLanguageName);
        }
    }
}
