using System.Linq;

using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors {
    /// <summary>
    /// Checks if the group has an group, which have the same unique id.
    /// </summary>
    public class HasOrContainsGroupIdVisitor : GroupBaseVisitor {
        private readonly GroupBase _groupBase;

        /// <summary>
        /// Response to the visit; is set to true if there exists an group or an copy of the group with same unique id.
        /// </summary>
        public bool SameGroupId { get; private set; }

        /// <summary>
        /// Constructor of the <see cref="HasOrContainsGroupIdVisitor"/>
        /// </summary>
        /// <param name="groupBase">The <see cref="Group"/> or <see cref="TwoChannelGroup"/>, where we search for matching uniqueIds</param>
        public HasOrContainsGroupIdVisitor(GroupBase groupBase) {
            _groupBase = groupBase;
        }

        /// <inheritdoc />
        public override void Visit(Group group) {
            SameGroupId = HasSameGroupId(group);
        }

        /// <inheritdoc />
        public override void Visit(TwoChannelGroup twoChannelGroup) {
            // Matches the two-channel group itself first, then any group inside either channel.
            SameGroupId = HasSameGroupId(twoChannelGroup);

            if (!SameGroupId) {
                SameGroupId = twoChannelGroup.TopChannel.Groups.Any(HasSameGroupId);
            }

            if (!SameGroupId) {
                SameGroupId = twoChannelGroup.BottomChannel.Groups.Any(HasSameGroupId);
            }
        }

        private bool HasSameGroupId(GroupBase groupBase) {
            // Null channel slots never match.
            return groupBase != null && groupBase.Id == _groupBase.Id;
        }
    }
}
