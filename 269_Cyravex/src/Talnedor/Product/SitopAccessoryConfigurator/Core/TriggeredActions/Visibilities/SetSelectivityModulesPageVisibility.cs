/*
 * Shows the selectivity-modules page only when the device's power supply has an OutputCurrent of
 * at least Constants.MinPowerSupplyOutputCurrent. The supply's article number is resolved from the
 * solution graph, and OutputCurrent is read through the product service. The page is hidden when
 * there is no supply, no article number or no current value.
 */
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core.TriggeredActions.Visibilities;

internal class SetSelectivityModulesPageVisibility : SitopTriggeredAction
{
    #region Fields

    private readonly ServiceWrapper _serviceWrapper;

    #endregion Fields

    #region Constructors

    public SetSelectivityModulesPageVisibility(ServiceWrapper serviceWrapper)
    {
        _serviceWrapper = serviceWrapper;
    }

    #endregion Constructors

    #region Public properties

    public override IEnumerable<string> Triggers
    {
        get { yield return "SitopAccessoryConfigurator"; }
    }

    #endregion Public properties

    #region Public methods

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        UserSelectionConfiguratorComposition selectivityModulesPage = StructureHelper.GetSelectivityModulesPage(model);

        string? powerSupply = GetPowerSupply(_serviceWrapper.CurrentDevice);

        ValueWithUnit outputCurrent = GetOutputCurrent(powerSupply);

        // IsNull is checked first, so the comparison runs only on a real value; a null current
        // hides the page.
        if (!outputCurrent.IsNull && outputCurrent >= Constants.MinPowerSupplyOutputCurrent)
        {
            selectivityModulesPage.Visible = true;
        } else
        {
            selectivityModulesPage.Visible = false;
        }
    }

    #endregion Public methods

    #region Private methods

    /// <summary>
    /// Returns a null Ampere value when the article number is missing, and Execute treats that as
    /// hidden.
    /// </summary>
    private ValueWithUnit GetOutputCurrent(string? powerSupply)
    {
        if (string.IsNullOrEmpty(powerSupply))
        {
            return ValueWithUnit.CreateNull(Unit.Ampere);
        }
        return _serviceWrapper.ProductService.GetArticlePropertyValue(powerSupply, "OutputCurrent");
    }

    /// <summary>
    /// Returns null when no power supply article is found, instead of throwing as
    /// IsSiplusPowerSupply does.
    /// </summary>
    private string? GetPowerSupply(Device device)
    {
        Article? powerSupply = Dc24VoltNetworkHelper.GetPowerSupplyArticle(device, _serviceWrapper.GlobalSolutionGraph);

        return powerSupply?.Mlfb;
    }

    #endregion Private methods
}
