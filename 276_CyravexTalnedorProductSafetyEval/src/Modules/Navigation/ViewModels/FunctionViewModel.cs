/*
 * Represents one safety function as a tree node with three folder children, Detection, Evaluation
 * and Reaction, all built once in the constructor. Update refreshes the function's own name
 * bindings and then has each folder resync its group list with the function.
 */
using System.Collections.ObjectModel;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;

internal class FunctionViewModel : TreeItemViewModel
{
    public FunctionViewModel(Function function, ITranslatorFactory translator, ISafetyEvaluationExplorer explorer)
        : base(explorer)
    {
        Function = function;

        // The folder list itself is never synchronised against the model; only the folders' own
        // children change later.
        Children = new ObservableCollection<TreeItemViewModel>
                   {
                       new FolderViewModel("Detection", function, translator, explorer),
                       new FolderViewModel("Evaluation", function, translator, explorer),
                       new FolderViewModel("Reaction", function, translator, explorer)
                   };
    }

    public override string AutomationId => Function?.Name ?? "";

    public override ObservableCollection<TreeItemViewModel> Children { get; }
    public Function Function { get; }
    public override TreeItemIcon Icon => TreeItemIcon.SafetyFunction;
    public override ModelBase Item => Function;
    public override string Name => Function.Name;

    public override void SelectSelf(ISafetyEvaluationExplorer explorer)
    {
        explorer.Select(Function);
    }

    public override void Update()
    {
        OnPropertyChanged(nameof(AutomationId));
        OnPropertyChanged(nameof(Name));

        // This is where the folders pick up groups of this function that were added, removed or
        // reordered.
        foreach (var items in Children)
        {
            items?.Update();
        }
    }
}
