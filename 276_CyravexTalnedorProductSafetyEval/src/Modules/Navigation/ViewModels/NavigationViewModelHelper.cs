/*
 * Synchronises a list of view models with a list of models in place, keeping existing view model
 * instances where it can so that their bound state survives. Because both type parameters are
 * classes, models are compared by reference.
 */
using System.Diagnostics.CodeAnalysis;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;

[SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:File may only contain a single type", Justification = "<Pending>")]
[SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1204:Static elements should appear before instance elements", Justification = "<Pending>")]
internal class NavigationViewModelHelper
{
    public static void UpdateViewModels<TModel, TVm>(IList<TModel> modelCollection, IList<TVm> vmCollection, Func<TModel, TVm> createVm, Func<TVm, TModel> getModelFromVm, Action<TVm> updateVm) where TModel : class where TVm : class
    {
        var index = 0;
        // Walks the models in order so that position index holds the view model for the current
        // model: it appends when past the end, reuses a match, replaces a view model whose model
        // is gone, swaps in a match from further along, or inserts a new one. Example: models
        // [A,B,C] with view models [B,A] first swap A forward, then reuse B and append C, giving
        // [A,B,C].
        foreach (var modelItem in modelCollection)
        {
            if (index >= vmCollection.Count)
            {
                vmCollection.Insert(index, createVm(modelItem));
                index++;
                continue;
            }

            var vmItem = vmCollection[index];
            if (getModelFromVm(vmItem) == modelItem)
            {
                updateVm(vmItem);
                index++;
                continue;
            }

            //if current item is no longer in the model collection replace it
            if (!modelCollection.Contains(getModelFromVm(vmItem)))
            {
                vmCollection[index] = createVm(modelItem);
                index++;
                continue;
            }

            if (vmCollection.Any(vm => getModelFromVm(vm) == modelItem))
            {
                //if an item is on wrong position switch with current item
                var item = vmCollection.First(vm => getModelFromVm(vm) == modelItem);
                vmCollection[vmCollection.IndexOf(item)] = vmCollection[index];
                vmCollection[index] = item;
                updateVm(item);
                index++;
                continue;
            }

            //if no item off collection match add item to collection
            vmCollection.Insert(index, createVm(modelItem));
            index++;
        }

        if (vmCollection.Count <= modelCollection.Count)
        {
            return;
        }

        // Removes surplus view models from the end; e.g. models [A] with view models [A,X] drop X.
        for (var i = vmCollection.Count - 1; i >= modelCollection.Count; i--)
        {
            vmCollection.RemoveAt(i);
        }
    }
}
