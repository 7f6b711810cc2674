/*
 * Loads a table of failsafe timing items per article from an XML resource in the "Other" folder,
 * once per instance and on first use, and serves it by article. The file name depends on the
 * NewFailsafeCalculationsFeature mode at the moment of loading. The XML supplies in and out
 * timings in microseconds, while input and output reaction times come from the product database.
 * Ids on the ignored list are skipped for both outer articles and nested modules. Load checks the
 * loaded flag before and inside a lock, so concurrent first callers parse the file only once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Calculation.Failsafe.Features;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Platform.Product
{
    internal class FailsafeTimingItemCache : Base.SelectionTool.Services.IFailsafeTimingItemCache
    {
        private const string XmlFileName = "SafetyReactionRuntimes.xml";
        private const string XmlFileNameOld = "SafetyReactionRuntimes_Old.xml";
        private const string XmlFolder = "Other";

        private readonly object _lockObj = new object();
        private readonly IProductDatabaseService _database;
        private readonly IFeatureService _featureService;
        private readonly IReadOnlyCollection<string> _ignoredIds;
        private readonly IXmlResourceService _xml;

        /// <summary>
        /// Keyed by the outer article, with one list of timing items per key. It stays null until
        /// Load succeeds.
        /// </summary>
        private Dictionary<string, List<FailsafeTimingItem>> _failsafeTimingItems;
        private bool _loaded;

        public FailsafeTimingItemCache(IXmlResourceService xml, IProductDatabaseService database, IFeatureService featureService)
        {
            _xml = xml;
            _database = database;
            _featureService = featureService;
            // The ignored ids are read once here, so later changes to them are not seen by this
            // cache.
            var ignoredIdsCache = new IgnoredIdsCache(xml, featureService);
            _ignoredIds = ignoredIdsCache.Cache;
        }

        /// <summary>
        /// The file is chosen each time this is evaluated, but it is read only once. Changing the
        /// feature mode after the first load does not reload the table.
        /// </summary>
        private string XmlFile =>
            _featureService.GetMode(NewFailsafeCalculationsFeature.Instance) != NewFailsafeCalculationsFeature.EnabledMode
                ? XmlFileNameOld
                : XmlFileName;

        private ValueWithUnit GetProperty(string mlfb, string key)
        {
            return _database.GetFirstOrDefaultPropertiesValue(mlfb, key);
        }

        internal Dictionary<string, List<FailsafeTimingItem>> Cache
        {
            get
            {
                Load();
                return _failsafeTimingItems;
            }
        }

        public IEnumerable<FailsafeTimingItem> ItemsFor(string mlfb)
        {
            // Both the lookup and the indexer go through Cache, and so through Load, which returns
            // at once after the first load.
            return Cache.ContainsKey(mlfb) ? Cache[mlfb] : Enumerable.Empty<FailsafeTimingItem>();
        }

        private void Load()
        {
            // This unlocked check makes every access after the first skip the lock.
            if (_loaded)
            {
                return;
            }

            lock (_lockObj)
            {
                // Checked again inside the lock because another thread may have finished loading
                // while this one waited.
                if (_loaded)
                {
                    return;
                }

                var reader = _xml.GetXmlReader(XmlFile, XmlFolder);

                if (reader == null)
                {
                    // Thrown when the resource service returns no reader. _loaded stays false, so
                    // the next access tries to load again.
                    throw new System.Exception("SafetyReactionRuntimes.xml is missing.");
                }

                _failsafeTimingItems = LoadData(reader);
                // This is set only after LoadData succeeds, so an exception while parsing leaves
                // the cache unloaded and retried on the next access.
                _loaded = true;
            }
        }

        private Dictionary<string, List<FailsafeTimingItem>> LoadData(XmlReader reader)
        {
            var xml = XElement.Load(reader);
            var failsafeTimingItems = new Dictionary<string, List<FailsafeTimingItem>>();

            foreach (var mlfbElement in xml.Elements())
            {
                var mlfb = GetMlfb(mlfbElement);

                // An ignored outer article is left out entirely, so ItemsFor returns an empty
                // sequence for it.
                if (_ignoredIds.Contains(mlfb))
                {
                    continue;
                }

                var items = new List<FailsafeTimingItem>();

                foreach (var failsafeTimingElement in mlfbElement.Elements())
                {
                    var failsafeMlfb = GetMlfb(failsafeTimingElement);

                    if (_ignoredIds.Contains(failsafeMlfb))
                    {
                        continue;
                    }

                    // The "in" and "out" attribute texts are read as microseconds.
                    var timingInternalFailsafe =
                        ValueWithUnit.Create(failsafeTimingElement.Attribute(@"in")?.Value, Unit.MicroSecond);
                    var runtimeFailsafe =
                        ValueWithUnit.Create(failsafeTimingElement.Attribute(@"out")?.Value, Unit.MicroSecond);
                    // Reaction times are looked up per nested module article in the product
                    // database, not taken from the XML.
                    var runtimeInput =
                        GetProperty(failsafeMlfb, @"ReactionTimeInput");
                    var runtimeOutput =
                        GetProperty(failsafeMlfb, @"ReactionTimeOutput");
                    // The last timing value is always 0 ms for items built here.
                    items.Add(new FailsafeTimingItem(failsafeMlfb, runtimeInput, runtimeOutput,
                        timingInternalFailsafe, runtimeFailsafe, 0.As(Unit.MilliSecond)));
                }

                // Dictionary.Add throws on a duplicate key, so two outer elements with the same
                // name make the load fail and leave the cache unloaded.
                failsafeTimingItems.Add(mlfb, items);
            }

            return failsafeTimingItems;
        }

        /// <summary>
        /// Removes only the first character of the local element name. For example, an element
        /// named "A123" yields "123", and a one-character name yields an empty string.
        /// </summary>
        private string GetMlfb(XElement xElement)
        {
            var elementName = xElement.Name.LocalName;
            return elementName.Substring(1, elementName.Length - 1);
        }
    }
}
