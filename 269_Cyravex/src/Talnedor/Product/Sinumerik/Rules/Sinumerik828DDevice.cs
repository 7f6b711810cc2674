/*
 * Wraps one Device in the solution graph so rules can ask for its axis, channel and mode-group
 * capacity and add the license articles it needs. Hard limits and base counts come from the data
 * provider, keyed by the selected CNC software Mlfb. Purchased extras are found by summing
 * ProposedOrderQuantity over the device's articles whose Mlfb matches the additional-license Mlfbs
 * in the CNC software filter. Connected counts come from the data provider per axis type.
 * Available counts are limits minus these values. Write methods create articles through
 * SolutionProductHelper, copy the device's IsOrder flag onto them and put them in the
 * "CncSoftware" or "Software" container, creating the container on first use.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Helper;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.BasicDevice;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Software.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using ModelArticleContainerHelper = Cyravex.Business.SelectionTool.Model.Helper.ArticleContainerHelper;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal class Sinumerik828DDevice : SinumerikBaseDevice, ISinumerik828DDevice, ISinumerikDevice, IBusinessObject, IEquatable<IBusinessObject>
{
    private readonly Device _device;
    private readonly ISolutionGraph _graph;
    private readonly ISinumerik828DDataProvider _dataProvider;
    private readonly IProductService _productService;

    /// <summary>
    /// The base class receives the same device, graph and provider; this class keeps its own
    /// references as well, and adds the product service that is needed to create articles.
    /// </summary>
    public Sinumerik828DDevice(Device device, ISolutionGraph graph, ISinumerik828DDataProvider dataProvider, IProductService productService)
        : base(device, graph, dataProvider)
    {
        _device = device;
        _graph = graph;
        _dataProvider = dataProvider;
        _productService = productService;
    }

    /// <summary>
    /// Returns 0 when no CNC software is selected or the data provider is null. The other Max and
    /// Base getters below follow the same pattern, each reading a different value for the CNC
    /// software Mlfb.
    /// </summary>
    public override int GetMaxPositioningAxisCount()
    {
        var cncMlfb = this.GetCncSoftware();
        if(String.IsNullOrEmpty(cncMlfb)) {
            return 0;
        }
        return _dataProvider?.MaxPositioningAxis(cncMlfb) ?? 0;
    }

    public override void AddOrReplaceCncAccessory(string accessoryMlfb)
    {
        // Makes sure exactly one article with accessoryMlfb is left in the CncSoftware container.
        // Example: the container holds A and B and the accessory is B. A is removed, and 2 > 1
        // returns early with B kept. If it holds only A, A is removed, 1 > 1 fails and B is
        // created. An empty container gives 0 > 0, which also creates the article.
        var container = ArticleContainerHelper.GetOrCreateContainer(_graph, _device, "CncSoftware");
        var articlesToAdd = _graph.GetDirectChildren<Article>(container).ToList();
        var articlesToDelete = articlesToAdd.Where(e => e.Mlfb != accessoryMlfb).ToList();
        _graph.Remove(articlesToDelete);
        if(articlesToAdd.Count > articlesToDelete.Count) {
            return;
        }

        // The new article takes the device's type and order flag, and gets its network interfaces
        // and ports once it is in the graph.
        var accessoryArticle = SolutionProductHelper.CreateArticle(accessoryMlfb, _productService, _device.DeviceTypeId);
        accessoryArticle.IsOrder = _device.IsOrder;
        ModelArticleContainerHelper.AddArticles(_graph, container, new[] { accessoryArticle }, true);
        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(accessoryArticle, _graph, _productService);
    }

    /// <summary>
    /// Gathers articles from every direct child container of the requested type, so two containers
    /// of that type are merged into one list.
    /// </summary>
    public override List<Article> GetArticleList(string containerType)
    {
        var containers = _graph.GetDirectChildren<ArticleContainer>(_device)
            .Where(c => c.ContainerType == containerType).ToList();

        var articles = containers.SelectMany(c => _graph.GetDirectChildren<Article>(c)).ToList();
        return articles;
    }

    /// <summary>
    /// Returns an empty string when the CPU Mlfb is null or the application area or software
    /// package text does not parse to its enum. Otherwise the choice is delegated to the basic
    /// device helper with a freshly loaded filter list.
    /// </summary>
    public string GetApplicableCncSoftwareMlfb()
    {
        var cpu = GetCpuMlfb();
        var isAreaParsable = Enum.TryParse<ApplicationArea>(GetApplicationArea(), out var appArea);
        var isPackageParsable = Enum.TryParse<SoftwarePackage>(GetSoftwarePackage(), out var package);
        if(!isAreaParsable || !isPackageParsable || cpu == null) {
            return string.Empty;
        }
        var cncSoftwareFilterLoader = new CncSoftwareFilterLoader();
        return BasicDeviceTypeHelper.GetApplicableCncSoftwareMlfb(cpu, _dataProvider, appArea, package, cncSoftwareFilterLoader);
    }

    /// <summary>
    /// Sums all four connected axis types: feed, NC spindle, NC positioning and NC auxiliary
    /// spindle.
    /// </summary>
    public override int GetConnectedAxesAndSpindlesCount() => GetConnectedNcInterpolationAxesAndSpindles() + GetConnectedNcPositioningAxesAndAuxiliarySpindles();

    public override int GetConnectedNcPositioningAxesAndAuxiliarySpindles()
    {
        return _dataProvider.ConnectedAxisCount(_device, AxisType.NcPositionAxisAxis) +
               _dataProvider.ConnectedAxisCount(_device, AxisType.NcAuxiliarySpindleAxis);
    }

    public override int GetConnectedNcInterpolationAxesAndSpindles()
    {
        return _dataProvider.ConnectedAxisCount(_device, AxisType.FeedAxis) +
               _dataProvider.ConnectedAxisCount(_device, AxisType.NcSpindleAxis);
    }


    /// <summary>
    /// Only the interpolation limit counts as the overall maximum; positioning axes have their own
    /// limit.
    /// </summary>
    public override int GetMaxAxesCount() => GetMaxInterpolationAxisCount();

    public override int GetMaxInterpolationAxisCount()
    {
        var cncMlfb = this.GetCncSoftware();
        if(String.IsNullOrEmpty(cncMlfb)) {
            return 0;
        }
       return _dataProvider?.MaxInterpolationAxis(cncMlfb) ?? 0;
    }

    public override int GetMaxMachiningChannelsCount()
    {
        var cncMlfb = this.GetCncSoftware();
        if(String.IsNullOrEmpty(cncMlfb)) {
            return 0;
        }
        return _dataProvider?.MaxMachiningChannels(cncMlfb) ?? 0;
    }

    public override int GetMaxHandlingChannelsCount()
    {
        var cncMlfb = this.GetCncSoftware();
        if(String.IsNullOrEmpty(cncMlfb)) {
            return 0;
        }
        return _dataProvider?.MaxHandlingChannels(cncMlfb) ?? 0;
    }

    public override int GetBaseMachiningChannels()
    {
        var cncMlfb = this.GetCncSoftware();
        if(String.IsNullOrEmpty(cncMlfb)) {
            return 0;
        }
        return _dataProvider?.BaseMachiningChannels(cncMlfb) ?? 0;
    }

    public override int GetBaseHandlingChannels()
    {
        var cncMlfb = this.GetCncSoftware();
        if(String.IsNullOrEmpty(cncMlfb)) {
            return 0;
        }
        return _dataProvider?.BaseHandlingChannels(cncMlfb) ?? 0;
    }

    public override int GetBaseModeGroups()
    {
        var cncMlfb = this.GetCncSoftware();
        if(String.IsNullOrEmpty(cncMlfb)) {
            return 0;
        }
        return _dataProvider?.BaseModeGroups(cncMlfb) ?? 0;
    }

    public override int GetMaxModeGroupCount()
    {
        var cncMlfb = this.GetCncSoftware();
        if(String.IsNullOrEmpty(cncMlfb)) {
            return 0;
        }
        return _dataProvider?.MaxModeGroups(cncMlfb) ?? 0;
    }

    public override int CalculateAvailableAxesAndSpindlesCount() => CalculateAvailableNcAxesAndSpindlesCount();

    /// <summary>
    /// The result is not clamped at zero. Example: max 8, connected 3, configured 6 gives -1.
    /// </summary>
    public override int CalculateAvailableNcAxesAndSpindlesCount()
    {
        var max = GetMaxInterpolationAxisCount();
        var connected = GetConnectedNcInterpolationAxesAndSpindles() + GetConnectedNcPositioningAxesAndAuxiliarySpindles();
        var configured = GetConfiguredNcInterpolationAxesAndSpindlesCount() + GetConfiguredNcPositioningAxesAndAuxiliarySpindlesCount();
        return max - connected - configured;
    }

    /// <summary>
    /// The limit minus the ordered additional handling-channel licenses minus the configured
    /// handling channels. The two methods below apply the same arithmetic to machining channels and
    /// mode groups.
    /// </summary>
    public override int CalculateAvailableHandlingChannelsCount()
    {
        var max = GetMaxHandlingChannelsCount();
        var baseHandlingChannels = GetAdditionalHandlingChannels();
        var configured = GetConfiguredHandlingChannels();
        return max - baseHandlingChannels - configured;
    }

    public override int CalculateAvailableMachiningChannelsCount()
    {
        var max = GetMaxMachiningChannelsCount();
        var baseMachiningChannels = GetAdditionalMachiningChannels();
        var configured = GetConfiguredMachiningChannels();
        return max - baseMachiningChannels - configured;
    }

    public override int CalculateAvailableModeGroupsCount()
    {
        var max = GetMaxModeGroupCount();
        var baseModeGroupCount = GetAdditionalModeGroups();
        var configured = GetConfiguredModeGroups();
        return max - baseModeGroupCount - configured;
    }

    public override int GetBaseAxisCount()
    {
        var cncMlfb = this.GetCncSoftware();
        if(String.IsNullOrEmpty(cncMlfb)) {
            return 0;
        }
        return _dataProvider?.BaseAxesCount(cncMlfb) ?? 0;
    }

    /// <summary>
    /// Reads the first article in the CncSoftware container and looks up its Mlfb in a freshly
    /// loaded filter list. It then sums the ordered quantity of the device's articles matching that
    /// entry's additional-axis Mlfb. Returns 0 when there is no container, the container is empty,
    /// or the Mlfb is not in the list.
    /// </summary>
    public override int GetAdditionalNcInterpolationAxisAndSpindleCount()
    {
        var cncSoftwareContainer = ArticleContainerHelper.GetContainer(_graph, _device, "CncSoftware");
        if(cncSoftwareContainer is null) {
            return 0;
        }
        var existing = _graph.GetDirectChildren<Article>(cncSoftwareContainer).ToList();
        if(existing.Count == 0) {
            return 0;
        }
        var allArticles = _device.GetArticlesAll<Article>(_graph);
        var cncSoftwareFilterList = new CncSoftwareFilterLoader();
        // This is null when the container's article is not in the loaded filter list, in which
        // case no count is available.
        var cncSoftware = cncSoftwareFilterList.LoadItems().ToList().FirstOrDefault(n => n.Mlfb == existing.First().Mlfb);
        if(cncSoftware is null) {
            return 0;
        }

        return allArticles.Where(a => a.Mlfb == cncSoftware.AdditionalAxis).Sum(a => a.ProposedOrderQuantity);
    }

    /// <summary>
    /// GetCncSoftwareFilter is called inside the predicate, once for each article checked.
    /// </summary>
    public override int GetAdditionalModeGroups()
    {
        var selectedCncSoftwareMlfb = GetCncSoftware();
        return _device.GetArticlesAll<Article>(_graph)
            .Where(a => a.Mlfb == _dataProvider.GetCncSoftwareFilter(selectedCncSoftwareMlfb).AdditionalBAG)
            .Sum(a => a.ProposedOrderQuantity);
    }

    /// <summary>
    /// The number of additional machining-channel licenses on order, counted as quantities rather
    /// than articles. Example: two articles with quantities 1 and 2 give 3.
    /// </summary>
    public override int GetAdditionalMachiningChannels()
    {
        var cncSoftwareMlfb = this.GetCncSoftware();
        var additionalChannelMlfb = _dataProvider.GetCncSoftwareFilter(cncSoftwareMlfb).AdditionalChannel;

        var allArticles = _device.GetArticlesAll<Article>(_graph);

        return allArticles.Where(a => a.Mlfb == additionalChannelMlfb).Sum(a => a.ProposedOrderQuantity);
    }

    public override int GetAdditionalHandlingChannels()
    {
        var cncSoftwareMlfb = this.GetCncSoftware();
        var additionalChannelMlfb = _dataProvider.GetCncSoftwareFilter(cncSoftwareMlfb).AdditionalHandlingChannel;

        var allArticles = _device.GetArticlesAll<Article>(_graph);

        return allArticles.Where(a => a.Mlfb == additionalChannelMlfb).Sum(a => a.ProposedOrderQuantity);
    }

    /// <summary>
    /// Same lookup as the interpolation variant, but it sums the articles matching the additional
    /// positioning-axis Mlfb.
    /// </summary>
    public override int GetAdditionalNcPositioningAxisAndAuxiliarySpindleCount()
    {
        var cncSoftwareContainer = ArticleContainerHelper.GetContainer(_graph, _device, "CncSoftware");
        if(cncSoftwareContainer is null) {
            return 0;
        }
        var existing = _graph.GetDirectChildren<Article>(cncSoftwareContainer).ToList();
        if(existing.Count == 0) {
            return 0;
        }
        var allArticles = _device.GetArticlesAll<Article>(_graph);
        var cncSoftwareFilterList = new CncSoftwareFilterLoader();
        var cncSoftware = cncSoftwareFilterList.LoadItems().ToList().FirstOrDefault(n => n.Mlfb == existing.First().Mlfb);
        if(cncSoftware is null) {
            return 0;
        }

        return allArticles.Where(a => a.Mlfb == cncSoftware.AdditionalPosAxis).Sum(a => a.ProposedOrderQuantity);
    }

    /// <summary>
    /// Returns an empty list, not null, when the area or package does not parse.
    /// </summary>
    public override List<SoftwareGrouping> GetSoftwareGroupings()
    {
        var isAreaParsable = Enum.TryParse<ApplicationArea>(GetApplicationArea(), out var appArea);
        var isPackageParsable = Enum.TryParse<SoftwarePackage>(GetSoftwarePackage(), out var package);
        if(!isAreaParsable || !isPackageParsable) {
            return new List<SoftwareGrouping>();
        }
        return _dataProvider.GetSoftwareGroupings(appArea, package);
    }

    /// <summary>
    /// True when any license Mlfb from the missing-license calculation still has a positive count.
    /// </summary>
    public override bool TooManyAxesInBaseScope() => GetMissingLicensesForNcAxesAndSpindles().Values.Any(v => v > 0);

    /// <summary>
    /// Uses every grouping from the provider, not the ones filtered by area and package, to find
    /// the cap for each license Mlfb. Returns false when nothing is to be added.
    /// </summary>
    public override bool AddBaseCountSoftware(ConfigurationLimits configurationLimit)
    {
        var softwareContainer = ArticleContainerHelper.GetOrCreateContainer(_graph, _device, "Software");
        var modelSoftwareGroupings = _dataProvider.GetSoftwareGroupings();
        var groupings = modelSoftwareGroupings.SelectMany(g => g.Groupings);
        var mlfbList = GetLicensesToAdd(configurationLimit, groupings);
        if(mlfbList.Count == 0) {
            return false;
        }

        // Stops and returns false at the first entry with a blank Mlfb or a zero count. Articles
        // already added for earlier entries stay in the container.
        foreach(var (mlfb, additionalCountOfLicenses) in mlfbList) {
            if(string.IsNullOrWhiteSpace(mlfb) || additionalCountOfLicenses == 0) {
                return false;
            }
            // Creates one article per license and adds each one separately. A negative count runs
            // no iterations and still ends in true.
            for(int i = 0; i < additionalCountOfLicenses; i++) {
                var article = SolutionProductHelper.CreateArticle(mlfb, _productService, _device.DeviceTypeId);
                article.IsOrder = _device.IsOrder;
                ModelArticleContainerHelper.AddArticles(_graph, softwareContainer, new[] { article }, true);
            }
        }

        return true;
    }

    public override bool AddPrerequisiteSoftware(string mlfb) => AddArticleToSoftwareContainer(mlfb);

    /// <summary>
    /// Maps each license Mlfb to the number of licenses to add. A limit type with no case here
    /// yields an empty dictionary.
    /// </summary>
    private Dictionary<string, int> GetLicensesToAdd(ConfigurationLimits licenseType, IEnumerable<SoftwareGrouping> groupings)
    {
        var mlfbToAdd = new Dictionary<string, int>();

        switch (licenseType) {
            case ConfigurationLimits.NcAxesAndSpindles:
                mlfbToAdd = GetMissingLicensesForNcAxesAndSpindles();
                break;
            case ConfigurationLimits.ModeGroups:
                var bagMlfb = _dataProvider.GetCncSoftwareFilter(GetCncSoftware()).AdditionalBAG;
                var maxModeGroups = GetMaximumValue(groupings, bagMlfb) - GetAdditionalModeGroups();
                // The shortfall is configured minus ordered extras minus base, floored at 0 and
                // capped by the grouping maximum less what is already ordered. Example: configured
                // 5, ordered 1, base 2 gives 2. With a grouping maximum of 4, the cap is 3, so 2
                // licenses are added.
                var requiredModeGroups = Math.Min(Math.Max(0, GetConfiguredModeGroups() - GetAdditionalModeGroups() - GetBaseModeGroups()), maxModeGroups);
                mlfbToAdd = new Dictionary<string, int> { { bagMlfb, requiredModeGroups } };
                break;
            case ConfigurationLimits.MachiningChannels:
                var mlfb = _dataProvider.GetCncSoftwareFilter(GetCncSoftware()).AdditionalChannel;
                var maxChannels = GetMaximumValue(groupings, mlfb) - GetAdditionalMachiningChannels();
                var requiredCount = Math.Min(Math.Max(0, GetConfiguredMachiningChannels() - GetAdditionalMachiningChannels() - GetBaseMachiningChannels()), maxChannels);
                mlfbToAdd = new Dictionary<string, int> { { mlfb, requiredCount } };
                break;
            case ConfigurationLimits.HandlingChannels:
                var hanMlfb = _dataProvider.GetCncSoftwareFilter(GetCncSoftware()).AdditionalHandlingChannel;
                var maxHandlingChannels = GetMaximumValue(groupings, hanMlfb) - GetAdditionalHandlingChannels();
                var requiredHandlingCount = Math.Min(Math.Max(0, GetConfiguredHandlingChannels() - GetAdditionalHandlingChannels() - GetBaseHandlingChannels()), maxHandlingChannels);
                mlfbToAdd = new Dictionary<string, int> { { hanMlfb, requiredHandlingCount } };
                break;
            default:
                break;
        }
        return mlfbToAdd;
    }

    /// <summary>
    /// Resolves the filter for the currently selected CNC software and passes it to the base
    /// overload, which does the counting.
    /// </summary>
    private Dictionary<string, int> GetMissingLicensesForNcAxesAndSpindles()
    {
        var cncSoftwareFilter = _dataProvider.GetCncSoftwareFilter(GetCncSoftware());
        return GetMissingLicensesForNcAxesAndSpindles(cncSoftwareFilter);
    }

    /// <summary>
    /// Any exception thrown while creating or adding the article is swallowed and reported as
    /// false.
    /// </summary>
    private bool AddArticleToSoftwareContainer(string mlfb)
    {
        try {
            var softwareContainer = ArticleContainerHelper.GetOrCreateContainer(_graph, _device, "Software");
            var article = SolutionProductHelper.CreateArticle(mlfb, _productService, _device.DeviceTypeId);

            article.IsOrder = _device.IsOrder;
            ModelArticleContainerHelper.AddArticles(_graph, softwareContainer, new[] { article }, true);
        }
        catch {
            return false;
        }
        return true;
    }
}
