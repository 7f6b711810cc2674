/*
 * Represents a single group as a leaf node in the navigation tree. It picks its icon from the
 * group's subsystem type, and its Update only raises change notifications for AutomationId and
 * Name, so bindings reread the group's current name.
 */
using System.Collections.ObjectModel;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;

internal class GroupViewModel : TreeItemViewModel
{
    /// <summary>
    /// Nothing in this class adds children.
    /// </summary>
    public override ObservableCollection<TreeItemViewModel> Children { get; } = [];

    public GroupViewModel(Group group, ISafetyEvaluationExplorer explorer)
        : base(explorer)
    {
        Group = group;
    }

    public override string AutomationId => Group?.Name ?? "";

    public Group Group { get; }

    /// <summary>
    /// Subsystem types other than the three listed show the None icon.
    /// </summary>
    public override TreeItemIcon Icon => Group.SubsystemType switch
                                         {
                                             SubsystemType.Detection => TreeItemIcon.Detection,
                                             SubsystemType.Evaluation => TreeItemIcon.Evaluation,
                                             SubsystemType.Reaction => TreeItemIcon.Reaction,
                                             _ => TreeItemIcon.None
                                         };

    public override ModelBase Item => Group;
    public override string Name => Group.Name;

    public override void SelectSelf(ISafetyEvaluationExplorer explorer)
    {
        explorer.Select(Group);
    }

    public override void Update()
    {
        // No child sync is needed here, only a reread of the name.
        OnPropertyChanged(nameof(AutomationId));
        OnPropertyChanged(nameof(Name));
    }
}
