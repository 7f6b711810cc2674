/*
 * Selects, in the explorer, the model element whose Id matches a given Guid. Each Visit override
 * checks only its own element. For a two-channel group it also searches the groups in the top and
 * bottom channels when the group itself does not match.
 */
using System;
using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer
{
    internal class SelectionVisitor : ModelBaseVisitor
    {
        private readonly ISafetyEvaluationExplorer _explorer;
        private readonly Guid _id;

        public SelectionVisitor(ISafetyEvaluationExplorer explorer, Guid id)
        {
            _explorer = explorer;
            _id = id;
        }

        public override void Visit(Area area)
        {
            if (area.Id == _id)
            {
                _explorer.Select(area);
            }
        }

        public override void Visit(Function function)
        {
            if (function.Id == _id)
            {
                _explorer.Select(function);
            }
        }

        public override void Visit(Group group)
        {
            if (group.Id == _id)
            {
                _explorer.Select(group);
            }
        }

        public override void Visit(TwoChannelGroup twoChannelGroup)
        {
            if (twoChannelGroup.Id == _id)
            {
                _explorer.Select(twoChannelGroup);
                // Returning here keeps a matching two-channel group from also being searched for a
                // child with the same Id.
                return;
            }

            var group = twoChannelGroup.TopChannel.Groups.Concat(twoChannelGroup.BottomChannel.Groups)
                .FirstOrDefault(g => g?.Id == _id);
            if (group != null)
            {
                _explorer.Select(group);
            }
        }
    }
}
