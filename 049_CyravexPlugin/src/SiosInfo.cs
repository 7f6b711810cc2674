/*
 * Exposes a localized button text, tooltip and support-search link for one id, and recomputes all
 * three from the current culture on every read. The constructor resolves the text, locale and
 * commercial services and registers OnCultureChanged with the culture-change manager. That handler
 * raises change notifications so bindings read the three values again in the new language.
 */
using System;
using System.Globalization;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;
using JetBrains.Annotations;

namespace Cyravex.Plugin {
    public class SiosInfo : NotificationObject
    {
        private readonly ICommercialService _commercialService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly string _id;
        private readonly ILocaleTextService _textProvider;

        public SiosInfo(string id)
        {
            this._id = id;
            this._textProvider = ServiceLocator.Current.GetInstance<ILocaleTextService>();
            this._localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
            CultureChangedWeakManager.AddHandler(_localeAppComponent, OnCultureChanged);
            this._commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
        }

        public string Text => _textProvider.GetText("Button.SIOS", _localeAppComponent.CurrentCulture);

        public string ToolTip => _textProvider.GetText("MDC.ContextMenu.OnlineSupportUrl", _localeAppComponent.CurrentCulture);

        public Uri Uri => new Uri(GetUrl(_localeAppComponent.CurrentCulture));

        /// <summary>
        /// Builds the link from the id and the culture's two-letter language code, so a German
        /// culture passes "de" to the commercial service; subclasses can override it to supply
        /// another address.
        /// </summary>
        protected virtual string GetUrl(CultureInfo currentCulture)
        {
            return _commercialService.GetServiceSupportSearchUrl(_id, currentCulture.TwoLetterISOLanguageName);
        }

        private void OnCultureChanged(object sender, CultureEventArgs e)
        {
            OnPropertyChanged("Uri");
            OnPropertyChanged("Text");
            OnPropertyChanged("ToolTip");
        }
    }
}
