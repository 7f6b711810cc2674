/*
 * Converts SITOP accessory articles in projects from older tool versions into configurator state.
 * MustRepairSolutionGraph finds power-supply devices that carry articles and returns one deferred
 * action, or null when there is nothing to do. When that action runs, each device's redundancy
 * modules are moved into a shared SingleArticles container unless the device has auto redundancy.
 * Its selectivity modules become UserSelections entries plus count properties, and only the
 * modules without a matching catalogue entry are then moved. The container is static state, set by
 * MustRepairSolutionGraph and read when the actions run.
 */
using System;
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Shared;
using Cyravex.Reflection;
using Cyravex.ServiceLocation;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.PowerSupplies;
using System.Linq;
using Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core;
using Constants = Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core.Constants;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Helper;

/// <summary>
/// Repairer for the selection tool for SITOP redundancy and selectivity modules
/// </summary>
public static class SitopAccessoryRepairer
{
    /// <summary>
    /// Set on each MustRepairSolutionGraph call and dereferenced with ! when actions run, so a
    /// later call replaces the container seen by actions still pending from an earlier one.
    /// </summary>
    static ArticleContainer? _articleContainer;
    /// <summary>
    /// Both services are resolved from the service locator once, when the class is first used, so
    /// the locator must be configured before then.
    /// </summary>
    static readonly IGroupService GroupService = ServiceLocator.Current.GetInstance<IGroupService>();
    static readonly IProductService ProductService = ServiceLocator.Current.GetInstance<IProductService>();

    static void AddUserSelections(Device device, List<KeyValuePair<string, string?>>? userSelectionsPairs, IEnumerable<string> keys)
    {
        IList<KeyValuePair<string, string?>> pairs = userSelectionsPairs ?? [];
        // A null or empty list returns early without touching the device; otherwise each extra key
        // is appended with a null value.
        if (!pairs.Any())
        {
            return;
        }

        foreach (string key in keys)
        {
            pairs.Add(new KeyValuePair<string, string?>(key, null));
        }

        // The whole formatted list is stored in the device's UserSelections property.
        string value = UserSelectionPersistenceHelper.GetFormattedUserSelections(pairs);
        device.SetProperty("UserSelections", value);
    }

    /// <summary>
    /// For example, "Monitoring" gives "SitopAccessoryConfigurator.Selectivity.Monitoring".
    /// </summary>
    static string BuildSelectivityKey(string key) => $"{Constants.ConfiguratorPrefix}.Selectivity.{key}";

    /// <summary>
    /// Maps a monitoring key to the catalogue groups to search; MixChannel yields both groups, and
    /// any other string throws ArgumentOutOfRangeException.
    /// </summary>
    static IEnumerable<string> GetArticleGroups(string monitoringOptionValue) => monitoringOptionValue switch
    {
        Constants.Monitoring.SingleChannel => ["SelectivityModule_SingleChannel"],
        Constants.Monitoring.SumChannel => ["SelectivityModule_SumChannel"],
        Constants.Monitoring.MixChannel =>
            [
                "SelectivityModule_SingleChannel",
                "SelectivityModule_SumChannel"
            ],
        _ => throw new ArgumentOutOfRangeException(nameof(monitoringOptionValue), monitoringOptionValue, "Invalied value of monitoring option (VALUE: " + monitoringOptionValue + ")")
    };

    /// <summary>
    /// Both channel kinds present gives MixChannel, only sum-channel gives SumChannel, and anything
    /// else, including neither, gives SingleChannel; for example, one single-channel and two
    /// sum-channel modules give MixChannel.
    /// </summary>
    static string GetMonitoringValue(List<Article> selectivityModules)
    {
        bool hasSingleChannel = selectivityModules.Any(IsSingleChannelModule);
        bool hasSumChannel = selectivityModules.Any(IsSumChannelModule);

        // These literals equal the Constants.Monitoring keys that GetArticleGroups switches on.
        string monitoringValue = "SitopAccessoryConfigurator.Selectivity.SingleChannel";
        if (hasSumChannel && hasSingleChannel)
        {
            // Two different selectivity modules used -> Monitoring has to be "Mix"
            monitoringValue = "SitopAccessoryConfigurator.Selectivity.MixChannel";
        }
        else if (hasSumChannel)
        {
            monitoringValue = "SitopAccessoryConfigurator.Selectivity.SumChannel";
        }

        return monitoringValue;
    }

    static IEnumerable<string> GetSelectivityModules(List<string> articleGroups, bool shouldBeSiplus, IGroupService groupService)
    {
        // An empty group list is rejected with ArgumentNullException.
        if (!articleGroups.Any())
        {
            throw new ArgumentNullException(nameof(articleGroups));
        }
        ArgumentNullException.ThrowIfNull(groupService);

        // Members of all groups are concatenated in group order, and duplicates are not removed.
        IEnumerable<string> modules = articleGroups.SelectMany(groupService.GetGroupMembers);
        List<string> returnList = new();
        foreach (string module in modules)
        {
            // Keeps only modules whose Siplus membership matches that of the power supply.
            if (shouldBeSiplus)
            {
                if (groupService.IsMemberOfGroup(module, "Siplus"))
                {
                    returnList.Add(module);
                }
            }
            else
            {
                if (!groupService.IsMemberOfGroup(module, "Siplus"))
                {
                    returnList.Add(module);
                }
            }
        }

        return returnList;
    }

    /// <summary>
    /// Lists every catalogue module in the chosen groups, used or not, as a pair of indexed MLFB
    /// and count entries. For example, with SumChannel, members A and B, and only B ordered three
    /// times, index 0 gets A and "0", and index 1 gets B and "3".
    /// </summary>
    static IEnumerable<KeyValuePair<string, string?>> GetSelectivityModuleValues(
        ISolutionGraph graph, Device device, List<Article> selectivityModules, string monitoringValue)
    {
        List<KeyValuePair<string, string?>> returnList = new();

        List<string> articleGroups = GetArticleGroups(monitoringValue).ToList();
        bool siplusPowerSupply = IsSiplusPowerSupply(device, graph, GroupService);
        List<string> tempSelectivityModules = GetSelectivityModules(articleGroups, siplusPowerSupply, GroupService).ToList();

        string keyBase = BuildSelectivityKey("SelectivityModules");
        int index = 0;
        tempSelectivityModules.ForEach((string module) =>
        {
            returnList.Add(new KeyValuePair<string, string?>($"{keyBase}.{index}.ModuleMlfb", module));
            // The count comes from the first ordered article with this MLFB, or "0" when none
            // matches.
            int? count = selectivityModules.FirstOrDefault(mod => mod.Mlfb == module)?.ProposedOrderQuantity;
            returnList.Add(new KeyValuePair<string, string?>($"{keyBase}.{index}.ModuleCount", count?.ToString() ?? "0"));
            index++;

            // Removes the matched article from the caller's list; with no match, Remove gets null
            // and removes nothing. Afterwards the list holds only articles not found in the
            // catalogue groups.
            selectivityModules.Remove(selectivityModules.FirstOrDefault(article => article.Mlfb == module)!);
        });

        return returnList;
    }

    static bool IsRedundancyModule(Article article)
    {
        ArgumentNullException.ThrowIfNull(article);

        // A missing or null property counts as not a redundancy module.
        return ProductService.GetArticlePropertyValue(article.Mlfb, "SitopRedundanceModule")?.AsBool() ?? false;
    }

    static bool IsSelectivityModule(Article article)
    {
        ArgumentNullException.ThrowIfNull(article);
        return GroupService.IsMemberOfGroup(article.Mlfb, "SelectivityModule");
    }

    static bool IsSingleChannelModule(Article article)
    {
        ArgumentNullException.ThrowIfNull(article);
        return GroupService.IsMemberOfGroup(article.Mlfb, "SelectivityModule_SingleChannel");
    }

    /// <summary>
    /// Throws when the device has no power supply article; RepairSitopAccessories skips such a
    /// device before it gets here.
    /// </summary>
    static bool IsSiplusPowerSupply(Device device, ISolutionGraph solutionGraph, IGroupService groupService)
    {
        ArgumentNullException.ThrowIfNull(device);
        ArgumentNullException.ThrowIfNull(groupService);

        Article? powerSupply = Dc24VoltNetworkHelper.GetPowerSupplyArticle(device, solutionGraph);
        if (powerSupply == null)
        {
            throw new Exception("no power supply module available.");
        }

        return groupService.IsMemberOfGroup(powerSupply.Mlfb, "Siplus");
    }

    static bool IsSumChannelModule(Article article)
    {
        ArgumentNullException.ThrowIfNull(article);
        return GroupService.IsMemberOfGroup(article.Mlfb, "SelectivityModule_SumChannel");
    }

    /// <summary>
    /// The articles leave the graph and join the static container, and the source device is flagged
    /// with ArticleMovedByRepairer; _articleContainer must already be set.
    /// </summary>
    static void MoveArticlesToContainer(ISolutionGraph graph, Device sourceDevice, List<Article> articles)
    {
        ArgumentNullException.ThrowIfNull(graph);
        ArgumentNullException.ThrowIfNull(articles);

        graph.Remove(articles);

        ArticleContainerHelper.AddArticles(graph, _articleContainer!, articles.ToArray(), true);
        _ = sourceDevice.SetProperty("ArticleMovedByRepairer", true);
    }

    /// <summary>
    /// Executed when the project is to be opened and adjusts the project in such a way, that it is compatible with the
    /// Product.
    /// </summary>
    /// <param name="graph"> The ISolutionGraph instance that is to be repaired if necessary </param>
    /// <param name="fileVersion"> The version of the tool used to create the project </param>
    public static Action? MustRepairSolutionGraph(ISolutionGraph graph, string fileVersion)
    {
        ArgumentNullException.ThrowIfNull(graph);
        // A null or empty version throws before any comparison.
        if (string.IsNullOrEmpty(fileVersion))
        {
            throw new ArgumentNullException(nameof(fileVersion));
        }
        if (AssemblyHelper.CompareVersions("2017.2.9.0", fileVersion) != 1)
        {
            // if the opened file has been created with a higher version -> no repair needed
            return null;
        }

        List<Action> repairActions = [];
        // Keeps devices whose ProductType is one of the power supply device types.
        List<Device> powerSupplies = graph.GetIdentifiables<Device>().Where(device => DeviceTypes.PowerSupplies.All.Any(dt => dt == device.ProductType)).ToList();
        // One new container is made per call and shared by every repair action returned.
        _articleContainer = SolutionFactory.CreateArticleContainer("SingleArticles");

        foreach (Device device in powerSupplies)
        {
            // The article list is taken now, and the deferred action works on this snapshot.
            List<Article> accessories = device.GetArticlesAllWithOrderOnly<Article>(graph).ToList();
            if (accessories.Any())
            {
                repairActions.Add(() => RepairSitopAccessories(graph, device, accessories));
            }
        }
        if (!repairActions.Any())
        {
            return null;
        }

        // Actions run in device order, and an exception in one stops the remaining ones.
        return () => repairActions.ForEach(action => action.Invoke());
    }

    static void RepairSitopAccessories(ISolutionGraph graph, Device device, List<Article> accessories)
    {
        ArgumentNullException.ThrowIfNull(graph);

        // Without a power supply article the selectivity repair cannot run, so this device is skipped whole.
        if (accessories.Any(IsSelectivityModule) && Dc24VoltNetworkHelper.GetPowerSupplyArticle(device, graph) == null)
        {
            return;
        }

        List<Article> redundancyModules = accessories.Where(IsRedundancyModule).ToList();
        // Devices with the auto redundancy property keep their redundancy modules.
        if (Dc24VoltNetworkHelper.GetHasAutoRedundancyProperty(device) || !redundancyModules.Any())
        {
            // nothing to do
        }
        else
        {
            MoveArticlesToContainer(graph, device, redundancyModules);
        }

        List<Article> selectivityModules = accessories.Where(IsSelectivityModule).ToList();
        if (!selectivityModules.Any())
        {
            return;
        }

        // This must run before the move, because it removes catalogue-matched modules from the
        // list, so only the unmatched ones are moved below.
        SetSelectivityUserSelection(graph, device, selectivityModules);

        if (selectivityModules.Any())
        {
            MoveArticlesToContainer(graph, device, selectivityModules);
        }
    }

    static void SetSelectivityUserSelection(ISolutionGraph graph, Device device, List<Article> selectivityModules)
    {
        // Current distribution is switched on with count 99, the upper bound of the
        // CurrentDistributionCount option.
        List<KeyValuePair<string, string?>> pairs = new List<KeyValuePair<string, string?>>{
            new(BuildSelectivityKey("CurrentDistribution"), Boolean.TrueString),
            new(BuildSelectivityKey("CurrentDistributionCount"), 99.ToString())
        };

        // Taken before GetSelectivityModuleValues shrinks the list, so it reflects all selectivity
        // modules.
        string monitoringValue = GetMonitoringValue(selectivityModules);
        List<KeyValuePair<string, string?>> selectivityValues = GetSelectivityModuleValues(graph, device, selectivityModules, monitoringValue).ToList();

        pairs.Add(new(BuildSelectivityKey("Monitoring"), monitoringValue));
        // Each list element yields two entries, so four entries, for example, give a module count
        // of "2".
        pairs.Add(new(BuildSelectivityKey("SelectivityModules"), (selectivityValues.Count / 2).ToString()));
        pairs.AddRange(selectivityValues);

        // The key list is empty and pairs is never empty here, so exactly these pairs are written.
        AddUserSelections(device, pairs, new List<string>());
        // The required module count comes from the graph's minimum current distribution count and
        // 99, and is stored as a device property alongside the count 99.
        int requiredSelectivityModuleCount = Cyravex.Business.SelectionTool.Specific.PowerSupplies.Helper.CalculateRequiredSelectivityModuleCount(StructureHelper.GetMinCurrentDistributionCount(graph), 99);
        _ = device.SetProperty("CurrentDistributionCount", 99);
        _ = device.SetProperty("SelectivityRequiredCount", requiredSelectivityModuleCount);
    }
}
