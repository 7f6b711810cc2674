/*
 * Builds a lookup from Mlfb to the pin assignments listed for it in the PinAssignments XML schema
 * file, skipping entries whose Mlfb matches the ignored ids. The steps run in a fixed order:
 * filter, replace the five string fields with GetInterned results, group by the replaced Mlfb,
 * then trim each List to its count. For example, three kept rows with Mlfb A, A and B yield two
 * keys, A with two rows and B with one.
 */
using Cyravex.Base.Services.Resources;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    internal class PinAssignmentsCache : XmlDatabaseServiceCache<Dictionary<string, IList<PinAssignmentsPinAssignment>>>
    {
        public PinAssignmentsCache(IXmlResourceService xmlResourceService, IReadOnlyCollection<string> ignoredIds)
            : base(xmlResourceService, ignoredIds)
        {
        }

        protected override Dictionary<string, IList<PinAssignmentsPinAssignment>> GetContent()
        {
            PinAssignments pinAssignments = LoadXmlSchemaFile<PinAssignments>("PinAssignments");

            // The array keeps one materialized set of entries for both the in-place string
            // replacement and the grouping.
            var filteredPinAssignments = FilterByIgnoredIds(pinAssignments.PinAssignment, item => item.Mlfb).ToArray();

            Array.ForEach(filteredPinAssignments, InternalizeString);

            var result = new Dictionary<string, IList<PinAssignmentsPinAssignment>>();

            AddToCache(result, filteredPinAssignments, p => GetInterned(p.Mlfb));

            foreach (var values in result.Values.OfType<List<PinAssignmentsPinAssignment>>())
            {
                values.TrimExcess();
            }

            return result;
        }

        private static void InternalizeString(PinAssignmentsPinAssignment pinAssignment)
        {
            pinAssignment.Mapping = GetInterned(pinAssignment.Mapping);
            pinAssignment.MappingValue = GetInterned(pinAssignment.MappingValue);
            pinAssignment.Mlfb = GetInterned(pinAssignment.Mlfb);
            pinAssignment.TablePosition = GetInterned(pinAssignment.TablePosition);
            pinAssignment.TablePositionText = GetInterned(pinAssignment.TablePositionText);
        }
    }
}
