/*
 * Builds a two-level lookup of technical values with units by combining a mappings text file and a
 * values XML file through the factory's transformer, then drops outer keys listed in the ignored
 * ids. The result is stored in a static field, so all instances share one copy. The first
 * GetContent reads the files, later calls return the stored dictionary, and Clear on any instance
 * discards it for all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.TechnicalValuesTransformer.Core;
using Cyravex.TechnicalValuesTransformer.Core.Model;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    /// <remarks>Not language dependent.</remarks>
    internal class TechnicalValuesCache : XmlDatabaseServiceCache<IReadOnlyDictionary<string, IReadOnlyDictionary<string, ITechnicalValueWithUnit>>>
    {
        #region Fields

        private const string MappingsFileName = "TechnicalValues_Mappings.txt";
        private const string ValuesFileName = "TechnicalValues_Values.xml";

        /// <summary>
        /// Shared by all instances regardless of their own ignored ids, so whichever instance loads
        /// first decides which keys were filtered out.
        /// </summary>
        private static IReadOnlyDictionary<string, IReadOnlyDictionary<string, ITechnicalValueWithUnit>> _staticCache;
        private readonly TechnicalDataFactory _technicalDataFactory;

        #endregion

        #region Constructors

        public TechnicalValuesCache(IXmlResourceService xmlResourceService, TechnicalDataFactory technicalDataFactory, IReadOnlyCollection<string> ignoredIds)
            : base(xmlResourceService, ignoredIds)
        {
            _technicalDataFactory = technicalDataFactory;
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// The static copy is reset before the base clear; otherwise the next load would return the
        /// old shared dictionary instead of rereading the files.
        /// </summary>
        public override void Clear()
        {
            _staticCache = null;
            base.Clear();
        }

        protected override IReadOnlyDictionary<string, IReadOnlyDictionary<string, ITechnicalValueWithUnit>> GetContent()
        {
            if (_staticCache != null)
                return _staticCache;

            var nativeData = GetNativeData();
            // Only outer keys are checked against IgnoredIds, and inner dictionaries are kept as
            // read. With ignored ids {"A"} and outer keys A and B, only B remains.
            _staticCache = FilterByIgnoredIds(nativeData, item => item.Key)
                .ToDictionary(item => item.Key, item => item.Value);

            return _staticCache;
        }

        #endregion

        #region Methods

        private IReadOnlyDictionary<string, IReadOnlyDictionary<string, ITechnicalValueWithUnit>> GetNativeData()
        {
            var mappingsFile = XmlResourceService.GetApplicationDataXmlPath(MappingsFileName, false);
            var valuesFile = XmlResourceService.GetApplicationDataXmlPath(ValuesFileName, false);

            // Both files stay open while the transformer reads them, and they are closed when Read
            // returns or throws.
            using (var mappings = System.IO.File.OpenRead(mappingsFile))
            using (var values = System.IO.File.OpenRead(valuesFile))
            {
                // A null trace action is handed to the factory, so the transformer receives no
                // trace callback.
                Action<string> trace = null;
                var readTechnicalValuesTransformer = _technicalDataFactory.GetTechnicalValuesTransformer(trace);
                return readTechnicalValuesTransformer.Read(mappings, values);
            }
        }

        #endregion
    }
}
