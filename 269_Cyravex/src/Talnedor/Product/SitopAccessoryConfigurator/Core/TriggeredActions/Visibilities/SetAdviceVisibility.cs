/*
 * Shows the advice option only when the requested current distribution count is greater than the
 * number of outputs the configured selectivity modules provide.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core.TriggeredActions.Visibilities;

internal class SetAdviceVisibility : SitopTriggeredAction
{
    #region Public properties

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "CurrentDistributionCount";
            yield return "SelectivityModules";
            yield return "ModuleCount";
        }
    }

    #endregion Public properties

    #region Public methods

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        UserSelectionConfiguratorOptionalString? adviceOption =
            StructureHelper.GetAdviceOption(model);
        UserSelectionConfiguratorOptionalInt currentDistributionCountOption =
            StructureHelper.GetCurrentDistributionCountOption(model);

        // An unset count or a count of zero hides the advice without asking for the output count.
        if (!currentDistributionCountOption.HasValue || currentDistributionCountOption.Value == 0)
        {
            SetVisibility(adviceOption, () => false);
            return;
        }

        int outputCount = StructureHelper.GetConfiguredSelectivityModuleOutputCount(model);
        // Example: a count of 8 with modules giving 6 outputs shows the advice; a count of 6 with
        // 6 outputs hides it.
        SetVisibility(adviceOption, () => currentDistributionCountOption.Value > outputCount);
    }

    #endregion Public methods
}
