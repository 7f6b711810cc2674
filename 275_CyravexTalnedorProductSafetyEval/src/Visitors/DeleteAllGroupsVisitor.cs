/*
 * When visiting the function whose Id matches the stored one, empties that function's group list
 * for the chosen subsystem. It then removes the stored safety values of each removed group through
 * the base class. Functions with other Ids are left untouched.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors
{
    public class DeleteAllGroupsVisitor : DeleteVisitorBase
    {
        private readonly Function _function;
        private readonly SubsystemType _subsystemType;

        public DeleteAllGroupsVisitor(Function function, SubsystemType subsystemType, Root root, IReadOnlyGraph graph, IPersistence persistence)
            : base(root, graph, persistence)
        {
            _function = function;
            _subsystemType = subsystemType;
        }

        public override void Visit(Function function)
        {
            if(function.Id != _function.Id)
            {
                return;
            }

            var allGroupsBase = GroupsWithSubsystem(function);
            // The groups are copied before Clear because the returned list is the function's own,
            // and clearing it first would leave nothing to clean up.
            var allGroups = allGroupsBase.ToList();

            allGroupsBase.Clear();

            foreach (var group in allGroups)
                RemoveObsoleteSafetyValues(group);
        }

        private List<GroupBase> GroupsWithSubsystem(Function function)
        {
            // An unknown subsystem yields a new empty list, so nothing is removed.
            var subsystemGroup = _subsystemType switch
            {
                SubsystemType.Detection => function.DetectionGroups,
                SubsystemType.Evaluation => function.EvaluationGroups,
                SubsystemType.Reaction => function.ReactionGroups,
                _ => new List<GroupBase>()
            };

            return subsystemGroup;
        }
    }
}
