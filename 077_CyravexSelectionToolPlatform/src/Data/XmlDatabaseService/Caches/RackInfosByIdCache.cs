/*
 * Builds the rack info lookup keyed by RackInfoID from the RackInfos schema file. Rows are first
 * filtered by RackMlfb against the ignored ids given to the constructor, and their string fields
 * are then interned.
 */
using System.Collections.Generic;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;
using System.Linq;
using Cyravex.Collections;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    internal class RackInfosByIdCache : XmlDatabaseServiceCache<Dictionary<int, IList<RackInfosRackInfo>>>
    {
        public RackInfosByIdCache(IXmlResourceService xmlResourceService, IReadOnlyCollection<string?> ignoredIds) : base(xmlResourceService, ignoredIds)
        {
            // nothing
        }

        protected override Dictionary<int, IList<RackInfosRackInfo>> GetContent()
        {
            var rackInfos = LoadXmlSchemaFile<RackInfos>("RackInfos");
            // ToArray materializes the filtered sequence once, so interning and grouping work on
            // the same objects.
            var filteredItems = FilterByIgnoredIds(rackInfos.RackInfo, item => item.RackMlfb).ToArray();
            Array.ForEach(filteredItems, InternalizeStrings);
            var dictionary = new Dictionary<int, IList<RackInfosRackInfo>>();
            AddToCache(dictionary, filteredItems, p => p.RackInfoID);
            // Only values that are List instances are trimmed; OfType skips any other IList
            // implementation.
            foreach (var item in dictionary.Values.OfType<List<RackInfosRackInfo>>())
            {
                item.TrimExcess();
            }
            return dictionary;
        }

        /// <summary>
        /// Interning lets equal strings across many rack info rows share one instance.
        /// </summary>
        private static void InternalizeStrings(RackInfosRackInfo rackInfo)
        {
            rackInfo.DeviceType = GetInterned(rackInfo.DeviceType);
            rackInfo.RackMlfb = GetInterned(rackInfo.RackMlfb);
            rackInfo.RackType = GetInterned(rackInfo.RackType);
            rackInfo.SlotName = GetInterned(rackInfo.SlotName);
        }
    }
}
