/*
 * Builds a two-level selection tree for the report dialog: the areas of a root, each with its
 * functions as children. It then turns the user's choices into a flat sequence of objects to
 * report. A selected function also brings all of its groups into that sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;


namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels
{
    internal class ReportDialogTreeSelection
    {
        public IEnumerable<TreeSelectionViewModel> CreateSelectionTree (Root root, ITreeSelectionListener selectionListener)
        {
            var treeRoot = new List<TreeSelectionViewModel>();
            foreach (var area in root.Areas)
            {
                // Area nodes have no parent. Every node shares the same listener and is created
                // with the same `true` flag.
                var userNode = new TreeSelectionViewModel(area, area.Name, null, true, selectionListener);
                foreach (var function in area.Functions)
                {
                    var functionNode = new TreeSelectionViewModel(function, function.Name, userNode, true, selectionListener);
                    userNode.Children.Add(functionNode);
                }

                treeRoot.Add(userNode);
            }

            return treeRoot;
        }

        /// <summary>
        /// Recursive post-order walk: children come before their parent. For example, area A with
        /// functions F1 and F2 yields F1, F2, A.
        /// </summary>
        private static IEnumerable<TreeSelectionViewModel> Flatten (IEnumerable<TreeSelectionViewModel> items)
            => items.SelectMany(it => Flatten(it.Children).Concat(new[] { it }));

        /// <summary>
        /// A lazy iterator: the tree is walked again each time the result is enumerated, using the
        /// selection state at that moment.
        /// </summary>
        public IEnumerable<object> GetReportingObjects (IEnumerable<TreeSelectionViewModel> items)
        {
            // Skips nodes with no value as well as unselected nodes. An area's functions are
            // therefore reported only if they themselves are selected.
            var source = Flatten(items).Where(it => it.Value != null && it.IsSelected).Select(it => it.Value);

            foreach (var selectedItem in source)
            {
                yield return selectedItem;
                // Groups are yielded right after their function, whether or not they appear in the
                // tree.
                if (selectedItem is Function aFunction)
                {
                    foreach (var group in aFunction.AllGroups)
                    {
                        yield return group;
                    }
                }
            }
        }
    }
}
