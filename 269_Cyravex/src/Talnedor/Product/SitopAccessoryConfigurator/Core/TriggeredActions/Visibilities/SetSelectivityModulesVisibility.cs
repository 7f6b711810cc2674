/*
 * Shows the selectivity-modules list only while the current distribution count has a value above
 * zero. This is re-evaluated whenever that count changes.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core.TriggeredActions.Visibilities;

internal class SetSelectivityModulesVisibility : SitopTriggeredAction
{
    #region Public properties

    public override IEnumerable<string> Triggers
    {
        get { yield return "CurrentDistributionCount"; }
    }

    #endregion Public properties

    #region Public methods

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        UserSelectionConfiguratorOptionalInt currentDistributionCountOption =
            StructureHelper.GetCurrentDistributionCountOption(model);
        UserSelectionConfiguratorList selectivityModulesContainer = StructureHelper.GetSelectivityModulesListOption(model);

        // Only Visible is set. Hiding the list leaves its elements and their values unchanged.
        SetVisibility(selectivityModulesContainer,
                      () => currentDistributionCountOption.HasValue && currentDistributionCountOption.Value > 0);
    }

    #endregion Public methods
}
