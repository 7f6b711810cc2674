/*
 * Rebuilds the selectivity-module list whenever the monitoring choice changes. Execute maps the
 * monitoring value to one or two article groups and takes the members of those groups. It keeps
 * only members whose Siplus membership matches the power supply's, then narrows them by output
 * current. Finally it resizes the list to the resulting count and passes the article numbers and
 * the ordered list elements to SitopHelper.UpdateModules.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core.TriggeredActions;

internal class SetSelectivityModules : SitopTriggeredAction
{
    #region Fields

    /// <summary>
    /// Passed to UpdateCount when the list is resized.
    /// </summary>
    private readonly IModelInitializer _modelInitializer;
    /// <summary>
    /// Supplies the current device, solution graph, group service and product service used by every
    /// step.
    /// </summary>
    private readonly ServiceWrapper _serviceWrapper;

    #endregion Fields

    #region Constructors

    public SetSelectivityModules(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
    {
        _serviceWrapper = serviceWrapper;
        _modelInitializer = modelInitializer;
    }

    #endregion Constructors

    #region Public properties

    public override IEnumerable<string> Triggers
    {
        get { yield return "Monitoring"; }
    }

    #endregion Public properties

    #region Public methods

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        UserSelectionConfiguratorOptionalString monitoringOption = StructureHelper.GetMonitoringOption(model);
        UserSelectionConfiguratorList selectivityModulesListOption = StructureHelper.GetSelectivityModulesListOption(model);
        // Throws ArgumentOutOfRangeException before any list change if monitoring holds none of
        // the three known values.
        IEnumerable<string> articleGroups = GetArticleGroups(monitoringOption);
        // Throws if no power supply article is found for the current device, so the list stays
        // untouched.
        bool shouldBeSiplus = IsSiplusPowerSupply(_serviceWrapper.CurrentDevice, _serviceWrapper.GlobalSolutionGraph, _serviceWrapper.GroupService);
        List<string> articleNumbers = GetSelectivityModules(articleGroups, shouldBeSiplus, _serviceWrapper.GroupService).ToList();

        // The list is resized before its children are read, so the ordered elements come from the
        // list after resizing.
        UserSelectionConfiguratorListHelper.UpdateCount(model, selectivityModulesListOption, articleNumbers.Count, _modelInitializer);
        List<UserSelectionConfiguratorListElement> selectivityModules = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, selectivityModulesListOption).ToList();

        SitopHelper.UpdateModules(model, articleNumbers, selectivityModules);
    }

    #endregion Public methods

    #region Private methods

    /// <summary>
    /// Applies an output-current limit only when the supply is weak. The supply is the first
    /// article GetArticlesUnpluggedWithOrderOnly returns for the current device. If that article
    /// has no article number, or its OutputCurrent is missing or at least 5, the input list is
    /// returned unchanged. Otherwise a new list keeps only the modules whose own OutputCurrent is
    /// at most 3. Example: a supply at 2.5 with modules at 3 and 10 returns only the first.
    /// </summary>
    private List<string> FilterByOutputCurrent(List<string> articleNumbers)
    {
        List<string> returnList = new();

        Article? powerSupply = _serviceWrapper.CurrentDevice.GetArticlesUnpluggedWithOrderOnly<Article>(_serviceWrapper.GlobalSolutionGraph, true).FirstOrDefault();
        if (string.IsNullOrEmpty(powerSupply?.Mlfb))
        {
            return articleNumbers;
        }

        double? currentPowerSupplyOutputCurrent = _serviceWrapper.ProductService.GetArticlePropertyValue(powerSupply.Mlfb, "OutputCurrent")?.AsDouble();

        if (currentPowerSupplyOutputCurrent is null or >= 5)
        {
            return articleNumbers;
        }

        articleNumbers.ForEach(art =>
        {
            double? currentCurrent = _serviceWrapper.ProductService.GetArticlePropertyValue(art, "OutputCurrent")?.AsDouble();
            // The pattern "is <= 3" is false for null, so a module with no OutputCurrent value is
            // left out.
            if (currentCurrent is <= 3)
            {
                returnList.Add(art);
            }
        });

        return returnList;
    }

    /// <summary>
    /// The mix channel yields both groups, single channel first. Members are later concatenated in
    /// this group order.
    /// </summary>
    private static IEnumerable<string> GetArticleGroups(UserSelectionConfiguratorOptionalString monitoringOption)
    {
        if (monitoringOption.ValueIsEqualTo("SitopAccessoryConfigurator.Selectivity.SingleChannel"))
            return Enumerable.Repeat("SelectivityModule_SingleChannel", 1);
        if (monitoringOption.ValueIsEqualTo("SitopAccessoryConfigurator.Selectivity.SumChannel"))
            return Enumerable.Repeat("SelectivityModule_SumChannel", 1);
        if (monitoringOption.ValueIsEqualTo("SitopAccessoryConfigurator.Selectivity.MixChannel"))
            return new[] { "SelectivityModule_SingleChannel", "SelectivityModule_SumChannel" };

        throw new ArgumentOutOfRangeException(nameof(monitoringOption.Value), monitoringOption.Value, $"Invalid value of monitoring option (VALUE: {monitoringOption.Value})");
    }

    /// <summary>
    /// Throws ArgumentNullException when the group list is empty, not only when it is null.
    /// </summary>
    private IEnumerable<string> GetSelectivityModules(IEnumerable<string> articleGroups, bool shouldBeSiplus, IGroupService groupService)
    {
        // The sequence is materialised once, so the emptiness check and SelectMany do not
        // enumerate the source twice.
        IList<string> groups = articleGroups as IList<string> ?? articleGroups.ToList();
        if (!groups.Any())
        {
            throw new ArgumentNullException(nameof(articleGroups));
        }
        ArgumentNullException.ThrowIfNull(groupService, nameof(groupService));

        // Members are concatenated group by group with no de-duplication, so an article listed in
        // both groups would appear twice.
        IEnumerable<string> articleNumbers = groups.SelectMany(groupService.GetGroupMembers);

        List<string> selectivityModules = new();

        // Keeps an article only when its Siplus membership equals shouldBeSiplus. A Siplus supply
        // therefore gets only Siplus modules, and any other supply gets only non-Siplus ones.
        foreach (string articleNumber in articleNumbers)
        {
            if (shouldBeSiplus)
            {
                if (groupService.IsMemberOfGroup(articleNumber, "Siplus"))
                {
                    selectivityModules.Add(articleNumber);
                }
            } else
            {
                if (!groupService.IsMemberOfGroup(articleNumber, "Siplus"))
                {
                    selectivityModules.Add(articleNumber);
                }
            }
        }

        selectivityModules = FilterByOutputCurrent(selectivityModules);

        return selectivityModules;
    }

    #endregion Private methods
}
