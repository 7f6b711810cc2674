/*
 * Base for this configurator's triggered actions. It adds a Siplus check on the power supply and a
 * visibility setter to TriggeredActionBase. IsPrefered returns false for every id.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core.TriggeredActions;

internal abstract class SitopTriggeredAction : TriggeredActionBase
{
    #region Protected constructors

    protected SitopTriggeredAction()
    {
    }

    #endregion Protected constructors

    #region Protected methods

    protected override bool IsPrefered(string id)
    {
        return false;
    }

    #endregion Protected methods

    #region Internal methods

    /// <summary>
    /// Finds the device's power-supply article and reports whether its article number is in the
    /// Siplus group. When no power supply is found it throws a plain Exception, which ends the
    /// caller's Execute at that point.
    /// </summary>
    internal bool IsSiplusPowerSupply(Device device, ISolutionGraph solutionGraph, IGroupService groupService)
    {
        ArgumentNullException.ThrowIfNull(device, nameof(device));
        ArgumentNullException.ThrowIfNull(groupService, nameof(groupService));

        Article? article = Dc24VoltNetworkHelper.GetPowerSupplyArticle(device, solutionGraph);
        if (null == article)
        {
            throw new Exception("no power supply module available.");
        }

        return groupService.IsMemberOfGroup(article.Mlfb, "Siplus");
    }

    /// <summary>
    /// Evaluates condition once, immediately. Later changes to the values it reads do not update
    /// Visible.
    /// </summary>
    internal void SetVisibility(UserSelectionConfiguratorBusinessObject option, Func<bool> condition)
    {
        ArgumentNullException.ThrowIfNull(option, nameof(option));
        ArgumentNullException.ThrowIfNull(condition, nameof(condition));

        option.Visible = condition();
    }

    #endregion Internal methods
}
