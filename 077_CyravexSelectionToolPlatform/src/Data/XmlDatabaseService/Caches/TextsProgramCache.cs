/*
 * Loads program texts for a culture by deserializing the TextsProgram schema from a
 * language-specific file into a map from text id to value. It keeps one static dictionary together
 * with its culture, reuses it while the instance cultures match and rebuilds it when they differ.
 * When the first load fails, it retries with English.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Globalization;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    internal class TextsProgramCache : XmlDatabaseServiceCache<Dictionary<string, string>>
    {
        #region Fields

        private readonly CultureInfo _culture;
        /// <summary>
        /// Set after a failed first load and never cleared, so this instance builds English file
        /// names from then on.
        /// </summary>
        private bool _useFallbackLanguage;

        private static readonly object SyncRoot = new object();
        private static CultureInfo _staticCacheCulture;
        private static Dictionary<string, string> _staticCache;

        #endregion

        #region Constructors

        public TextsProgramCache(CultureInfo cultureInfo, IXmlResourceService xmlResourceService)
            : base(xmlResourceService)
        {
            _culture = cultureInfo;
        }

        #endregion

        #region Overridden Methods

        protected override Dictionary<string, string> GetContent()
        {
            // Static lock shared by all instances of this class, separate from the lock used by
            // TextsCache.
            lock (SyncRoot)
            {
                if (_staticCache != null && Equals(_staticCacheCulture, _culture))
                    return _staticCache;

                TextsProgram textsProgram;
                try
                {
                    // LoadXmlSchemaFile wraps every failure, including a missing file or malformed
                    // content, in XmlDatabaseServiceException, so any load problem leads to the
                    // English retry.
                    textsProgram = LoadXmlSchemaFile<TextsProgram>(nameof(TextsProgram));
                }
                catch (XmlDatabaseServiceException)
                {
                    // language is not available -> fallback language
                    _useFallbackLanguage = true;

                    textsProgram = LoadXmlSchemaFile<TextsProgram>(nameof(TextsProgram));
                }

                // Ids and values are interned so that equal strings share one instance. A
                // duplicate TextID makes ToDictionary throw.
                _staticCache = textsProgram.TextsProgram1.ToDictionary(text => GetInterned(text.TextID),
                                                                       text => GetInterned(text.TextValue));
                _staticCacheCulture = _culture;
                return _staticCache;
            }
        }

        protected override string GetPath(string xmlSchema)
        {
            // Same rule as for the general texts: take the two-letter code, and use English when
            // the flag is set or the code is not a supported culture. For de-CH with "de"
            // supported, the result is TextsProgram_de.xml.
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
