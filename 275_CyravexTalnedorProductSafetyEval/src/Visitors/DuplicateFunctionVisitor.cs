using System.Linq;

using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors {
    /// <summary>
    /// Duplicates the selected Function and its group to the 'Area' stored within the 'Root' object.
    /// </summary>
    public sealed class DuplicateFunctionVisitor : DuplicateVisitorBase {
        private readonly Area _area;
        private readonly Function _selectedFunction;

        /// <summary>
        /// Constructor of the DuplicateFunctionVisitor.
        /// </summary>
        /// <param name="area">Area, in which the duplicated function should be added.</param>
        /// <param name="selectedFunction">The object, which should be duplicated </param>
        public DuplicateFunctionVisitor(Area area, Function selectedFunction) {
            _area = area;
            _selectedFunction = selectedFunction;
        }

        /// <inheritdoc />
        public override void Visit(Function function) {
            // Every function is visited, so only the one whose id matches the selected function
            // gets copied, and only once.
            if (_selectedFunction == null || function.Id != _selectedFunction.Id) {
                return;
            }

            var newFunction = _selectedFunction.Clone();
            // Names are taken from the target area, which may differ from the source function's
            // area.
            newFunction.Name = GetNewName(_area.Functions.Select(f => f.Name), _selectedFunction.Name);
            // The copy is added to the given area, not necessarily the area the source came from.
            _area.Functions.Add(newFunction);
        }
    }
}
