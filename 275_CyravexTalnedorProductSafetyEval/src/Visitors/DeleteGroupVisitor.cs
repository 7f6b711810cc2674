using System.Linq;

using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors {
    /// <summary>
    /// Deletes the group from the 'Areas' stored within the 'Root' object.
    /// By implementing the 'GroupBaseVisitor' abstract class we can call the accept method of a 'GroupBase'
    /// and differentiate between the 'Group' and the 'TwoChannelGroup'.
    /// </summary>
    public class DeleteGroupVisitor : DeleteVisitorBase {
        private readonly GroupBase _group;
        /// <summary>
        /// Constructor of the DeleteGroupVisitor.
        /// </summary>
        /// <param name="group">Group, which could but must not be part of a twoChannelGroup, that should be deleted.</param>
        /// <param name="root">The root of the tool, stored at the plugin.</param>
        public DeleteGroupVisitor(GroupBase group, Root root, IReadOnlyGraph graph, IPersistence persistence) : base(root, graph, persistence) {
            _group = group;
        }

        /// <inheritdoc />
        public override void Visit(Function function) {
            // The group is removed from all three lists because the caller does not say which one
            // holds it; removing from a list that lacks it does nothing.
            function.DetectionGroups.Remove(_group);
            function.EvaluationGroups.Remove(_group);
            function.ReactionGroups.Remove(_group);
            // Runs after the removal so the remaining-groups scan no longer sees this group and
            // its stored safety values can be dropped.
            RemoveObsoleteSafetyValues(_group);
        }

        /// <inheritdoc />
        public override void Visit(TwoChannelGroup twoChannelGroup) {
            // Only the first channel holding the group is cleared; a group present in both
            // channels is cleared from the top one only.
            if (twoChannelGroup.TopChannel.Groups.Contains(_group)) {
                // The cast yields null if the deleted item is a two-channel group, so only single
                // groups are cleared from a channel.
                SetSelectedGroupToNullInChannel(twoChannelGroup.TopChannel, _group as Group);
            }
            else if (twoChannelGroup.BottomChannel.Groups.Contains(_group)) {
                SetSelectedGroupToNullInChannel(twoChannelGroup.BottomChannel, _group as Group);
            }
        }
    }
}
