using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    /// <summary>
    /// Maps each ModuleMlfb to RackInfoID values, the inverse of SlotAssignmentsByIdCache. It reads
    /// the same SlotAssignments schema with the same filtering by ModuleMlfb against the ignored
    /// ids.
    /// </summary>
    internal class SlotAssignmentsByMlfbCache : XmlDatabaseServiceCache<Dictionary<string, IList<int>>>
    {
        public SlotAssignmentsByMlfbCache(IXmlResourceService xmlResourceService, IReadOnlyCollection<string?> ignoredIds) : base(xmlResourceService, ignoredIds)
        {
            // nothing
        }

        protected override Dictionary<string, IList<int>> GetContent()
        {
            var slotAssignments = LoadXmlSchemaFile<SlotAssignments>("SlotAssignments");
            var filteredItems = FilterByIgnoredIds(slotAssignments.SlotAssignment, item => item.ModuleMlfb);
            var dictionary = new Dictionary<string, IList<int>>();
            foreach (var assignment in filteredItems)
            {
                // The one-element list holds the row's RackInfoID, and the key selector returns
                // the captured row's interned ModuleMlfb instead of using the list element.
                AddToCache(dictionary, new List<int> { assignment.RackInfoID }, _ => GetInterned(assignment.ModuleMlfb));
            }
            // Trims only values that are List instances, as OfType skips other IList
            // implementations.
            foreach (var item in dictionary.Values.OfType<List<int>>())
            {
                item.TrimExcess();
            }
            return dictionary;
        }
    }
}
