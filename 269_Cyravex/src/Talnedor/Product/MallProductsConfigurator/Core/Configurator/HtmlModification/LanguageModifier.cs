/*
 * Replaces every "{language}" placeholder with the two-letter ISO language of the current culture,
 * read on each call; for example, en-US yields "en".
 */
using Cyravex.Base.Locale;
using System;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification
{
    internal class LanguageModifier : IHtmlModifier
    {
        private readonly ILocaleAppComponent _localeAppComponent;

        public LanguageModifier(ILocaleAppComponent localeAppComponent)
        {
            _localeAppComponent = localeAppComponent;
        }

        public string Modify(string html)
        {
            return html.Replace("{language}", _localeAppComponent.CurrentCulture.TwoLetterISOLanguageName);
        }
    }
}
