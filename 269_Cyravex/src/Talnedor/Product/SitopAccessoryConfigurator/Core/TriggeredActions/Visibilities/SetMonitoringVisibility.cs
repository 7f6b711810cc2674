/*
 * Shows the monitoring option once the distribution count is positive, and hides it otherwise.
 * When it is shown for a Siplus power supply, its choices are switched to the Siplus set. When it
 * is hidden, its value and choices are cleared and the standard set is loaded again.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core.TriggeredActions.Visibilities;

internal class SetMonitoringVisibility : SitopTriggeredAction
{
    #region Fields

    private readonly ServiceWrapper _serviceWrapper;

    #endregion Fields

    #region Constructors

    public SetMonitoringVisibility(ServiceWrapper serviceWrapper)
    {
        _serviceWrapper = serviceWrapper;
    }

    #endregion Constructors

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
        UserSelectionConfiguratorOptionalString monitoringOption = StructureHelper.GetMonitoringOption(model);

        if (currentDistributionCountOption.HasValue &&
            currentDistributionCountOption.Value > 0)
        {
            // Throws if no power supply is found. For a non-Siplus supply, the current choices are
            // left as they are.
            if (IsSiplusPowerSupply(_serviceWrapper.CurrentDevice, _serviceWrapper.GlobalSolutionGraph, _serviceWrapper.GroupService))
            {
                SetAvailableValuesAndSelectValue(monitoringOption, Constants.MonitoringValuesSiplus);
            }

            SetVisibility(monitoringOption, () => true);
        } else
        {
            SetVisibility(monitoringOption, () => false);
            // Value and choices are both cleared before the standard set is loaded, so this branch
            // does not keep anything left over from an earlier Siplus set.
            monitoringOption.ClearValue();
            monitoringOption.AvailableValues.Clear();

            SetAvailableValuesAndSelectValue(monitoringOption, Constants.MonitoringValues);
        }
    }

    #endregion Public methods
}
