/*
 * Reads the unit for each technical value key from a fixed XML file through the units handler of
 * the TechnicalDataFactory, and caches it as a map from PmdKey to unit string. Like the other
 * technical caches, the ThreadsafeCache base fills it once on first access.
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
    internal class TechnicalValueUnitsCache : XmlDatabaseServiceCache<Dictionary<string, string>>
    {
        #region Fields

        private readonly TechnicalDataFactory _technicalDataFactory;
        /// <summary>
        /// The name has no language part, so the same file is read whatever the culture.
        /// </summary>
        private const string TechnicalValueUnitsXml = "TechnicalValueUnits.xml";

        #endregion

        #region Constructors

        public TechnicalValueUnitsCache(IXmlResourceService xmlResourceService, TechnicalDataFactory technicalDataFactory)
            : base(xmlResourceService)
        {
            _technicalDataFactory = technicalDataFactory;
        }

        #endregion

        #region Overridden Methods

        protected override Dictionary<string, string> GetContent()
        {
            var xmlFilePath = XmlResourceService.GetApplicationDataXmlPath(TechnicalValueUnitsXml, false);

            var result = _technicalDataFactory.GetUnitsHandler().ReadData(xmlFilePath);
            // Each PmdKey must be unique. A repeated key makes ToDictionary throw an
            // ArgumentException instead of the TechnicalDataException below.
            if (result.Status == Result.Success)
                return result.Data.ToDictionary(item => item.PmdKey, item => item.Unit);

            // On a failed status the message lists the path and the handler error, and the throw
            // keeps the base from marking the cache loaded.
            var message = "Unit data could not read." + Environment.NewLine +
                          "Path: " + xmlFilePath + Environment.NewLine +
                          "Details:" + Environment.NewLine + result.Error;
            throw new TechnicalDataException(xmlFilePath, message);
        }

        #endregion
    }
}
