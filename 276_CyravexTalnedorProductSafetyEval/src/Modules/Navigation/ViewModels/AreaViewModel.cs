/*
 * Represents one safety area as a tree node whose children are function nodes kept in step with
 * the area's function list. Each Update reuses existing FunctionViewModel instances whose Function
 * is the same object and forwards Update to them, creating nodes only for new functions and
 * dropping those whose function is gone.
 */
using System.Collections.ObjectModel;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;

internal class AreaViewModel : TreeItemViewModel
{
    public AreaViewModel(Area area, ITranslatorFactory translator, ISafetyEvaluationExplorer explorer)
        : base(explorer)
    {
        _translator = translator;
        _explorer = explorer;
        Area = area;

        // Fills the child list right away, so the node holds its functions before the tree first
        // shows it.
        Update();
    }

    public Area Area { get; }

    /// <summary>
    /// Joins name and standard, so two areas with the same name but different standards still get
    /// distinct ids.
    /// </summary>
    public override string AutomationId => $"{Area?.Name}_{Area?.Standard}";
    public override ObservableCollection<TreeItemViewModel> Children => _functions;
    public override TreeItemIcon Icon => TreeItemIcon.SafetyArea;
    public override ModelBase Item => Area;
    public override string Name => Area.Name;

    public override void SelectSelf(ISafetyEvaluationExplorer explorer)
    {
        explorer.Select(Area);
    }

    public override void Update()
    {
        OnPropertyChanged(nameof(AutomationId));
        OnPropertyChanged(nameof(Name));

        NavigationViewModelHelper.UpdateViewModels(
            Area.Functions,
            _functions,
            function => new FunctionViewModel(function, _translator, _explorer),
            vm => (vm as FunctionViewModel).Function,
            vm => vm.Update());
    }

    private readonly ObservableCollection<TreeItemViewModel> _functions = [];
    private readonly ITranslatorFactory _translator;
    private readonly ISafetyEvaluationExplorer _explorer;
}
