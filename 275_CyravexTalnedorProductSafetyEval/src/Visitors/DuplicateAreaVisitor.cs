using System.Linq;

using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors {
    /// <summary>
    /// Duplicates the selected area to the 'Areas' stored within the 'Root' object.
    /// </summary>
    public sealed class DuplicateAreaVisitor : DuplicateVisitorBase {
        private readonly Root _root;
        private readonly Area _selectedArea;

        /// <summary>
        /// Constructor of the DuplicateAreaVisitor.
        /// </summary>
        /// <param name="root">The root of the tool, stored at the plugin.</param>
        /// <param name="selectedArea">The object, which should be duplicated </param>
        public DuplicateAreaVisitor(Root root, Area selectedArea) {
            _root = root;
            _selectedArea = selectedArea;
        }

        /// <inheritdoc />
        public override void Visit(Root root) {
            // Without a selected area nothing is duplicated.
            if (_selectedArea == null) {
                return;
            }

            // The clone is renamed with a free " (n)" suffix so sibling areas keep distinct names.
            var newArea = _selectedArea.Clone();
            newArea.Name = GetNewName(root.Areas.Select(a => a.Name), _selectedArea.Name);
            _root.Areas.Add(newArea);
        }
    }
}
