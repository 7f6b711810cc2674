/*
 * Duplicates the area or function behind the given view model when the visitor reaches the
 * matching model object. The clone is added next to the original and then selected through the
 * explorer. The constructor captures the explorer's root and unwraps the selection once; a
 * selection of any other view model type leaves both targets null.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.Visitors;

/// <summary>
///     Visitor zum Kopieren von Area oder Function.
/// </summary>
class CopyVisitor : ModelBaseVisitor
{
    private readonly ISafetyEvaluationExplorer _explorer;
    private readonly Root _root;
    private readonly Area _selectedArea;
    private readonly Function _selectedFunction;

    public CopyVisitor(ISafetyEvaluationExplorer explorer, ViewModelBase selected)
    {
        _explorer       = explorer;
        _root           = _explorer.Root;
        _selectedArea   = (selected as AreaViewModel)?.Area;
        _selectedFunction = (selected as FunctionViewModel)?.Function;
    }

    public override void Visit(Area area)
    {
        // Matching is by Id, and the selected area must still be in the root's list; a clone is
        // only made during the visit of the area whose Id equals the selection's.
        if (!_root.Areas.Contains(_selectedArea) || _selectedArea.Id != area.Id)
        {
            return;
        }

        var newArea = _selectedArea.Clone();
        _root.Areas.Add(newArea);
        _explorer.Updated();
        _explorer.Select(newArea);
    }

    public override void Visit(Function function)
    {
        // Matching is by Id, and it is the visited function that gets cloned, not the stored
        // selection.
        if (function is null || _selectedFunction is null || _selectedFunction.Id != function.Id)
        {
            return;
        }

        // The owning area is found by searching the root's areas for one whose function list
        // contains this function; if no area does, nothing is copied.
        var area = _root.Areas.FirstOrDefault(area => area.Functions.Contains(function));
        if (area is null)
        {
            return;
        }

        var newFunction = function.Clone();
        area.Functions.Add(newFunction);
        _explorer.Updated();
        _explorer.Select(newFunction);
    }
}
