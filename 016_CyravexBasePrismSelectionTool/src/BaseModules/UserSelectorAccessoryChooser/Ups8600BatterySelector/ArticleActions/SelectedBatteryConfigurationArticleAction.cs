/*
 * Turns the battery configuration chosen in the power-failure bridging selector into article
 * lines, each pairing an MLFB string with a quantity. The mode fixed at construction picks the
 * path. Buf mode walks every configuration in the list in child order and emits one pair per
 * complete entry. Other modes read only the single selected configuration and emit at most one
 * pair.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector.ArticleActions;

internal class SelectedBatteryConfigurationArticleAction : IArticleAction
{
    private readonly Psu8600PowerFailureBridgingSelectorMode _selectorMode;

    public SelectedBatteryConfigurationArticleAction(Psu8600PowerFailureBridgingSelectorMode selectorMode)
    {
        _selectorMode = selectorMode;
    }

    public IEnumerable<global::System.Tuple<string,int>> GetArticles(IGraph model)
    {
        if (_selectorMode == Psu8600PowerFailureBridgingSelectorMode.Buf)
        {
            // The Buf path is a lazy iterator. The model is read only when the caller enumerates,
            // so results reflect its state at that moment.
            return CreateBufTuples(model);
        }

        return CreateUpsTuples(model);
    }

    private IEnumerable<global::System.Tuple<string, int>> CreateUpsTuples(IGraph model)
    {
        var selectedConfiguration = StructureHelper.GetSelectedBatteryConfigurationComposition(model, _selectorMode);
        var mlfbOption = StructureHelper.GetMlfbOption(model, selectedConfiguration);
        var countOption = StructureHelper.GetCountOption(model, selectedConfiguration);
        // Both MLFB and count are needed. If either is unset, the result is empty rather than a
        // partial article.
        if (!mlfbOption.HasValue || !countOption.HasValue)
        {
            return Enumerable.Empty<global::System.Tuple<string, int>>();
        }

        return new List<global::System.Tuple<string, int>>
        {
            new global::System.Tuple<string, int>(mlfbOption.Value, countOption.Value)
        };
    }

    private IEnumerable<global::System.Tuple<string, int>> CreateBufTuples(IGraph model)
    {
        var batteryList = StructureHelper.GetBatteryConfigurationsList(model, _selectorMode);
        // Output order follows GetOrderedChildren, so articles appear in list order.
        foreach (var element in UserSelectionConfiguratorListHelper.GetOrderedChildren(model, batteryList))
        {
            var mlfbOption = StructureHelper.GetMlfbOption(model, element);
            var countOption = StructureHelper.GetCountOption(model, element);
            // Incomplete entries are skipped silently. Three children with one lacking a count
            // yield two pairs.
            if (mlfbOption.HasValue && countOption.HasValue)
            {
                var tuple = new global::System.Tuple<string, int>(mlfbOption.Value, countOption.Value);
                yield return tuple;
            }
        }
    }
}
