/*
 * Wraps one culture for a language list and decides whether the application supports it by looking
 * for a supported culture with the same two-letter language code. Services come from the service
 * locator at construction. DisplayName shows the native name for supported languages and the
 * English name with a localized "not supported" suffix otherwise.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.ViewModels.Details
{
    using System;
    using System.Globalization;
    using System.Linq;
    using Base.Locale;
    using Cyravex.ServiceLocation;
    using Text;

    using Windows.Prism;

    public class CultureInfoViewModel : ViewModelBase
    {
        private const string NotSupported = "OPT.LANG.NotSupported";

        private readonly CultureInfo _installedCulture;
        private readonly ITextProvider<string> _textProvider;
        internal readonly CultureInfo Culture;

        public CultureInfoViewModel(CultureInfo cultureInfo)
        {
            _textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
            ILocaleAppComponent localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();

            // The service lookups above run before this check, so a null argument still resolves
            // both services first.
            ArgumentNullException.ThrowIfNull(cultureInfo, nameof(cultureInfo));

            string neutralCulture = cultureInfo.TwoLetterISOLanguageName;
            // Only the language part is compared, so "de-AT" counts as installed when any
            // supported culture has "de"; null when none matches.
            _installedCulture = localeAppComponent.SupportedCultures.FirstOrDefault(ic => ic.TwoLetterISOLanguageName == neutralCulture);

            Culture = cultureInfo;
        }

        public string DisplayName
        {
            get
            {
                if (!IsInstalled)
                {
                    // For example, an unsupported French culture yields "French (" plus the text
                    // for NotSupported plus ")".
                    return Culture.EnglishName + " (" + _textProvider.GetText(NotSupported) + ")";
                }

                return Culture.NativeName;
            }
        }

        public string AutomationId => "LanguageItem_" + Culture.EnglishName;

        public bool IsInstalled => null != _installedCulture;
    }
}
