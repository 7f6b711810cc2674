/*
 * Removes the selected area from the root. Only if that removal succeeds, it drops the stored
 * safety values of every single group in every function of the area.
 */
using System.Linq;

using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors
{
    public sealed class DeleteAreaVisitor : DeleteVisitorBase
    {
        private readonly Area _selectedArea;

        public DeleteAreaVisitor(Area selectedArea, Root root, IPersistence persistence, IReadOnlyGraph graph)
            : base(root, graph, persistence)
        {
            _selectedArea = selectedArea;
        }

        public override void Visit(Root root)
        {
            if (_selectedArea == null)
            {
                return;
            }

            var result = root.Areas.Remove(_selectedArea);

            // Remove returns false when the area is not in the root's list, and then no safety
            // values are touched.
            if (!result)
                return;

            RemoveObsoleteSafetyValues(_selectedArea);
        }

        private void RemoveObsoleteSafetyValues(Area area)
        {
            // Each group in AllGroups is expanded through GetSingleGroups before its values are
            // removed.
            foreach (var group in area.Functions.SelectMany(f => f.AllGroups.SelectMany(GetSingleGroups)))
                RemoveObsoleteSafetyValues(group);
        }
    }
}
