/*
 * Builds a rack info lookup keyed by RackMlfb from the RackInfos schema file. Rows are filtered
 * against the ignored ids and have their string fields interned, following the same steps as
 * RackInfosByIdCache.
 */
using System.Collections.Generic;
using Cyravex.Base.Services.Resources;
using Cyravex.Collections;
using System.Linq;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    internal class RackInfosByMlfbCache : XmlDatabaseServiceCache<Dictionary<string, IList<RackInfosRackInfo>>>
    {
        public RackInfosByMlfbCache(IXmlResourceService xmlResourceService, IReadOnlyCollection<string?> ignoredIds) : base(xmlResourceService, ignoredIds)
        {
            // nothing
        }

        protected override Dictionary<string, IList<RackInfosRackInfo>> GetContent()

        {
            var rackInfos = LoadXmlSchemaFile<RackInfos>("RackInfos");
            // ToArray materializes the filtered rows once, so InternalizeStrings and AddToCache
            // see the same objects.
            var filteredItems = FilterByIgnoredIds(rackInfos.RackInfo, item => item.RackMlfb).ToArray();
            Array.ForEach(filteredItems, InternalizeStrings);
            var dictionary = new Dictionary<string, IList<RackInfosRackInfo>>();
            // Rows are keyed here by their RackMlfb, whereas RackInfosByIdCache keys the same
            // filtered rows by RackInfoID.
            AddToCache(dictionary, filteredItems, p => GetInterned(p.RackMlfb));
            // Only values that are List instances get TrimExcess; any other IList implementation
            // is skipped by OfType.
            foreach (var item in dictionary.Values.OfType<List<RackInfosRackInfo>>())
            {
                item.TrimExcess();
            }
            return dictionary;
        }

        /// <summary>
        /// Interning lets equal DeviceType, RackMlfb, RackType and SlotName values share one
        /// instance across rows.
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
