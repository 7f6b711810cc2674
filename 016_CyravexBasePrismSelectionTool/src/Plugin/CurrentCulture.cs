/*
 * Exposes the locale component's current culture to plugins, reading it on every call rather than
 * caching it, so later culture changes are returned.
 */
using System.Globalization;
using Cyravex.Base.Locale;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    internal class CurrentCulture : ICultureProvider
    {
        private readonly ILocaleAppComponent _localeAppComponent;

        public CurrentCulture(ILocaleAppComponent localeAppComponent)
        {
            _localeAppComponent = localeAppComponent;
        }

        public CultureInfo GetCurrentCulture()
        {
            return _localeAppComponent.CurrentCulture;
        }
    }
}
