using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    /// <summary>
    /// Maps each RackInfoID to ModuleMlfb values read from the SlotAssignments schema, after rows
    /// are filtered by ModuleMlfb against the ignored ids.
    /// </summary>
    internal class SlotAssignmentsByIdCache : XmlDatabaseServiceCache<Dictionary<int, IList<string>>>
    {
        public SlotAssignmentsByIdCache(IXmlResourceService xmlResourceService, IReadOnlyCollection<string?> ignoredIds) : base(xmlResourceService, ignoredIds)
        {
            // nothing
        }

        protected override Dictionary<int, IList<string>> GetContent()
        {
            var slotAssignments = LoadXmlSchemaFile<SlotAssignments>("SlotAssignments");
            var filteredItems = FilterByIgnoredIds(slotAssignments.SlotAssignment, item => item.ModuleMlfb);
            var dictionary = new Dictionary<int, IList<string>>();
            foreach (var assignment in filteredItems)
            {
                // Each row is passed as a one-element list. The key selector ignores that element
                // and returns the captured assignment's RackInfoID, so each row is filed under its
                // own rack info id.
                AddToCache(dictionary, new List<string> { GetInterned(assignment.ModuleMlfb) }, _ => assignment.RackInfoID);
            }

            // Only values that are List instances are trimmed; OfType skips other IList
            // implementations.
            foreach (var item in dictionary.Values.OfType<List<string>>())
            {
                item.TrimExcess();
            }
            return dictionary;
        }
    }
}
