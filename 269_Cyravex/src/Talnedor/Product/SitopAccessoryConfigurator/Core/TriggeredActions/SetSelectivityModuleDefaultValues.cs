/*
 * Fills in starting values when the Selectivity trigger fires. Current distribution defaults to
 * off, its count defaults to the option's minimum, and the monitoring option is given its standard
 * set of choices. Values the user has already set for the first two options are kept, because a
 * default is written only into an option that has no value yet.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core.TriggeredActions;

internal class SetSelectivityModuleDefaultValues : SitopTriggeredAction
{
    #region Public properties

    public override IEnumerable<string> Triggers
    {
        get { yield return "Selectivity"; }
    }

    #endregion Public properties

    #region Public methods

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        UserSelectionConfiguratorOptionalBool currentDistributionOption =
            StructureHelper.GetCurrentDistributionOption(model);
        SetDefaultValue(currentDistributionOption, false);
        UserSelectionConfiguratorOptionalInt currentDistributionCountOption =
            StructureHelper.GetCurrentDistributionCountOption(model);
        SetDefaultValue(currentDistributionCountOption, currentDistributionCountOption.MinValue);
        UserSelectionConfiguratorOptionalString monitoringOption = StructureHelper.GetMonitoringOption(model);
        // This call has no has-value guard, unlike the two defaults above, so it runs on every
        // execution.
        SetAvailableValuesAndSelectValue(monitoringOption, Constants.MonitoringValues);
    }

    #endregion Public methods

    #region Private methods

    /// <summary>
    /// Writes defaultValue only when the option is empty. It throws ArgumentNullException for a
    /// null option or a null default; for value types such as bool or int, the second check can
    /// never fire.
    /// </summary>
    private void SetDefaultValue<TOption, TValue>(TOption option, TValue defaultValue)
        where TOption : UserSelectionConfiguratorOptionalValue<TValue>
    {
        ArgumentNullException.ThrowIfNull(option, nameof(option));
        ArgumentNullException.ThrowIfNull(defaultValue, nameof(defaultValue));

        if (!option.HasValue)
        {
            option.Value = defaultValue;
        }
    }

    #endregion Private methods
}
