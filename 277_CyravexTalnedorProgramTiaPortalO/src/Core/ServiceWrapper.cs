/*
 * Keeps a local solution graph in which articles with invalid order numbers are either rewritten
 * to a substitute or removed, and then rebuilds their network interfaces and ports from product
 * data. Substitutes come from SelectedSubstituteMlfbs or from a dictionary passed in, and both
 * paths end in UpdateMlfbsInSolution, which calls ChangeArticle and
 * RepairNetworkInterfacesAndPorts. The Filter methods narrow article lists to one article group
 * each. The local graph and both selection dictionaries are created lazily on first read, so
 * callers may set them beforehand or rely on empty defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.Services;
using Cyravex.SelectionTool.Platform.OptionHandling;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core;

public class ServiceWrapper : ServiceWrapperBase
{
    /// <summary>
    /// Stays null until LocalSolutionGraph is first read. Every replacement and repair in this
    /// class works on this graph, not on the injected SolutionGraph.
    /// </summary>
    private ISolutionGraph _localSolutionGraph;
    private IDictionary<string, Dictionary<Key, string>> _selectedDeviceTypeAccessories;
    /// <summary>
    /// Keyed by the original order number. Each value says whether that number's articles are
    /// dropped (Delete) or which substitute to use.
    /// </summary>
    private IDictionary<string, ProductStatus> _selectedSubstituteMlfbs;

    public ServiceWrapper(
        IProductService productService,
        ISolutionGraph solutionGraph,
        ILocaleAppComponent localeAppComponent,
        ITextAppComponent textAppComponent,
        IProductApplicationService productApplicationService,
        IDialogService dialogService,
        ICommercialService commercialService,
        IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        IChangeTrackingService changeTrackingService,
        IUserSelectionService userSelectionService,
        IInfoWaitingPopUpService infoWaitingPopUpService,
        IProjectImportExportService projectImportExportService,
        IOptionHandlingImportExportService optionHandlingProjectImportExportService,
        IPopupService popupService,
        IBaseUnitOptimizationService baseUnitOptimizationService,
        IStatisticsService statisticsService,
        IAppSettings appSettings,
        IFeatureService featureService)
    {
        // Properties without setters keep these services for the instance's lifetime. The few with
        // setters can be swapped later.
        ProductService = productService;
        SolutionGraph = solutionGraph;
        LocaleAppComponent = localeAppComponent;
        TextAppComponent = textAppComponent;
        ProductApplicationService = productApplicationService;
        DialogService = dialogService;
        CommercialService = commercialService;
        AccessoryTypeService = accessoryTypeService;
        DeviceFactoryService = deviceFactoryService;
        ChangeTrackingService = changeTrackingService;
        UserSelectionService = userSelectionService;
        InfoWaitingPopUpService = infoWaitingPopUpService;
        AmlProjectImportExportService = projectImportExportService;
        OptionHandlingProjectImportExportService = optionHandlingProjectImportExportService;
        PopupService = popupService;
        BaseUnitOptimizationService = baseUnitOptimizationService;
        StatisticsService = statisticsService;
        AppSettings = appSettings;
        FeatureService = featureService;
    }

    public IDictionary<string, ProductStatus> SelectedSubstituteMlfbs => _selectedSubstituteMlfbs ??= new Dictionary<string, ProductStatus>();

    /// <summary>
    /// SetSelectedDeviceTypeAccessories replaces this dictionary wholesale. If it is set to null,
    /// the next read creates a fresh empty one.
    /// </summary>
    public IDictionary<string, Dictionary<Key, string>> SelectedDeviceTypeAccessories => _selectedDeviceTypeAccessories ??= new Dictionary<string, Dictionary<Key, string>>();

    public ISolutionGraph LocalSolutionGraph
    {
        // Assigning null through the setter is allowed, and the next read then starts over with a
        // new, empty SolutionGraph.
        get => _localSolutionGraph ?? (_localSolutionGraph = new SolutionGraph());
        set => _localSolutionGraph = value;
    }

    public ApcVersion ApcVersion { get; set; }

    public ISolutionGraph BackUpGraph { get; set; }

    public IChangeTrackingService ChangeTrackingService { get; set; }

    public IUserSelectionService UserSelectionService { get; set; }

    public IInfoWaitingPopUpService InfoWaitingPopUpService { get; set; }

    public IProductApplicationService ProductApplicationService { get; }

    public string HeaderInfos { get; set; }

    public IDialogService DialogService { get; }

    public ISolutionGraph SolutionGraph { get; }

    public ICommercialService CommercialService { get; }

    public IAccessoryTypeService AccessoryTypeService { get; }

    public IProjectImportExportService AmlProjectImportExportService { get; }

    public IProjectImportExportService OptionHandlingProjectImportExportService { get; }

    public IBaseUnitOptimizationService BaseUnitOptimizationService { get; }

    public IStatisticsService StatisticsService { get; }

    public IAppSettings AppSettings { get; }

    public IFeatureService FeatureService { get; }

    /// <summary>
    /// The order number must be set first, because the repair step looks up interfaces and ports by
    /// article.Mlfb.
    /// </summary>
    private void ChangeArticle(Article article, string substituteMlfb)
    {
        article.Mlfb = substituteMlfb;
        RepairNetworkInterfacesAndPorts(article);
    }

    private void CreateNetworkInterfaceAndPorts(Article article, KeyValuePair<NetworkInterface, IEnumerable<Port>> dbInterfaceAndPorts)
    {
        var networkInterface = dbInterfaceAndPorts.Key;
        var ports = dbInterfaceAndPorts.Value;
        // The interface is attached to the article before its ports are added under it in the same
        // graph.
        article.Add(networkInterface, LocalSolutionGraph);

        LocalSolutionGraph.AddPorts(networkInterface, ports);
    }

    public void SetSelectedDeviceTypeAccessories(IDictionary<string, Dictionary<Key, string>> selectedDeviceTypesAccessories)
    {
        _selectedDeviceTypeAccessories = selectedDeviceTypesAccessories;
    }

    public void DevicesSuccessfullyCreated()
    {
        // If no handler is subscribed, nothing happens.
        DevicesCreated?.Invoke();
    }

    public IEnumerable<Article> FilterBusAdapter(IEnumerable<Article> busAdapterArticles) => SolutionProductHelper.GetArticlesByArticleGroup(ProductService, busAdapterArticles, "BusAdapter");

    /// <summary>
    /// This uses the same group as FilterTerminalModules, so both return the same articles.
    /// </summary>
    public IEnumerable<Article> FilterConnectionModules(IEnumerable<Article> articles) => SolutionProductHelper.GetArticlesByArticleGroup(ProductService, articles, "Terminalmodule");

    public IEnumerable<Article> FilterCpus(IEnumerable<Article> articles) => SolutionProductHelper.GetArticlesByArticleGroup(ProductService, articles, "Cpu");

    public IEnumerable<Article> FilterElectronicalModules(IEnumerable<Article> articles) => SolutionProductHelper.GetArticlesByArticleGroup(ProductService, articles, "ElectronicModule");

    /// <summary>
    /// This uses the productService argument rather than the ProductService property. It keeps an
    /// article that belongs to any of the three groups, and filtering is deferred until
    /// enumeration.
    /// </summary>
    public IEnumerable<Article> FilterFrontPlugs(IProductService productService, IEnumerable<Article> articles) => articles.Where(art =>
        productService.IsMemberOfArticleGroup(art.Mlfb, "FrontConnector") ||
        productService.IsMemberOfArticleGroup(art.Mlfb, "FrontConnectorWithCable") ||
        productService.IsMemberOfArticleGroup(art.Mlfb, "FrontplugModule"));

    public IEnumerable<Article> FilterIms(IEnumerable<Article> articles) => SolutionProductHelper.GetArticlesByArticleGroup(ProductService, articles, "Interfacemodule");

    public IEnumerable<Article> FilterMemoryCards(IEnumerable<Article> articles) => SolutionProductHelper.GetArticlesByArticleGroup(ProductService, articles, "MemoryCard");

    public IEnumerable<Article> FilterPlugSet(IEnumerable<Article> articles) => SolutionProductHelper.GetArticlesByArticleGroup(ProductService, articles, "SupplyPlug");

    public IEnumerable<Article> FilterPowerSupply(IEnumerable<Article> articles) => SolutionProductHelper.GetArticlesByArticleGroup(ProductService, articles, "PowerSupply");

    public IEnumerable<Article> FilterTerminalModules(IEnumerable<Article> articles) => SolutionProductHelper.GetArticlesByArticleGroup(ProductService, articles, "Terminalmodule");

    public IEnumerable<Article> GetAllArticlesExistingInDevices(ISolutionGraph solutionGraph, string deviceType)
    {
        return solutionGraph.GetIdentifiables<Device>()
            .Where(d => d.DeviceTypeId == deviceType)
            .SelectMany(d => d.GetArticlesAllWithOrderOnly<Article>(solutionGraph));
    }

    /// <summary>
    /// This is an iterator, so the whole body runs on first enumeration and reads
    /// SelectedSubstituteMlfbs as it is at that moment. For example, with entries A→Delete and
    /// B→substitute C, the input A, B, D gives C and D, and only those that are in the Cpu group
    /// are yielded.
    /// </summary>
    public IEnumerable<string> GetSubsitutedCpus(IEnumerable<Article> articles)
    {
        List<string> listOfMlfbs = [];

        foreach (var article in articles)
        {
            var mlfbToBeUsed = article.Mlfb;
            var substituteMlfbExistsInDictionary = SelectedSubstituteMlfbs.ContainsKey(article.Mlfb);
            // With no matching key this yields the default pair's Value. The flag above keeps its
            // members from being read in that case.
            var substituteMlfb = SelectedSubstituteMlfbs.FirstOrDefault(p => p.Key == article.Mlfb).Value;

            // This is true unless the number has an entry marked for deletion; the &&
            // short-circuits when there is no entry.
            if ((substituteMlfbExistsInDictionary && substituteMlfb.Delete) == false)
            {
                if (substituteMlfbExistsInDictionary && string.IsNullOrEmpty(substituteMlfb.SubstituteMlfb) == false)
                {
                    mlfbToBeUsed = substituteMlfb.SubstituteMlfb;
                }

                listOfMlfbs.Add(mlfbToBeUsed);
            }
        }

        // Group membership is checked after substitution, so the substitute's group decides
        // whether it counts as a CPU.
        foreach (var mlfb in listOfMlfbs)
        {
            if (ProductService.IsMemberOfArticleGroup(mlfb, "Cpu"))
            {
                yield return mlfb;
            }
        }
    }

    public IEnumerable<Device> GetUnknownDevices()
    {
        return LocalSolutionGraph.GetIdentifiables<Device>()
            .Where(d => d.DeviceTypeId == "UnknownDeviceType");
    }

    private bool IsVirtualNetworkInterface(NetworkInterface networkInterface)
    {
        return networkInterface.IsVirtual;
    }

    /// <summary>
    /// Ports are matched by name. existingPorts was taken before any new ports were added, so ports
    /// created in the same update are never removed here.
    /// </summary>
    private void RemoveUnnecessaryPorts(NetworkInterface existingInterface, IEnumerable<Port> existingPorts, IList<Port> dbExistingPorts)
    {
        foreach (var port in existingPorts.Where(port => dbExistingPorts.All(p => p.Name != port.Name)))
        {
            NetworkHelper.DisconnectAndRemovePort(LocalSolutionGraph, port, existingInterface);
        }
    }

    /// <summary>
    /// Accessories are handled before the article itself. Once any interface, whether the article's
    /// own or an accessory's, is virtual, the remaining accessories are skipped and old ports are
    /// kept. For example, if the article has no virtual interface and the first accessory has one,
    /// that accessory's interfaces and then the article's are updated without removing ports.
    /// </summary>
    private void RepairNetworkInterfacesAndPorts(Article article)
    {
        var portsPerNetworkInterface = ProductService.GetNetworkInterfacesWithNetworkPorts(article.Mlfb);
        var hasVirtualInterface = portsPerNetworkInterface.Keys.Any(IsVirtualNetworkInterface);

        // ToList snapshots the accessories before the graph is modified. Accessory interfaces are
        // merged onto the article itself, not onto the accessory.
        foreach (var accessory in article.GetAccessories(LocalSolutionGraph).ToList())
        {
            if (hasVirtualInterface == false)
            {
                var accessoryPortsPerInterface = ProductService.GetNetworkInterfacesWithNetworkPorts(accessory.Mlfb);
                hasVirtualInterface = accessoryPortsPerInterface.Keys.Any(IsVirtualNetworkInterface);

                foreach (var dbInterfaceAndPorts in accessoryPortsPerInterface)
                {
                    UpdateNetworkInterfacesAndPorts(article, dbInterfaceAndPorts, hasVirtualInterface == false);
                }
            }
        }

        // The article's own interfaces come last, using the virtual flag as finally settled.
        foreach (var dbInterfaceAndPorts in portsPerNetworkInterface)
        {
            UpdateNetworkInterfacesAndPorts(article, dbInterfaceAndPorts, hasVirtualInterface == false);
        }
    }

    private void ReplaceArticle(Article article, string substituteMlfb)
    {
        ChangeArticle(article, substituteMlfb);
    }

    public void ReplaceInvalidMlfbs()
    {
        // Every entry is applied, including those marked Delete. An empty or null SubstituteMlfb
        // removes the matching articles.
        foreach (var invalidMlfd in SelectedSubstituteMlfbs)
        {
            var currentMlfb = invalidMlfd.Key;
            var substituteMlfb = invalidMlfd.Value.SubstituteMlfb;

            UpdateMlfbsInSolution(currentMlfb, substituteMlfb);
        }
    }

    public void ReplaceInvalidMlfbs(IDictionary<string, string> invalidMlfbsWithSubstitutes)
    {
        // An empty or null value removes every article with that key's order number instead of
        // rewriting it.
        foreach (var mlfbReplacement in invalidMlfbsWithSubstitutes)
        {
            UpdateMlfbsInSolution(mlfbReplacement.Key, mlfbReplacement.Value);
        }
    }

    private void UpdateMlfbsInSolution(string invalidMlfb, string substituteMlfb)
    {
        // ToList is needed because the loop may remove articles from the graph it iterates. With
        // invalid X and substitute Y, each X article becomes Y; with an empty substitute, each X
        // article is removed.
        foreach (var article in LocalSolutionGraph.GetIdentifiables<Article>().ToList())
        {
            if (string.IsNullOrEmpty(substituteMlfb) == false && article.Mlfb == invalidMlfb)
            {
                ReplaceArticle(article, substituteMlfb);
            }
            else if (article.Mlfb == invalidMlfb)
            {
                LocalSolutionGraph.Remove(article);
            }
        }
    }

    private void UpdateNetworkInterfacesAndPorts(Article article, KeyValuePair<NetworkInterface, IEnumerable<Port>> dbInterfaceAndPorts, bool removeOldPorts)
    {
        // Interfaces are matched by name only. Without a match, the interface and all its ports
        // from product data are added; otherwise the existing one is updated in place.
        var existingInterface = article.GetNetworkInterfaces(LocalSolutionGraph).FirstOrDefault(ni => ni.Name == dbInterfaceAndPorts.Key.Name);
        if (default == existingInterface)
        {
            CreateNetworkInterfaceAndPorts(article, dbInterfaceAndPorts);
        }
        else
        {
            UpdateNetworkInterfaceWithPorts(dbInterfaceAndPorts, existingInterface, removeOldPorts);
        }
    }

    private void UpdateNetworkInterfaceWithPorts(KeyValuePair<NetworkInterface, IEnumerable<Port>> dbInterfaceAndPorts, NetworkInterface existingInterface, bool removeOldPorts)
    {
        var dbInterface = dbInterfaceAndPorts.Key;
        // This is materialised because it is read both in the loop and in RemoveUnnecessaryPorts.
        var dbPorts = dbInterfaceAndPorts.Value.ToList();

        // These three values are overwritten from product data. The interface's other properties
        // are left as they are.
        existingInterface.NetworkType = dbInterface.NetworkType;
        existingInterface.IsVirtual = dbInterface.IsVirtual;
        existingInterface.PositionInArticle = dbInterface.PositionInArticle;

        var existingPorts = LocalSolutionGraph.GetPorts(existingInterface).ToList();
        foreach (var dbExistingPort in dbPorts)
        {
            var existingPort = existingPorts.FirstOrDefault(port => port.Name == dbExistingPort.Name);
            // A port missing by name is created from the product data and added singly. An
            // existing one keeps its identity and connections and only takes the new plug type
            // group and sort.
            if (default == existingPort)
            {
                var port = SolutionFactory.CreatePort(dbExistingPort.Name, existingInterface, dbExistingPort.PlugTypeGroup, dbExistingPort.Sort);
                LocalSolutionGraph.AddPorts(existingInterface, port.Yield());
            }
            else
            {
                existingPort.PlugTypeGroup = dbExistingPort.PlugTypeGroup;
                existingPort.Sort = dbExistingPort.Sort;
            }
        }

        // This is true only when RepairNetworkInterfacesAndPorts found no virtual interface up to
        // that point. Otherwise, ports absent from the product data stay.
        if (removeOldPorts)
        {
            RemoveUnnecessaryPorts(existingInterface, existingPorts, dbPorts);
        }
    }

    /// <summary>
    /// This is raised only through DevicesSuccessfullyCreated.
    /// </summary>
    internal event Action DevicesCreated;
}
