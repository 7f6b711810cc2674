/*
 * Moves a selected model item from one parent to another while a model tree is visited: an Area
 * between Root nodes or a Function between Area nodes. Each visit compares the visited node with
 * the source and the target by Equals. It removes the selected item from a matching source and
 * adds it to a matching target, then selects the moved item in the explorer. Nothing happens for a
 * node that matches neither parent or when the selected item is of another type.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.Visitors
{
    internal class MoveVisitor<TSelected, TParent>
        : ModelBaseVisitor
    {
        private readonly ISafetyEvaluationExplorer _explorer;
        private readonly TSelected _selected;
        private readonly TParent _source;
        private readonly TParent _target;

        public MoveVisitor(ISafetyEvaluationExplorer explorer, TSelected selected, TParent source, TParent target)
        {
            _explorer = explorer;
            _selected = selected;
            _source = source;
            _target = target;
        }

        public override void Visit(Root root)
        {
            // The source and target checks are independent, so when both match the same node the
            // item is removed and then added again.
            if (root.Equals(_source))
            {
                if (_selected is Area area) 
                    root.Areas.Remove(area);
            }

            if (root.Equals(_target))
            {
                if (_selected is Area area)
                {
                    root.Areas.Add(area);
                    _explorer.Select(area);
                }
            }
        }

        public override void Visit(Area area)
        {
            if (area.Equals(_source))
            {
                if (_selected is Function function) 
                    area.Functions.Remove(function);
            }

            if (area.Equals(_target))
            {
                if (_selected is Function function)
                {
                    area.Functions.Add(function);
                    _explorer.Select(function);
                }
            }
        }
    }
}
