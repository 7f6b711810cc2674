/*
 * Base class for every navigation tree node, defining the name, icon, model item, children and
 * selection hook that the tree binds to. Expansion state is stored on the model item and saved
 * through the explorer whenever it changes.
 */
using System.Collections.ObjectModel;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;

internal abstract class TreeItemViewModel : ViewModelBase
{
    public virtual string AutomationId => nameof(TreeItemViewModel);
    public abstract ObservableCollection<TreeItemViewModel> Children { get; }

    public virtual bool IsAlwaysExpanded { get; } = false;

    public virtual bool IsExpanded
    {
        // Nodes without a model item always report expanded and ignore writes.
        get => Item?.IsExpanded ?? true;
        set
        {
            if (Item == null || Item.IsExpanded == value)
            {
                return;
            }
            Item.IsExpanded = value;

            OnPropertyChanged();
            _explorer.Save();
        }
    }

    /// <summary>
    /// Plain property; setting it raises no change notification.
    /// </summary>
    public bool IsSelected { get; set; }

    public abstract TreeItemIcon Icon { get; }

    public abstract ModelBase Item { get; }

    public abstract string Name { get; }

    public abstract void SelectSelf(ISafetyEvaluationExplorer explorer);

    /// <summary>
    /// The default does nothing; nodes whose content can change override it.
    /// </summary>
    public virtual void Update() { }

    protected TreeItemViewModel(ISafetyEvaluationExplorer explorer)
    {
        _explorer = explorer;
    }

    private readonly ISafetyEvaluationExplorer _explorer;
}
