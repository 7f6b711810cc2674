/*
 * Loads technical value texts for one culture. The handler parses the file matched by a wildcard
 * name, and only entries whose Language equals the culture's two-letter ISO code are kept, keyed
 * by Id. The ThreadsafeCache base builds the result once per instance and holds it until Clear.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.Exceptions;
using Cyravex.TechnicalValuesTransformer.Core;
using Cyravex.TechnicalValuesTransformer.Core.Handlers;
using Cyravex.TechnicalValuesTransformer.Core.Model;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    internal class TechnicalValueTextsCache : XmlDatabaseServiceCache<Dictionary<string, string>>
    {
        #region Fields

        /// <summary>
        /// Culture whose two-letter code decides which texts pass the filter; for de-DE that code
        /// is "de".
        /// </summary>
        private readonly CultureInfo _culture;
        private readonly TechnicalDataFactory _technicalDataFactory;
        private const string TechnicalValueTextsXml = "TechnicalValueTexts_*.xml";

        #endregion

        #region Constructors

        public TechnicalValueTextsCache(CultureInfo culture, IXmlResourceService xmlResourceService, TechnicalDataFactory technicalDataFactory)
            : base(xmlResourceService)
        {
            _culture = culture;
            _technicalDataFactory = technicalDataFactory;
        }

        #endregion

        #region Overridden Methods

        protected override Dictionary<string, string> GetContent()
        {
            // The name carries a wildcard and the path lookup is called with true, unlike the
            // other caches here, which pass a plain name and false.
            var xmlFilePath = XmlResourceService.GetApplicationDataXmlPath(TechnicalValueTextsXml, true);

            var result = _technicalDataFactory.GetValueTextsHandler().ReadData(xmlFilePath);
            if (result.Status == Result.Success)
            {
                // Texts in other languages are dropped. If none match, the result is an empty
                // dictionary rather than an error. Two texts with the same Id in the chosen
                // language make ToDictionary throw.
                return result.Data.Where(text => text.Language == _culture.TwoLetterISOLanguageName)
                             .ToDictionary(text => text.Id,
                                           text => text.Text);
            }

            // A failed read raises TechnicalDataException with the path and the handler error, so
            // nothing is cached for this instance.
            var message = "Value texts could not read." + Environment.NewLine +
                          "Path: " + xmlFilePath + Environment.NewLine +
                          "Details:" + Environment.NewLine + result.Error;
            throw new TechnicalDataException(xmlFilePath, message);
        }

        #endregion
    }
}
