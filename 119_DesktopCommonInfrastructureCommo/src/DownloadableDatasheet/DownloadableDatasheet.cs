using System;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.Commons.DownloadableDatasheet
{
    /// <summary>
    /// Various Datasheets (e.g. for LV motor) can be downloaded by a http link from the online shop.<para />
    /// Sometimes the languagecode is in there 'en' or 'de' e.g. or %lang%<para />
    /// </summary>
    public class DownloadableDatasheet : IDownloadableDatasheet
    {
        /// <summary>
        /// {0} takes the escaped order number, and %lang% is replaced by the language code
        /// afterwards.
        /// </summary>
        private const string DOCUMENT_BASE_URL =
            "https://shop.example/spice/portal/portal?configid=14&docu.mlfb={0}&docu.inittype=MLFB&regionUrl=/%lang%&language=%lang%";

        private const string DOCUMENT_BASE_URL_INNO =
            "https://motors.example/configuration/result?articlenumber={0}&locale1=%lang%&locale2=%lang%";

        private const string LANG = "%lang%";
        private readonly Shared.Common.Infrastructure.Globalization.ISizerGlobalization _globalization;
        private readonly ISizerLogger _sizerLogger;
        private string _urlTemplate;
        private string _langWildchard;

        /// <summary>
        /// Creates an instance of <see cref="ISizerLogger"/> and configures the downloadable datasheet with the current localization.
        /// </summary>
        /// <param name="globalization"><see cref="ISizerGlobalization"/> defines the current localization.</param>
        /// <param name="sizerLogging"><see cref="ISizerLogging"/> defines all SiZer logging processes.</param>
        public DownloadableDatasheet(ISizerGlobalization globalization, ISizerLogging sizerLogging)
        {
            _globalization = globalization;
            _sizerLogger = sizerLogging?.GetLogger(nameof(DownloadableDatasheet));
            // A new instance always starts with the first template. Call Configure(false) to
            // switch to the alternative one.
            Configure();
        }

        /// <summary>
        /// Configure the downloadable datasheet with the given info.
        /// </summary>
        public void Configure()
        {
            Configure(true);
        }

        /// <summary>
        /// Configure the downloadable datasheet with the given info.
        /// </summary>
        /// <param name="useSiemensUrl"><see langword="true"/> to use the default url or <see langword="false"/> to use the alternative url.</param>
        public void Configure(bool useSiemensUrl)
        {
            _urlTemplate = useSiemensUrl ? DOCUMENT_BASE_URL : DOCUMENT_BASE_URL_INNO;
            _langWildchard = LANG;
        }

        /// <summary>
        /// Change the documents language in the given (permanent) link.
        /// </summary>
        /// <param name="urlToUpdate">Url to update.</param>
        /// <returns>The updated Url.</returns>
        private string UpdateLanguage(string urlToUpdate)
        {
            var result = urlToUpdate;
            if (!string.IsNullOrEmpty(_langWildchard))
            {
                // The culture is read each time a link is built, so a language change after
                // configuration is picked up. For a German culture this gives "de".
                var language = _globalization.GetCurrentCulture()!.TwoLetterISOLanguageName;
                // Every occurrence of the wildcard is replaced, so each template needs only one
                // language code.
                result = result.Replace(_langWildchard, language);
            }

            return result;
        }

        /// <summary>
        /// Generate a link to the online Datasheet resource.
        /// </summary>
        /// <param name="parameters">
        /// Place all parameters necessary to build a valid link (such as order number) in positional order as defined in this class.
        /// </param>
        /// <returns>Empty string if no parameters are given, null if the link can't be built, otherwise the link.</returns>
        public string GenerateLink(params string[] parameters)
        {
            // A null array gives an empty string. An empty array still reaches string.Format,
            // which throws for {0}, so the result is null.
            if (parameters is null)
            {
                return string.Empty;
            }

            var result = string.Empty;

            for (int i = 0; i < parameters.Length; i++)
            {
                // Parameters are escaped in place, which changes the caller's array. A null
                // element throws here, and only FormatException is caught below.
                parameters[i] = Uri.EscapeDataString(parameters[i]);
            }

            try
            {
                // Escaping happens before formatting, so characters such as & or spaces in a
                // parameter cannot split the query string.
                result = UpdateLanguage(string.Format(_urlTemplate, parameters));
            }
            catch (FormatException ex)
            {
                // The logger is null when no logging was supplied, so the error is then dropped
                // silently.
                _sizerLogger?.Error(ex, ex.Message);
                result = null;
            }

            return result;
        }
    }
}
