/*
 * Reads the header texts from a fixed application-data XML file through the header text handler
 * from the TechnicalDataFactory, and exposes them grouped by text id. The ThreadsafeCache base
 * calls GetContent on first access, so the file is read lazily and kept until Clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.Exceptions;
using Cyravex.TechnicalValuesTransformer.Core;
using Cyravex.TechnicalValuesTransformer.Core.Handlers;
using Cyravex.TechnicalValuesTransformer.Core.Model;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    /// <remarks>Not language dependent, this data is read from the configuration xml file.</remarks>
    internal class TechnicalHeaderTextsCache : XmlDatabaseServiceCache<Dictionary<string, IEnumerable<ITechnicalText>>>
    {
        #region Fields

        private const string TechnicalHeaderTextsXml = "TechnicalHeaderTexts.xml";
        /// <summary>
        /// Factory that supplies the handler used to parse the header text file on each GetContent
        /// call.
        /// </summary>
        private readonly TechnicalDataFactory _technicalDataFactory;

        #endregion

        #region Constructors

        public TechnicalHeaderTextsCache(IXmlResourceService xmlResourceService, TechnicalDataFactory technicalDataFactory)
            : base(xmlResourceService)
        {
            _technicalDataFactory = technicalDataFactory;
        }

        #endregion

        #region Overridden Methods

        protected override Dictionary<string, IEnumerable<ITechnicalText>> GetContent()
        {
            var xmlFilePath = XmlResourceService.GetApplicationDataXmlPath(TechnicalHeaderTextsXml, false);
            var result = _technicalDataFactory.GetHeaderTextHandler().ReadData(xmlFilePath);
            // On success every text is kept. Texts that share an Id land in one group, so an id
            // with entries in three languages maps to a sequence of three texts, and no
            // duplicate-key error can arise.
            if (result.Status == Result.Success)
                return result.Data.GroupBy(t => t.Id).ToDictionary(textByPmdKey => textByPmdKey.Key, textByPmdKey => textByPmdKey.AsEnumerable());

            // Any status other than success ends the load with a TechnicalDataException that
            // carries the resolved path and the handler's error text, so no partial dictionary is
            // cached.
            var message = "Header texts could not read." + Environment.NewLine +
                          "Path: " + xmlFilePath + Environment.NewLine +
                          "Details:" + Environment.NewLine + result.Error;
            throw new TechnicalDataException(xmlFilePath, message);
        }

        #endregion
    }
}
