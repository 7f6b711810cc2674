/*
 * Collects equipment identifiers from a visited group. A single group yields one entry, and a
 * two-channel group yields those of its top channel and then its bottom channel. Each visit clears
 * the public list first, so the list holds only the last visited group's identifiers.
 */
using System.Collections.Generic;
using System.Linq;

using Cyravex.Collections.Generic;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors {
    public class ExtractEquipmentIdentifierVisitor : GroupBaseVisitor {
        public IList<string> EquipmentIdentifiers { get; } = new List<string>();

        public override void Visit(Group group) {
            EquipmentIdentifiers.Clear();
            EquipmentIdentifiers.Add(ExtractEquipmentIdentifier(group));
        }

        public override void Visit(TwoChannelGroup twoChannelGroup) {
            EquipmentIdentifiers.Clear();
            EquipmentIdentifiers.AddRange(ExtractEquipmentIdentifiers(twoChannelGroup.TopChannel));
            EquipmentIdentifiers.AddRange(ExtractEquipmentIdentifiers(twoChannelGroup.BottomChannel));
        }

        private static IEnumerable<string> ExtractEquipmentIdentifiers(Channel channel) {
            // Null slots are dropped before reading, so an unassigned channel position adds
            // nothing to the list.
            return channel.Groups
                          .Where(g => g != null)
                          .Select(ExtractEquipmentIdentifier);
        }

        private static string ExtractEquipmentIdentifier(Group group) {
            return group.EquipmentIdentifier;
        }
    }
}
