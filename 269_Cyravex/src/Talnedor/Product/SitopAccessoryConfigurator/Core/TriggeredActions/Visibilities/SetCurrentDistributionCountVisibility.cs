/*
 * Ties the distribution count option to the current distribution switch. The count is shown when
 * the switch is true; otherwise it is hidden and reset to its minimum.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core.TriggeredActions.Visibilities;

internal class SetCurrentDistributionCountVisibility : SitopTriggeredAction
{
    #region Public properties

    public override IEnumerable<string> Triggers
    {
        get { yield return "CurrentDistribution"; }
    }

    #endregion Public properties

    #region Public methods

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        UserSelectionConfiguratorOptionalBool currentDistributionOption = StructureHelper.GetCurrentDistributionOption(model);
        UserSelectionConfiguratorOptionalInt currentDistributionCountOption =
            StructureHelper.GetCurrentDistributionCountOption(model);

        // An unset switch is treated the same as off.
        if (currentDistributionOption.HasValue && currentDistributionOption.Value)
        {
            SetVisibility(currentDistributionCountOption, () => true);
        } else
        {
            SetVisibility(currentDistributionCountOption, () => false);
            // Resetting here discards any count entered earlier, so when the switch is turned on
            // again the count starts at its minimum.
            currentDistributionCountOption.Value = currentDistributionCountOption.MinValue;
        }
    }

    #endregion Public methods
}
