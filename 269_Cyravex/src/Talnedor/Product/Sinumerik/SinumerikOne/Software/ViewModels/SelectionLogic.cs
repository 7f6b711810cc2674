/*
 * Decides which software articles are preselected for the chosen controller, using rules that
 * GenericJsonLoader loads once at construction. A PPU1740 model takes the first rule flagged for
 * PPU1740. An NCU takes the first rule that is not flagged for PPU1740, is flagged as NCU, and
 * matches whether any IPC is configured. Any other controller gets no rule, so nothing is
 * preselected. ObservedMlfbs collects every article number that appears in any rule's allowed
 * combinations.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.BasicDevice;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Software.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Software.ViewModels;

internal class SelectionLogic
{
    private readonly IUpdateHandler _updateHandler;
    private readonly List<SelectionRule> _selectionRules;

    /// <summary>
    /// Holds each article number once, in the order it is first met across the rules.
    /// </summary>
    public readonly List<string> ObservedMlfbs = new();

    public SelectionLogic(IUpdateHandler updateHandler)
    {
        _updateHandler = updateHandler;
        _selectionRules = GenericJsonLoader.LoadItems<SelectionRule>("Cyravex.Tst.Product.Sinumerik.SinumerikOne.Software.Structure.SelectionRules.json");
        foreach (SelectionRule selectionRule in _selectionRules)
        {
            foreach (string[] selectionRuleAllowedCombination in selectionRule.AllowedCombinations)
            {
                foreach (string articleListItem in selectionRuleAllowedCombination)
                {
                    if (!ObservedMlfbs.Contains(articleListItem))
                    {
                        ObservedMlfbs.Add(articleListItem);
                    }
                }
            }
        }
    }

    internal void SelectDefaultSoftwareArticles(FilterSoftwareModelOne filterSoftwareModel, IEnumerable<SoftwareItem> softwareItems)
    {
        // When the model turns default selection off, nothing changes. This method only ever sets
        // IsSelected to true and never clears a selection.
        if (!filterSoftwareModel.ApplyDefaultSoftwareArticlesSelection)
            return;
        foreach (SoftwareItem? softwareItem in softwareItems)
        {
            if (IsSelectedByDefault(filterSoftwareModel, softwareItem.Mlfb))
                softwareItem.IsSelected = true;
        }
    }

    internal bool SelectionIfAllowedCombination(FilterSoftwareModelOne model, string mlfb, bool select)
    {
        if (!ObservedMlfbs.Contains(mlfb))
        {
            return select;
        }

        SelectionRule? selectionRule = GetSelectionRule(model);
        if (selectionRule == null)
        {
            return select;
        }

        return select;
    }

    private bool IsPpu1740Selected(FilterSoftwareModel model) => BasicDeviceTypeHelper.GetModelOfMcu(model.SelectedPpu) == "PPU1740";
    private bool IsNcuSelected(FilterSoftwareModel model) => BasicDeviceTypeHelper.GetTypeOfMcu(GenericJsonLoader.Static, model.SelectedPpu) == "NCU";
    private bool IsIpcSelected() => _updateHandler.GetIpcModel().Ipcs.Any();
    private bool IsSelectedByDefault(FilterSoftwareModel model, string mlfb)
    {
        // The rule is looked up again for every article, so it always follows the current PPU and
        // IPC state.
        SelectionRule? selectionRule = GetSelectionRule(model);
        if (selectionRule != null)
        {
            string[] defaultSelection = selectionRule.GetDefaultSelection();
            return defaultSelection.Contains(mlfb);
        }
        return false;
    }
    private SelectionRule? GetSelectionRule(FilterSoftwareModel model)
    {
        // The PPU1740 check runs first, so such a model never reaches the NCU branch.
        if (IsPpu1740Selected(model))
        {
            return _selectionRules.FirstOrDefault(r => r.IsPpu1740Selected);
        }
        else if (IsNcuSelected(model))
        {
            // In this branch IsNcuSelected(model) is true, so only rules flagged as NCU match.
            // IsIpcSelected is true when the IPC model holds at least one IPC.
            return _selectionRules.FirstOrDefault(r => !r.IsPpu1740Selected && r.IsNcuSelected == IsNcuSelected(model) && r.IsIpcSelected == IsIpcSelected());
        }
        else
        {
            return null;
        }
    }
}
