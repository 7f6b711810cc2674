/*
 * Loads the general text table for a culture from a language-specific Texts XML file, then adds
 * product texts from the data source extension for ids the file lacks. All instances share one
 * static dictionary and its culture under a static lock. An instance whose culture equals the
 * stored one reuses the dictionary, and any other culture rebuilds and replaces it. If the
 * language file cannot be located, the instance switches to English and tries again.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Cyravex.Base.Globalization;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    internal class TextsCache : XmlDatabaseServiceCache<Dictionary<string, string>>
    {
        #region Fields

        private readonly CultureInfo _culture;
        private readonly IDataSourceExtension _dataSourceExtension;
        /// <summary>
        /// Set once the localized file could not be found. It is never reset, so every later path
        /// built by this instance uses English.
        /// </summary>
        private bool _useFallbackLanguage;

        private static readonly object SyncRoot = new object();
        /// <summary>
        /// Culture the shared dictionary was built for; it is compared with Equals so a table built
        /// for de-DE is not served to fr-FR.
        /// </summary>
        private static CultureInfo _staticCacheCulture;
        private static Dictionary<string, string> _staticCache;

        #endregion

        #region Constructors

        public TextsCache(CultureInfo cultureInfo, IXmlResourceService xmlResourceService, IDataSourceExtension dataSourceExtension)
            : base(xmlResourceService)
        {
            _culture = cultureInfo;
            _dataSourceExtension = dataSourceExtension;
        }

        #endregion

        #region Overridden Methods

        protected override Dictionary<string, string> GetContent()
        {
            // The lock covers the check, the read and the store, so concurrent callers for the
            // same culture build the shared table only once and never see it half filled.
            lock (SyncRoot)
            {
                if (_staticCache != null && Equals(_staticCacheCulture, _culture))
                    return _staticCache;

                var texts = new Dictionary<string, string>();
                string uri;
                XmlReader reader;
                try
                {
                    uri = GetPath("Texts");
                    reader = XmlReader.Create(XmlResourceService.GetLocation(uri, "ApplicationData\\Other"));
                }
                catch (XmlDatabaseServiceException)
                {
                    // language is not available -> fallback language
                    _useFallbackLanguage = true;

                    // Second attempt after the flag is set, with GetPath now returning the English
                    // name. A failure here propagates out of GetContent.
                    uri = GetPath("Texts");
                    reader = XmlReader.Create(XmlResourceService.GetLocation(uri, "ApplicationData\\Other"));
                }

                // Each Text element supplies its TextID and TextValue attributes. A repeated
                // TextID makes Add throw and aborts the load.
                while (reader.ReadToFollowing("Text"))
                {
                    reader.MoveToAttribute("TextID");
                    var textID = GetInterned(reader.Value);
                    reader.MoveToAttribute("TextValue");
                    var textValue = GetInterned(reader.Value);

                    texts.Add(textID, textValue);
                }

                // Product texts only fill gaps: an id already read from the XML file keeps its
                // file value. Product texts are requested for the instance culture even when the
                // file fell back to English.
                foreach (var productText in _dataSourceExtension.GetProductTexts(_culture))
                {
                    if (!texts.ContainsKey(productText.Key))
                        texts.Add(GetInterned(productText.Key), GetInterned(productText.Value));
                }

                _staticCache = texts;
                _staticCacheCulture = _culture;
                return _staticCache;
            }
        }

        protected override string GetPath(string xmlSchema)
        {
            // Example: culture de-AT gives "de", which produces Texts_de.xml when "de" is
            // supported. With the fallback flag set, or an unsupported code such as "xx", the
            // result is Texts_en.xml.
            var lang = _culture.TwoLetterISOLanguageName;
            if (_useFallbackLanguage)
                lang = "en";
            if (!SupportedCultures.AllAsString.Contains(lang))
                lang = "en";
            return xmlSchema + "_" + lang + ".xml";
        }

        #endregion
    }
}
