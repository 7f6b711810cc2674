/*
 * Builds order lists and order counts from the solution graph: it collects ordered article numbers
 * (Mlfb) from article containers, devices and drive trains, and drops those excluded by the
 * manufacturer selection stored on the solution or tied only to deprecated device types. A count
 * for an Mlfb in a grouping is its configured quantity plus any stored order delta, and
 * SetOrderCount turns a target count into a delta command. GetOrderedMlfbs() also records, for
 * each container-sourced Mlfb, the first grouping it came from; GetOrderCount(Mlfb) and the
 * grouped queries read that record, so they depend on an earlier GetOrderedMlfbs() call and on
 * ClearMlfbOrderGroupingDictionary for a fresh start. The tree methods turn the project navigation
 * into HierarchicalOrderItemViewModel trees and hang each drive train under its project node.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Miscellaneous;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList.Models;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Graph;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model;

public class OrderListService : IOrderListService
{
    private readonly IManufacturerInfoService _manufacturerService;
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IDriveTrainService _driveTrainService;
    private readonly IEquipmentIdentifierService _equipmentIdentifierService;
    /// <summary>
    /// Entries are only added, by AddMlfbsToMlfbOrderGroupingDictionary from GetOrderedMlfbs(), and
    /// an existing entry is never replaced, so an Mlfb stays mapped to the first grouping that
    /// produced it until ClearMlfbOrderGroupingDictionary runs.
    /// </summary>
    private Dictionary<Mlfb, OrderGrouping> MlfbOrderGroupingDictionary { get; } = new Dictionary<Mlfb, OrderGrouping>();

    public OrderListService(IProductService productService, IManufacturerInfoService manufacturerService, ISolutionGraph solutionGraph, IDriveTrainService driveTrainService, IEquipmentIdentifierService equipmentIdentifierService)
    {
        _productService = productService;
        _manufacturerService = manufacturerService;
        _solutionGraph = solutionGraph;
        _driveTrainService = driveTrainService;
        _equipmentIdentifierService = equipmentIdentifierService;
    }

    private void AddMlfbsToMlfbOrderGroupingDictionary(IEnumerable<Mlfb> mlfbs, OrderGrouping orderGrouping)
    {
        // Where is lazy, so each ContainsKey check runs just before that element is added; an Mlfb
        // repeated in the same input is therefore skipped on its second appearance instead of
        // making Add throw.
        var mlfbs1 = mlfbs.Where(m => !MlfbOrderGroupingDictionary.ContainsKey(m));

        foreach (Mlfb mlfb in mlfbs1)
        {
            MlfbOrderGroupingDictionary.Add(mlfb, orderGrouping);
        }
    }

    /// <summary>
    /// Null and empty count as equal, so a null dictionary matches an empty one. When both are
    /// present, each is sorted by key and the pairs are compared in order, so insertion order does
    /// not matter: {x:1, y:2} equals {y:2, x:1}, but {x:1} does not equal {x:2}.
    /// </summary>
    private static bool AreDictionariesEqual(IReadOnlyDictionary<string, string>? a, IReadOnlyDictionary<string, string>? b)
    {
        if (a == null)
        {
            return (b == null || b.Count is 0);
        }

        if (b == null)
        {
            return (a.Count is 0);
        }

        return a.OrderBy(k => k.Key).SequenceEqual(b.OrderBy(k => k.Key));
    }

    /// <summary>
    /// An article takes precedence when both an article and a drive train are given. Passing
    /// neither throws, which is why SetOrderCount returns early in that case.
    /// </summary>
    private ChangeOrderDeltaCommandBase ChangeOrderDelta(Article? article, DriveTrain? driveTrain, int delta, string uId)
    {
        if (article != null)
        {
            return new ChangeOrderDeltaForArticleCommand(_solutionGraph, article, delta, uId);
        } 
        else if (driveTrain != null)
        {
            return new ChangeOrderDeltaForDriveTrainCommand(_solutionGraph, driveTrain, delta, uId);
        } 
        else 
        {
            throw new ArgumentNullException();
        }
    }

    /// <summary>
    /// Recursive: the node's children are the sorted navigation children of the grouping's
    /// container, limited to article containers, projects and devices of non-deprecated type, and
    /// each child is converted the same way, so the depth follows the navigation tree.
    /// </summary>
    private HierarchicalOrderItemViewModel ConvertTo(OrderGrouping orderGrouping, OrderListModernModel model)
    {
        IProjectTreeSortService projectTreeSortService = model.ProjectTreeSortService;
        IProjectNavigationObject navigationObject = model.NavigationObjectFactory.Create(orderGrouping.Container);

        return new HierarchicalOrderItemViewModel(projectTreeSortService
            .GetSortedChildren(_solutionGraph, navigationObject)
            .Where(item => item is IProjectNavigationArticleContainer || item is IProjectNavigationProject || item is IProjectNavigationDevice projectNavigationDevice && !_productService.IsDeviceTypeDeprecated(projectNavigationDevice.Device.DeviceTypeId))
            .Select(i => ConvertTo(new OrderGrouping(i.Identifiable), model))
            .ToList(), orderGrouping, model);
    }

    /// <summary>
    /// Finds the article in the grouping whose order number, C rows and E rows all match the Mlfb.
    /// The Solution case matches on the order number alone and searches the whole graph.
    /// </summary>
    private Article? GetArticle(Mlfb mlfb, OrderGrouping orderGrouping)
    {
        Device device = orderGrouping.GetDevice();

        switch (orderGrouping.Container)
        {
            // A drive train device is resolved to its real device inside GetArticlesOfDevice, so
            // both device cases search the same kind of article set.
            case DriveTrainDevice:
                return GetArticlesOfDevice(device).FirstOrDefault(article => MatchMlfb(article, mlfb));
            case Device:
                return GetArticlesOfDevice(device).FirstOrDefault(article => MatchMlfb(article, mlfb));
            case ArticleContainer:
                // For an "OrderCountChanges" container the search runs over its order deltas
                // instead of its plain articles.
                return orderGrouping.ArticleContainerType == "OrderCountChanges" ? ArticleContainerHelper.GetOrderDeltas(_solutionGraph, orderGrouping.GetTypedContainer<ArticleContainer>()).FirstOrDefault(article => MatchMlfb(article, mlfb)) : ArticleContainerHelper.GetArticles<Article>(_solutionGraph, orderGrouping.GetTypedContainer<ArticleContainer>(), false).FirstOrDefault(article => MatchMlfb(article, mlfb));
            case Solution:
                return GetArticleFromSolution(mlfb.OrderNumber);
            default:
                return null;
        }
    }

    /// <summary>
    /// A DriveTrainDevice holds no articles of its own here; it is swapped for the drive train's
    /// real device before collecting all articles.
    /// </summary>
    private IEnumerable<Article> GetArticlesOfDevice(Device device)
    {
        Device realDevice = (device as DriveTrainDevice)?.DriveTrain.RealDevice ?? device;

        return realDevice.GetArticlesAll<Article>(_solutionGraph);
    }

    /// <summary>
    /// Removes every article that belongs to a drive train, because drive trains enter the order
    /// list as one combined Mlfb built by CreateDriveTrainMlfb.
    /// </summary>
    private IEnumerable<Article> FilterDriveTrainArticles(IEnumerable<Article> articles)
    {
        return articles.Where(article => !_driveTrainService.IsInDriveTrain(article, _solutionGraph));
    }

    /// <summary>
    /// Returns the container's own articles followed by those of its nested containers, found
    /// recursively; a null container yields an empty sequence.
    /// </summary>
    private IEnumerable<Article> GetArticleContainerArticles(ArticleContainer? articleContainer)
    {
        if (articleContainer == null)
        {
            return Enumerable.Empty<Article>();
        }
        
        var articles = ArticleContainerHelper.GetArticles<Article>(_solutionGraph, articleContainer, false).ToList();
        var articleContainers = _solutionGraph.GetArticleContainersRecursive(articleContainer);
        articles.AddRange(articleContainers.SelectMany(nac => ArticleContainerHelper.GetArticles<Article>(_solutionGraph, nac, false)));

        return articles;
    }

    private Article? GetArticleFromSolution(string mlfb)
    {
        // Scans every identifiable in the graph and returns the first article with this exact
        // order number; C and E rows are not compared here.
        return _solutionGraph.GetIdentifiables<Identifiable>().Where(f => f is Article a && a.Mlfb == mlfb).FirstOrDefault() as Article;
    }

    private IEnumerable<ConfigurationOption> GetConfigurationOptions()
    {
        return ConfigurationOptionHelper.GetConfigurationOptions(_solutionGraph);
    }

    /// <summary>
    /// When the option is selected every connected article is returned. When it is deselected, an
    /// article is returned only if none of its other options is selected, so an article tied to
    /// options A and B is left out when A is cleared while B stays selected. The accessories of the
    /// returned articles are added, and Union removes duplicates.
    /// </summary>
    private IEnumerable<Article> GetConfigurationOptionUpdateArticles(ConfigurationOption relatedConfigurationOption, bool selectionState)
    {
        List<Article> articlesSortedByOptionSelection = ConfigurationOptionHelper.GetArticlesConnectedToOption(_solutionGraph, relatedConfigurationOption).ToList();
        List<Article> articlesToUpdate = new();

        foreach (Article article in articlesSortedByOptionSelection)
        {
            //option is confimed
            if (selectionState)
            {
                articlesToUpdate.Add(article);
            } 
            //option is deconfimed, we need to check if its connected to another option
            else
            {
                IEnumerable<ConfigurationOption> otherOptions = ConfigurationOptionHelper.GetConfigurationOptions(_solutionGraph, article).Except(new List<ConfigurationOption>() { relatedConfigurationOption });
                bool articleIsConnectedToOtherSelectedOption = otherOptions.Any(o => o.Selected);
                
                if (!articleIsConnectedToOtherSelectedOption)
                {
                    articlesToUpdate.Add(article);
                }
            }
        }

        List<Accessory> accessories = articlesToUpdate.SelectMany(article => article.GetAccessories(_solutionGraph)).ToList();

        return articlesToUpdate.Union(accessories);
    }

    public OrderQuantities GetQuantities(OrderListModernModel model, OrderListItem item)
    {
        // Wraps the item's current quantity, full Mlfb and container together with the model.
        return new OrderQuantities(model, item.OrderQuantity, item.FullMlfb, item.Container);
    }

    /// <summary>
    /// The solution property "ManufacturerSelection" holds entries separated by ';', each
    /// "name|flag". A flag other than exactly "False" counts as allowed: "A|False;B|True" gives
    /// {A:false, B:true}. With no property the result is empty and nothing is filtered. An entry
    /// without '|' makes the index [1] throw, and a repeated name makes ToDictionary throw.
    /// </summary>
    private Dictionary<string, bool> GetManufacturerFilter()
    {
        var manufacturerFilterDiff = (_solutionGraph.GetSolution().GetProperty("ManufacturerSelection") as string)?.Split(';', StringSplitOptions.RemoveEmptyEntries);
        var dict = manufacturerFilterDiff?.ToDictionary(m => m.Split('|')[0], m => m.Split('|')[1] != "False");

        return dict ?? new Dictionary<string, bool>();
    }

    private OrderDelta? GetOrderDeltaInContainer(string mlfb, ArticleContainer articleContainer, string uid)
    {
        return OrderDeltaHelper.GetOrderDelta(_solutionGraph, mlfb, articleContainer, uid);
    }

    /// <summary>
    /// If the uid belongs to no drive train, the delta is looked up by order number in the device.
    /// If it belongs to a drive train whose real device is this device, the delta is looked up
    /// under the drive train's network id instead. For any other device the result is null, which
    /// GetOrderDelta turns into 0.
    /// </summary>
    private OrderDelta? GetOrderDeltaInDevice(string mlfb, Device device, string uid)
    {
        DriveTrain? driveTrain = _driveTrainService.GetDriveTrain(uid, _solutionGraph);

        if (driveTrain == null)
        {
            return OrderDeltaHelper.GetOrderDelta(_solutionGraph, mlfb, device, uid);
        }
        else if (driveTrain.RealDevice == device)
        {
            return OrderDeltaHelper.GetOrderDelta(_solutionGraph, driveTrain.Network.Id, device, uid);
        }

        return null;
    }

    /// <summary>
    /// An Mlfb without an entry yields null, so in the grouped queries such Mlfbs end up in a group
    /// with a null key.
    /// </summary>
    private OrderGrouping? GetOrderGroupingFromDictionary(Mlfb mlfb)
    {
        if (!MlfbOrderGroupingDictionary.ContainsKey(mlfb))
        {
            return null;
        }

        return MlfbOrderGroupingDictionary[mlfb];
    }

    /// <summary>
    /// Overloads without a filter re-read the manufacturer selection from the solution on every
    /// call; the loops below read it once and pass it in.
    /// </summary>
    private bool IsArticleFilteredByManufacturer(Mlfb mlfb)
    {
        return IsArticleFilteredByManufacturer(mlfb, GetManufacturerFilter());
    }

    private bool IsArticleFilteredByManufacturer(Article article)
    {
        return IsArticleFilteredByManufacturer(article, GetManufacturerFilter());
    }

    private bool IsArticleFilteredByManufacturer(Mlfb mlfb, IReadOnlyDictionary<string, bool> filter)
    {
        return IsArticleFilteredByManufacturer(mlfb.OrderNumber, filter);
    }

    /// <summary>
    /// The bare order number is wrapped in a new Article so the manufacturer service can resolve it
    /// like any other article.
    /// </summary>
    private bool IsArticleFilteredByManufacturer(string mlfb, IReadOnlyDictionary<string, bool> filter)
    {
        return IsArticleFilteredByManufacturer(new Article(mlfb), filter);
    }

    private bool IsArticleFilteredByManufacturer(Article article, IReadOnlyDictionary<string, bool> filter)
    {
        string manufacturerName = _manufacturerService.GetManufacturerInfo(article).Name;

        // Only manufacturers listed with a false flag are filtered out; a manufacturer missing
        // from the selection always passes.
        return filter.ContainsKey(manufacturerName) && !filter[manufacturerName];
    }

    private static bool MatchMlfb(Article article, Mlfb mlfb)
    {
        // An article matches when the order number and both row dictionaries agree, with null and
        // empty rows treated as equal.
        return article.Mlfb == mlfb.OrderNumber && AreDictionariesEqual(article.GetCRows(), mlfb.CRows) && AreDictionariesEqual(article.GetERows(), mlfb.ERows);
    }

    /// <summary>
    /// Each configuration option yields one "IsOrder" update per affected article, with the value
    /// set to the option's current selection. An article tied to several selected options appears
    /// once per option.
    /// </summary>
    public IEnumerable<Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects.UpdateBusinessObjectProperty> GetUpdateObjectsFromConfigurationOptions()
    {
        List<Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects.UpdateBusinessObjectProperty> updateBusinessSectionsWithIdentifierArticle = new();

        foreach (var configurationOption in GetConfigurationOptions())
        {
            updateBusinessSectionsWithIdentifierArticle.AddRange(GetConfigurationOptionUpdateArticles(configurationOption, configurationOption.Selected)
            .Select(article =>
                new Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects.UpdateBusinessObjectProperty(article, "IsOrder", configurationOption.Selected)));
        }

        return updateBusinessSectionsWithIdentifierArticle;
    }

    public OrderGrouping GetOrderGrouping(string id)
    {
        // A null or empty id selects the solution itself as the grouping.
        return new OrderGrouping(!string.IsNullOrEmpty(id) ? _solutionGraph.GetIdentifiable<Identifiable>(id) : _solutionGraph.GetSolution());
    }

    /// <summary>
    /// The roots are the non-deprecated devices sorted by name, followed by all article containers
    /// sorted by name, each expanded through ConvertTo. Drive trains are added last, because
    /// AddDriveTrainToSolutionTree searches the finished tree for their project node.
    /// </summary>
    public IEnumerable<HierarchicalOrderItemViewModel> GetTreeOfDevices(OrderListModernModel model, List<OrderItemViewModel> orderItemViewModels)
    {
        IEnumerable<OrderGrouping> deviceGroupings = _solutionGraph.GetIdentifiables<Device>()
            .Where(device => !_productService.IsDeviceTypeDeprecated(device.DeviceTypeId))
            .OrderBy(device => device.Name)
            .Select(d => new OrderGrouping(d));

        IEnumerable<OrderGrouping> articleContainerGroupings = _solutionGraph.GetIdentifiables<ArticleContainer>()
            .OrderBy(container => container.Name)
            .Select(c => new OrderGrouping(c));

        List<HierarchicalOrderItemViewModel> viewModels = new();
        viewModels.AddRange(deviceGroupings.Select(x => ConvertTo(x, model)));
        viewModels.AddRange(articleContainerGroupings.Select(x => ConvertTo(x, model)));

        foreach (var driverTrain in _driveTrainService.GetAllDriveTrainsInGraph(model.SolutionGraph))
        {
            AddDriveTrainToSolutionTree(model, driverTrain, viewModels, orderItemViewModels);
        }

        return viewModels;
    }

    /// <summary>
    /// Returns null when CreateDriveTrainMlfb rejects the drive train. Otherwise an existing
    /// OrderItemViewModel with the same order number is reused, or a new one is made with the total
    /// count from GetOrderCount(Mlfb). The item is wrapped in a node whose grouping is a
    /// DriveTrainDevice created for this drive train.
    /// </summary>
    private HierarchicalOrderItemViewModel? CreateDriveTrainItem(OrderListModernModel model, DriveTrain driveTrain, Dictionary<string, bool> filter, List<OrderItemViewModel> orderItemViewModels)
    {
        Mlfb? driveTrainMlfb = CreateDriveTrainMlfb(driveTrain, filter);

        if (driveTrainMlfb == null)
        {
            return null;
        }

        DriveTrainDevice driveTrainDevice = _driveTrainService.CreateDriveTrainDevice(driveTrain);

        int orderCount = GetOrderCount(driveTrainMlfb);

        OrderItemViewModel? matchingOrderItem = orderItemViewModels.FirstOrDefault(i => i.Mlfb == driveTrainMlfb.OrderNumber);

        var orderItemHelperModel = new HierarchicalOrderItemViewModel(model, matchingOrderItem ?? new OrderItemViewModel(model, driveTrainMlfb, orderCount, false, "", driveTrainMlfb.GetUId()));
        return new HierarchicalOrderItemViewModel(new List<HierarchicalOrderItemViewModel>() { orderItemHelperModel }, new OrderGrouping(driveTrainDevice), model);
    }

    /// <summary>
    /// A drive train is left out when its motor or gearbox manufacturer is filtered out, or when
    /// any of its articles is not marked for ordering; otherwise the service builds one Mlfb for
    /// the whole drive train.
    /// </summary>
    private Mlfb? CreateDriveTrainMlfb(DriveTrain driveTrain, Dictionary<string, bool> filter)
    {
        if (IsArticleFilteredByManufacturer(driveTrain.MotorArticle.Mlfb, filter) || IsArticleFilteredByManufacturer(driveTrain.GearboxArticle.Mlfb, filter))
        {
            return null;
        }

        if (!driveTrain.Articles.All(a => a.IsOrder))
        {
            return null;
        }

        return _driveTrainService.CreateDriveTrainMlfb(driveTrain);
    }

    /// <summary>
    /// Checks the items at each level before descending, then searches the children of each item in
    /// order, and returns the first node whose Id matches. A null sequence is treated as empty.
    /// </summary>
    private HierarchicalOrderItemViewModel? FindOrderItemRecursive(string id, IEnumerable<HierarchicalOrderItemViewModel> items)
    {
        var itemsList = (items ?? Enumerable.Empty<HierarchicalOrderItemViewModel>()).ToList();

        var foundItem = itemsList.FirstOrDefault(it => it.Id == id);
        if (foundItem != null) return foundItem;

        foreach (var it in itemsList)
        {
            var child = FindOrderItemRecursive(id, it.Children);
            if (child != null) return child;
        }

        return null;
    }

    /// <summary>
    /// Same child filter as ConvertTo, applied to the solution's own navigation children. Drive
    /// trains are added after the tree is complete, so their project nodes can be found.
    /// </summary>
    public IEnumerable<HierarchicalOrderItemViewModel> GetTreeOfSolution(OrderListModernModel model, List<OrderItemViewModel> orderItemViewModels)
    {
        List<HierarchicalOrderItemViewModel> solutionTree = new List<HierarchicalOrderItemViewModel>();

        IProjectTreeSortService projectTreeSortService = model.ProjectTreeSortService;

        IProjectNavigationObject navigationObject = model.NavigationObjectFactory.Create(_solutionGraph.GetSolution());

        var sortedChildren = projectTreeSortService.GetSortedChildren(_solutionGraph, navigationObject);

        var filteredChildren = sortedChildren.Where(item => item is IProjectNavigationArticleContainer || item is IProjectNavigationProject || (item is IProjectNavigationDevice projectNavigationDevice && !IsDeprecatedDevice(projectNavigationDevice.Device)));

        solutionTree.AddRange(filteredChildren.Select(i => ConvertTo(new OrderGrouping(i.Identifiable), model)));

        foreach (DriveTrain driveTrain in _driveTrainService.GetAllDriveTrainsInGraph(model.SolutionGraph))
        {
            AddDriveTrainToSolutionTree(model, driveTrain, solutionTree, orderItemViewModels);
        }


        return solutionTree;
    }

    private bool IsDeprecatedDevice(Device device)
    {
        return _productService.IsDeviceTypeDeprecated(device.DeviceTypeId);
    }

    private void AddDriveTrainToSolutionTree(OrderListModernModel model, DriveTrain driveTrain, List<HierarchicalOrderItemViewModel> tree, List<OrderItemViewModel> orderItemViewModels)
    {
        // The project is found through the motor article. A drive train whose motor has no Project
        // parent is not added to the tree at all.
        Project? parentProject = _solutionGraph.GetParent<Project>(driveTrain.MotorArticle);

        if (parentProject == null)
        {
            return;
        }

        HierarchicalOrderItemViewModel? projectHierarchicalOrderItem = FindOrderItemRecursive(parentProject.Id, tree);

        var filter = GetManufacturerFilter();

        HierarchicalOrderItemViewModel? driveTrainItemViewModel = CreateDriveTrainItem(model, driveTrain, filter, orderItemViewModels);

        if (driveTrainItemViewModel != null)
        {
            // If the project node is not in the tree, the drive train becomes a root item instead
            // of being dropped.
            if (projectHierarchicalOrderItem == null)
            {
                tree.Add(driveTrainItemViewModel);
            } 
            else
            {
                projectHierarchicalOrderItem.Children.Add(driveTrainItemViewModel);
            }
        }
    }

    public bool IsConfigureOptionActive()
    {
        // True as soon as any device carries the boolean property "ConfigurationControl"; a graph
        // without devices gives false.
        bool property = _solutionGraph.GetIdentifiables<Device>().Any(device => GraphPropertiesHelper.GetBooleanProperty(device, "ConfigurationControl"));

        return property;
    }

    public bool IsOptimizedContainerType(string uid)
    {
        // True when the uid equals the EcString of any order delta in the "OptimizedArticles"
        // container.
        ArticleContainer optimizedArticlesContainer = _solutionGraph.GetArticleContainer("OptimizedArticles");
        
        var orders = ArticleContainerHelper.GetOrderDeltas(_solutionGraph, optimizedArticlesContainer);

        bool containsUid = orders.Any(x => x.EcString == uid);

        return containsUid;
    }

    public ChangeOrderDeltaCommandBase GetChangeOrderDeltaCommand(Mlfb mlfb, int delta)
    {
        // A drive train Mlfb is resolved to its drive train through its uid, and a missing drive
        // train throws InvalidOperationException. Any other Mlfb gets a command keyed by the Mlfb
        // itself.
        if (mlfb.IsDriveTrain)
        {
            var driveTrain = _driveTrainService.GetDriveTrain(mlfb.GetUId(), _solutionGraph) ?? throw new InvalidOperationException("No drivetrain found for drivetrain mlfb");
            return new ChangeOrderDeltaForDriveTrainCommand(_solutionGraph, driveTrain, delta, mlfb.GetUId());
        }
        else
        {
            return new ChangeOrderDeltaForMlfbCommand(_solutionGraph, mlfb, delta, mlfb.GetUId());
        }
    }

    public IEnumerable<OrderGrouping> GetAllOrderGroupings()
    {
        // Top-level article containers, taken with a null parent, are merged with each project's
        // containers. Non-deprecated devices follow, so containers come before devices in the
        // result.
        var solutions = _solutionGraph.GetArticleContainers(null);
        var projects = _solutionGraph.GetIdentifiables<Project>()
            .SelectMany(p => _solutionGraph.GetArticleContainers(p))
            .Distinct();
        var orderGroupings = solutions
            .Union(projects)
            .Select(container => new OrderGrouping(container))
            .ToList();
        var deviceGroupings = _solutionGraph.GetDevices()
            .Where(d => !_productService.IsDeviceTypeDeprecated(d.DeviceTypeId))
            .Select(d => new OrderGrouping(d));

        return orderGroupings.Union(deviceGroupings);
    }

    /// <summary>
    /// With no solution an empty list is returned. Only groupings that report IsOrder() are used.
    /// Container Mlfbs are filtered by manufacturer for the result, but all of them, filtered or
    /// not, are recorded in the grouping dictionary. Device Mlfbs are added without being recorded.
    /// One Mlfb per accepted drive train is added. The result is deduplicated and sorted by UId,
    /// and Mlfbs whose order number belongs only to deprecated device types are dropped.
    /// </summary>
    public IEnumerable<Mlfb> GetOrderedMlfbs()
    {
        Solution? solution = _solutionGraph.GetSolution();

        List<Mlfb> mlfbs = new List<Mlfb>();

        if (solution == null)
        {
            return mlfbs;
        }

        List<OrderGrouping> allOrderGroupings = GetAllOrderGroupings().Where(o => o.IsOrder()).ToList();

        var filter = GetManufacturerFilter();

        foreach (var orderGrouping in allOrderGroupings.Where(o => o.IsOfType<ArticleContainer>()))
        {
            List<Mlfb> groupingMlfbs = GetOrderedMlfbs(orderGrouping).ToList();
            mlfbs.AddRange(groupingMlfbs.Where(a => !IsArticleFilteredByManufacturer(a, filter)));
            AddMlfbsToMlfbOrderGroupingDictionary(groupingMlfbs, orderGrouping);
        }

        // Devices of deprecated type are skipped, and drive train members are removed, since each
        // drive train is added below as one Mlfb.
        foreach (var orderGroupingDevice in allOrderGroupings.Where(g => g.IsOfType<Device>()).Where(d => !IsDeprecatedDevice(d.GetDevice())).Select(d => d.GetTypedContainer<Device>()))
        {
            var groupingArticleMlfbs = FilterDriveTrainArticles(orderGroupingDevice
                    .GetArticlesNonNetworkWithOrderOnly<Article>(_solutionGraph))
                    .Where(p => p.IsOrder && !IsArticleFilteredByManufacturer(p, filter))
                    .Select(a => new Mlfb(a, _productService));

            mlfbs.AddRange(groupingArticleMlfbs);
        }

        var driveTrains = _driveTrainService.GetAllDriveTrainsInGraph(_solutionGraph);

        foreach (DriveTrain driveTrain in driveTrains)
        {
            Mlfb? driveTrainMlfb = CreateDriveTrainMlfb(driveTrain, filter);

            if (driveTrainMlfb != null)
            {
                mlfbs.Add(driveTrainMlfb);
            }
        }

        // The deduplication and the deprecation check compare UIds and order numbers, so two Mlfbs
        // with the same order number but different UIds are both kept.
        return mlfbs.Distinct((a, b) => a.GetUId() == b.GetUId()).OrderBy(x => x.GetUId()).Where(mlfb => !IsDeprecatedArticle(mlfb.OrderNumber));
    }

    /// <summary>
    /// An article counts as deprecated only if its order number maps to at least one device type
    /// and every such type is deprecated. Types {X deprecated, Y active} keep it, and no mapping at
    /// all keeps it too.
    /// </summary>
    private bool IsDeprecatedArticle(string mlfb)
    {
        var deviceTypes = _productService.GetDeviceTypeIdsForArticle(mlfb).ToList();
        return deviceTypes.Any() && deviceTypes.All(deviceType => _productService.IsDeviceTypeDeprecated(deviceType));
    }

    /// <summary>
    /// Because entries are never replaced, clearing before GetOrderedMlfbs() is the only way to
    /// drop mappings from groupings that no longer exist.
    /// </summary>
    public void ClearMlfbOrderGroupingDictionary()
    {
        MlfbOrderGroupingDictionary.Clear();
    }

    /// <summary>
    /// Devices and article containers look up their own delta, and a missing delta counts as 0. For
    /// the solution, the article found by order number is passed to the two-string overload
    /// together with its EC rows joined by ';', which looks in the "OptimizedArticles" container.
    /// Any other container type throws.
    /// </summary>
    public int GetOrderDelta(string mlfb, OrderGrouping orderGrouping, string uid)
    {
        if (orderGrouping.IsOfType<Device>())
        {
            return GetOrderDeltaInDevice(mlfb, orderGrouping.GetTypedContainer<Device>(), uid)?.Number ?? 0;
        }

        if (orderGrouping.IsOfType<ArticleContainer>())
        {
            return GetOrderDeltaInContainer(mlfb, orderGrouping.GetTypedContainer<ArticleContainer>(), uid)?.Number ?? 0;
        }

        if (orderGrouping.IsOfType<Solution>())
        {
            var solutionArticle = GetArticleFromSolution(mlfb);
            return GetOrderDelta(solutionArticle?.Mlfb ?? string.Empty, solutionArticle.GetEcRowsAsRawText(";"));
        }

        throw new Exception("error while retrieving OrderDelta");
    }

    /// <summary>
    /// Always searches the "OptimizedArticles" container, and the second argument is used as the
    /// uid for the lookup.
    /// </summary>
    public int GetOrderDelta(string mlfb, string container)
    {
        ArticleContainer articleContainer = _solutionGraph.GetArticleContainer("OptimizedArticles");
        OrderGrouping orderGrouping = new(articleContainer);

        return GetOrderDelta(mlfb, orderGrouping, container);
    }

    public IEnumerable<Mlfb> GetOrderedMlfbs(OrderGrouping orderGrouping)
    {
        // Any grouping that is not an article container is read as a device: its ordered
        // non-network articles, minus drive train members and manufacturer-filtered ones.
        if (orderGrouping.Container is not ArticleContainer articleContainer)
        {
            var mlfbs = FilterDriveTrainArticles(orderGrouping.GetTypedContainer<Device>()
                .GetArticlesNonNetworkWithOrderOnly<Article>(_solutionGraph)
                .Where(p => p.IsOrder))
                .Where(mlfb => !IsArticleFilteredByManufacturer(mlfb))
                .Select(x => new Mlfb(x, _productService))
                .ToList();

            if (!orderGrouping.IsOfType<Device>())
            {
                return mlfbs;
            }

            var driveTrains = _driveTrainService.GetAllDriveTrainsInGraph(_solutionGraph);

            foreach (DriveTrain driveTrain in driveTrains)
            {
                // A drive train is added for this device when the device is connected to the drive
                // train's network, not only when it is the drive train's real device.
                if (_solutionGraph.GetConnectedDevices(driveTrain.Network).Contains(orderGrouping.GetTypedContainer<Device>()))
                {
                    Mlfb? driveTrainMlfb = CreateDriveTrainMlfb(driveTrain, GetManufacturerFilter());

                    if (driveTrainMlfb != null)
                    {
                        mlfbs.Add(driveTrainMlfb);
                    }
                }
            }

            var slotListFactory = new SlotListFactory(_equipmentIdentifierService);
            // The slot list of this one device is flattened depth-first into a list of distinct
            // article numbers, which sets the display order below.
            var slotListMlfbs = slotListFactory.GetSlotList(orderGrouping.GetDevice().Yield(), _solutionGraph, _productService).DepthFlatten(s => s.Children).Select(m => m.ArticleNumber).Distinct().ToList();

            if (slotListMlfbs.Any())
            {
                // Mlfbs are ordered by the slot-list sequence, then those whose order number is
                // not in the slot list are appended in their original order.
                return mlfbs.OrderBySequence(slotListMlfbs, m => m.OrderNumber).Concat(mlfbs.Where(m => !slotListMlfbs.Contains(m.OrderNumber)));
            }

            return mlfbs;
        }
        else
        {
            // Optimized and order-count-change containers list their order deltas directly,
            // without drive train or manufacturer filtering.
            if (articleContainer?.ContainerType is "OptimizedArticles" or "OrderCountChanges")
            {
                return ArticleContainerHelper.GetOrderDeltas(_solutionGraph, articleContainer).Select(x => new Mlfb(x, _productService)).ToList();
            }

            // Other containers contribute their own articles and those of nested containers, minus
            // drive train members and manufacturer-filtered ones.
            var mlfbs = FilterDriveTrainArticles(GetArticleContainerArticles(articleContainer))
                .Select(x => new Mlfb(x, _productService))
                .Where(mlfb => !IsArticleFilteredByManufacturer(mlfb))
                .ToList();

            if (orderGrouping.IsOfType<Device>())
            {
                var driveTrains = _driveTrainService.GetAllDriveTrainsInGraph(_solutionGraph);

                foreach (DriveTrain driveTrain in driveTrains)
                {
                    if (_solutionGraph.GetConnectedDevices(driveTrain.Network).Contains(orderGrouping.GetTypedContainer<Device>()))
                    {
                        Mlfb? driveTrainMlfb = CreateDriveTrainMlfb(driveTrain, GetManufacturerFilter());

                        if (driveTrainMlfb != null)
                        {
                            mlfbs.Add(driveTrainMlfb);
                        }
                    }
                }
            }

            return mlfbs;
        }
    }

    /// <summary>
    /// The target count becomes a delta against the current count in this grouping: current 3,
    /// target 5 gives +2, and target 1 gives −2. If neither an article nor a drive train is found,
    /// nothing happens. Otherwise the command runs against the grouping's container.
    /// </summary>
    public void SetOrderCount(int count, Mlfb mlfb, OrderGrouping orderGrouping)
    {
        var uid = mlfb.GetUId();

        int delta = count - GetOrderCount(mlfb, orderGrouping);

        Article? article = GetArticle(mlfb, orderGrouping);

        DriveTrain? driveTrain = _driveTrainService.GetDriveTrain(uid, _solutionGraph);

        if (article == null && driveTrain == null)
        {
            return;
        }

        ChangeOrderDelta(article, driveTrain, delta, uid).Execute(orderGrouping.Container);
    }

    /// <summary>
    /// Returns configured quantity plus stored delta: configured 2 and delta −1 give 1. The
    /// exception is a grouping that is a drive train's real device, where the drive train's own
    /// articles count 0, because they are ordered through the drive train Mlfb.
    /// </summary>
    public int GetOrderCount(Mlfb mlfb, OrderGrouping orderGrouping)
    {
        if (GroupingIsDriveTrainAndMlfbExistsInDriveTrainArticles(mlfb, orderGrouping))
        {
            return 0;
        }

        int orderDelta = GetOrderDelta(mlfb.OrderNumber, orderGrouping, mlfb.GetUId());
        return GetConfiguredCount(mlfb, orderGrouping) + orderDelta;
    }

    private bool GroupingIsDriveTrainAndMlfbExistsInDriveTrainArticles(Mlfb mlfb, OrderGrouping orderGrouping)
    {
        // Matches on the container id and the article order number; C and E rows are not compared.
        return _driveTrainService.GetAllDriveTrainsInGraph(_solutionGraph).Any(dt => orderGrouping.Container.Id.Equals(dt.RealDevice.Id) &&
        dt.Articles.Any(dta => dta.Mlfb.Equals(mlfb.OrderNumber)));
    }

    /// <summary>
    /// Sums the per-grouping counts over the containers recorded in the dictionary plus all
    /// non-deprecated devices, with Union keeping each identifiable once. Before any
    /// GetOrderedMlfbs() call, only devices contribute.
    /// </summary>
    public int GetOrderCount(Mlfb mlfb)
    {
        var devices = _solutionGraph.GetDevices().Where(d => !_productService.IsDeviceTypeDeprecated(d.DeviceTypeId));
        Identifiable[] uniqueOrderedOrderGroupedIdentifiables = MlfbOrderGroupingDictionary.Select(x => x.Value.Container).Union(devices).ToArray();

        return uniqueOrderedOrderGroupedIdentifiables.Sum(x => GetOrderCount(mlfb, new OrderGrouping(x)));
    }

    /// <summary>
    /// Adds the solution-wide configured count to the deltas of every grouping except the
    /// "OptimizedArticles" container.
    /// </summary>
    public int GetOrderCountExceptOptimized(Mlfb mlfb)
    {
        var changedOrderDeltas = GetOrderGroupingsExceptOptimized().Sum(grouping => GetOrderDelta(mlfb.OrderNumber, grouping, mlfb.GetUId()));

        return GetConfiguredCount(mlfb) + changedOrderDeltas;
    }

    /// <summary>
    /// For a plain Mlfb, the articles in scope depend on the container: a device's non-network
    /// ordered articles, a project's child articles outside deprecated devices, or an article
    /// container's articles including nested containers. Drive train motors and gearboxes are
    /// removed, and the ProposedOrderQuantity of ordered articles with the same UId is summed. A
    /// drive train Mlfb counts 1 for a connected device, for a project or for a null container, and
    /// 0 otherwise.
    /// </summary>
    public int GetConfiguredCount(Mlfb mlfb, OrderGrouping orderGrouping)
    {
        var uid = mlfb.GetUId();

        int count = 0;

        if (!mlfb.IsDriveTrain)
        {
            List<Article> articles;
            switch (orderGrouping.Container)
            {
                case Device device:
                    articles = device.GetArticlesNonNetworkWithOrderOnly<Article>(_solutionGraph).ToList();
                    break;
                case Project project:
                    articles = _solutionGraph.GetChildren<Article>(project).ToList();
                    articles = FilterArticlesByDevices(articles).ToList();
                    break;
                default:
                    var typedContainer = orderGrouping.GetTypedContainer<ArticleContainer>();
                    articles = GetArticleContainerArticles(typedContainer).ToList();
                    break;
            }

            var driveTrains = _driveTrainService.GetAllDriveTrainsInGraph(_solutionGraph);

            foreach (DriveTrain driveTrain in driveTrains)
            {
                // List.Remove drops only the first occurrence of each article, and does nothing
                // when the article is not in the list.
                articles.Remove(driveTrain.MotorArticle);
                articles.Remove(driveTrain.GearboxArticle);
            }

            count = articles.Where(a => uid == new Mlfb(a, _productService).GetUId() && a.IsOrder).Sum(x => x.ProposedOrderQuantity);

        }
        else
        {
            switch (orderGrouping.Container)
            {
                case Device device:
                    // First throws when no drive train's network id equals the uid.
                    var driveTrain = _driveTrainService.GetAllDriveTrainsInGraph(_solutionGraph).First(dt => uid == dt.Network.Id);
                    count = _solutionGraph.GetConnectedDevices(driveTrain.Network).Contains(device) ? 1 : 0;
                    break;
                case Project or null:
                    count = 1;
                    break;
                default:
                    count = 0;
                    break;
            }
        }

        return count;
    }

    /// <summary>
    /// Articles without a device are kept; only those whose device type is deprecated are removed.
    /// </summary>
    private IEnumerable<Article> FilterArticlesByDevices(IEnumerable<Article> articles)
    {
        return articles.Where(a => !IsMemberOfDeprecatedDevice(a));
    }

    private bool IsMemberOfDeprecatedDevice(Identifiable article)
    {
        var device = _solutionGraph.GetDevice(article); 
        return device != null && _productService.IsDeviceTypeDeprecated(device.DeviceTypeId);
    }

    /// <summary>
    /// The solution grouping is not a Device or Project, so it is handled by the default branches.
    /// </summary>
    public int GetConfiguredCount(Mlfb mlfb) => GetConfiguredCount(mlfb, new OrderGrouping(_solutionGraph.GetSolution()));

    /// <summary>
    /// GetOrderedMlfbs() fills the grouping dictionary before it returns, so each
    /// GetOrderCount(Mlfb) call in the sum sees those containers.
    /// </summary>
    public int GetOrderCount()
    {
        IEnumerable<Mlfb> orderedMlfbs = GetOrderedMlfbs();
        return orderedMlfbs.Sum(GetOrderCount);
    }

    /// <summary>
    /// Device-only and drive train Mlfbs are never recorded in the dictionary, so unless a
    /// container also supplied them, they fall into the group with a null key.
    /// </summary>
    public IEnumerable<IGrouping<OrderGrouping, Mlfb>> GetOrderedArticlesGroupedByContainer()
    {
        return GetOrderedMlfbs().GroupBy(GetOrderGroupingFromDictionary);
    }

    /// <summary>
    /// This overload does not fill the dictionary, so the grouping keys come from whatever an
    /// earlier GetOrderedMlfbs() call left there.
    /// </summary>
    public IEnumerable<IGrouping<OrderGrouping, Mlfb>> GetOrderedArticlesGroupedByContainer(OrderGrouping orderGrouping)
    {
        return GetOrderedMlfbs(orderGrouping).GroupBy(GetOrderGroupingFromDictionary);
    }

    public IEnumerable<OrderGrouping> GetOrderGroupingsExceptOptimized()
    {
        List<OrderGrouping> allOrderGroupings = GetAllOrderGroupings().ToList();
        var optimizedContainer = allOrderGroupings.Where(x => x.Container is ArticleContainer ac && ac.ContainerType == "OptimizedArticles");
        // Except removes the very OrderGrouping instances taken from the same list, so only the
        // "OptimizedArticles" groupings are dropped.
        return allOrderGroupings.Except(optimizedContainer);
    }

    /// <summary>
    /// Delegates to the ten-pack optimization helper and passes the EAN flag through unchanged.
    /// </summary>
    public IEnumerable<OptimizationItem> GetOptimizationItems(bool eanAsArticleNumber) => TenPackOptimizationHelper.GetTenPackOptimization(_solutionGraph, _productService, eanAsArticleNumber);

    /// <summary>
    /// Delegates to ManufacturerSelectionHelper with this service's graph and manufacturer service.
    /// </summary>
    public bool HasThirdPartyManufacturer() => ManufacturerSelectionHelper.HasThirdPartyManufacturer(_solutionGraph, _manufacturerService);
}
