/*
 * Counts components by visiting groups: each plain Group adds one, while a two-channel group adds
 * nothing itself but passes each group of its top channel, then of its bottom channel, to Visit.
 */
using Cyravex.Collections;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing.DataObjects.DetailsDataObjects.Visitors
{
    public class GroupBaseComponentCountVisitor : GroupBaseVisitor
    {
        public int ComponentCount { get; private set; }

        public override void Visit(Group group)
        {
            ComponentCount += 1;
        }

        public override void Visit(TwoChannelGroup twoChannelGroup)
        {
            twoChannelGroup.TopChannel.Groups.ForEach(Visit);
            twoChannelGroup.BottomChannel.Groups.ForEach(Visit);
        }
    }
}
