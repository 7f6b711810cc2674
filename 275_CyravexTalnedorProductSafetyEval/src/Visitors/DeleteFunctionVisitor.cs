/*
 * Removes the selected function from each visited area and drops the stored safety values of every
 * single group in that function.
 */
using System.Linq;

using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors
{
    public sealed class DeleteFunctionVisitor : DeleteVisitorBase
    {
        private readonly Function _selectedFunction;

        public DeleteFunctionVisitor(Function selectedFunction, Root root, IPersistence persistence, IReadOnlyGraph graph)
            : base(root, graph, persistence)
        {
            _selectedFunction = selectedFunction;
        }

        public override void Visit(Area area)
        {
            if (_selectedFunction == null)
            {
                return;
            }

            // The result of Remove is ignored, so the cleanup runs for every visited area, even
            // one that did not contain the function.
            area.Functions.Remove(_selectedFunction);

            RemoveObsoleteSafetyValues(_selectedFunction);
        }

        private void RemoveObsoleteSafetyValues(Function function)
        {
            foreach (var group in function.AllGroups.SelectMany(GetSingleGroups))
                RemoveObsoleteSafetyValues(group);
        }
    }
}
