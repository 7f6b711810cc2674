/*
 * Builds a filter panel for a catalog item from a configuration-wizard product definition graph.
 * The constructor resolves services, fetches the graph and calls LoadFilterStructure, which turns
 * the categories of each assistant group into FilterOptionViewModel entries subscribed to
 * OnOptionChanged. Every option change collects the options that have a value and asks the
 * assistant filter for matching device types. It then rebuilds FilterItems as device-type catalog
 * entries, attaching per-article performance items when the graph carries performance options. The
 * graph field and the FilterOptions collection are shared by all methods, and Dispose nulls the
 * graph and unsubscribes and disposes every option.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.Shared;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters;

internal class ConfigurationWizardBarViewModel : FilterPresenterViewModel
{
    #region Fields

    private readonly IConfigurationWizardAssistantFilter _configurationWizardAssistantFilter;
    private readonly IConfigurationWizardService _configurationWizardService;

    private ObservableCollection<FilterOptionViewModel> _filterOptions;
    private bool? _hasPerformanceInformation;
    private readonly IIpcService _ipcService;
    private readonly IProductDefinitionGraphService _productDefinitionGraphService;

    private IProductDefinitionGraph _productDefinitionGraph;

    #endregion Fields

    #region Constructors and Destructors

    public ConfigurationWizardBarViewModel(ICatalogItem catalogItem)
        : base(catalogItem)
    {
        _configurationWizardService = ServiceLocator.Current.GetInstance<IConfigurationWizardService>();
        _configurationWizardAssistantFilter = ServiceLocator.Current.GetInstance<IConfigurationWizardAssistantFilter>();
        _ipcService = ServiceLocator.Current.GetInstance<IIpcService>();
        _productDefinitionGraphService = ServiceLocator.Current.GetInstance<IProductDefinitionGraphService>();

        // The out value is discarded. A result that is null or not an IProductDefinitionGraph
        // makes the constructor throw, so the graph field is non-null until Dispose.
        var defaultProductDefinitionGraph = _configurationWizardService.GetProductDefinitionGraph(CatalogItem.Item, out _) as IProductDefinitionGraph;

        if (null == defaultProductDefinitionGraph) {
            throw new CatalogPresenterException("Can not create product definition graph for " + CatalogItem.Id + ".");
        }

        _productDefinitionGraph = defaultProductDefinitionGraph;

        // Must run after the graph is assigned, because LoadFilterStructure reads the assistant
        // groups from it.
        LoadFilterStructure();
    }

    #endregion Constructors and Destructors

    #region Public Properties

    /// <summary>
    /// An option counts as active whenever its Value is non-null, the same test OnOptionChanged and
    /// GetPreviewResultCount use to pick options.
    /// </summary>
    public override int ActiveFilterCount => FilterOptions.Count(option => null != option.Value);

    public ObservableCollection<FilterOptionViewModel> FilterOptions =>
        _filterOptions ??= new ObservableCollection<FilterOptionViewModel>();

    /// <summary>
    /// Check if product has performance information.
    /// </summary>
    public bool HasPerformanceInformations {
        // The answer is cached in the nullable field after the first read, so the graph is
        // searched only once; nothing clears the cache, not even ResetFilter.
        get {
            if (_hasPerformanceInformation.HasValue) {
                return _hasPerformanceInformation.Value;
            }

            // An option is performance-related when its "PerformanceAssistantOption" property is a
            // non-empty string; a non-string value becomes null through the as cast and is
            // ignored.
            var performanceOptions =
                _configurationWizardService.GetOptions(_productDefinitionGraph,
                    option => !string.IsNullOrEmpty(option.GetProperty("PerformanceAssistantOption") as string));

            _hasPerformanceInformation = performanceOptions.Any();
            return _hasPerformanceInformation.Value;
        }
    }

    #endregion Public Properties

    #region Methods

    /// <summary>
    /// Active options are mapped to device types by the assistant filter, and each type is wrapped
    /// as a "DeviceType" filter item; performance items are attached only when a requirement was
    /// computed. No matching types yields an empty list.
    /// </summary>
    private IEnumerable<CatalogFilterItem> CalculateFilterItems(IEnumerable<SelectionOption> options, double? performanceRequirement)
    {
        var deviceTypes = _configurationWizardAssistantFilter.GetDeviceTypesByFilterItems(_productDefinitionGraph, options).ToList();
        if (!deviceTypes.Any()) {
            return new List<CatalogFilterItem>();
        }

        var filterItems = new List<CatalogFilterItem>();
        foreach (var device in deviceTypes) {
            var filterItem = new CatalogFilterItem(new CatalogItem(device.Name, null, null, "DeviceType", null, true));

            if (performanceRequirement.HasValue) {
                // Select is deferred, so the PassMark lookup for each article runs when
                // PerformanceInformations is enumerated rather than at this line.
                filterItem.PerformanceInformations = ConfigurationWizardHelper.GetArticlesForCpuConfigurations(_ipcService, device.Name)
                    .Select(article => {
                        var cpuPassMarkRating = IpcAssistentPerformanceCalculationHelper.PassMarkRatingForMlfb(_ipcService, _productDefinitionGraphService,
                            device.Name, article.Mlfb);

                        return new PerformanceItem(article, performanceRequirement.Value, cpuPassMarkRating);
                    });
            }

            filterItems.Add(filterItem);
        }

        return filterItems;
    }

    /// <summary>
    /// Converts the option into the matching selection option.
    /// </summary>
    /// <param name="option">The option which should be converted.</param>
    /// <returns>The converted option.</returns>
    private SelectionOption ConvertTo(IBusinessObject option)
    {
        ArgumentNullException.ThrowIfNull(option, nameof(option));

        // Narrows to the concrete class named by Type, and any other Type falls back to
        // SelectionOption; a runtime type that does not match gives null from the as cast.
        return option.Type switch
        {
            "BooleanOption" => option as BooleanOption,
            "SpinnerOption" => option as SpinnerOption,
            "ListOption" => option as ListOption,
            _ => option as SelectionOption
        };
    }

    public override void Dispose()
    {
        base.Dispose();
        _productDefinitionGraph = null;
        // Unsubscribes before disposing, so disposed options no longer call OnOptionChanged.
        ResetFilterOptions();
    }

#pragma warning disable MA0068

    /// <summary>
    /// The query is lazy: each option pair from the assistant group in Key becomes a subscribed
    /// FilterOptionViewModel only when enumerated, which AddRange in LoadFilterStructure does at
    /// once.
    /// </summary>
    private IEnumerable<FilterOptionViewModel> GetOptimizedFilterOption(KeyValuePair<IBusinessObject, SelectionCategory> filterCategory)
    {
        return _configurationWizardService.GetSelectionOptionFromAssistantGroup(_productDefinitionGraph, filterCategory.Key).Select(optionInfos => {
            var option = optionInfos.Item1 as Option;
            var filterOption = ConvertTo(optionInfos.Item2);
#pragma warning disable MA0001

            if (null == option)
            {
                throw new CatalogPresenterException("filter has invalid option information.");
            }
#pragma warning restore MA0001

            // For a boolean option inside an option list, the shared category takes the list's
            // selection mode as its type; with several such options the last one enumerated wins.
            if (option is OptionList optionList && filterOption is BooleanOption)
            {
                filterCategory.Value.SelectionCategoryType = optionList.SelectionMode.ToString();
            }

            // Performance options get a null preview callback, so no result count is predicted for
            // them.
            var filterOptionViewModel = new FilterOptionViewModel(filterOption, filterCategory.Value,
                !IpcAssistantPropertiesHelper.IsPerformanceOption(option)
                    ? GetPreviewResultCount
                    : null, IdPrefix);

            filterOptionViewModel.OptionChanged += OnOptionChanged;
            return filterOptionViewModel;
        });
    }
    /// <summary>
    /// Predicts how many device types would match if the candidate were applied, by passing the
    /// active options plus the candidate to the assistant filter. A candidate that is already
    /// active appears twice in that list.
    /// </summary>
    private int GetPreviewResultCount(SelectionOption previewChangedFilterOption)
    {
        var filterOptions = FilterOptions
            .Where(option => null != option.Value)
            .Select(option => option.Option).ToList();

        filterOptions.Add(previewChangedFilterOption);
        return _configurationWizardAssistantFilter.GetDeviceTypesByFilterItems(_productDefinitionGraph, filterOptions).Count();
    }

    /// <summary>
    /// Disposes the old options, rebuilds them all from the graph, then calls OnOptionChanged(null)
    /// once so FilterItems match the fresh, unset options.
    /// </summary>
    private void LoadFilterStructure()
    {
        ResetFilterOptions();

        var aggregatedSelectionCategories = _configurationWizardService.GetAssistantGroups(_productDefinitionGraph)
            .SelectMany(group => _configurationWizardService.GetGroups(_productDefinitionGraph, group))
            .ToDictionary(dc => dc, category => new SelectionCategory(category.Name, category.Type, null) { Id = category.Id });

        foreach (var orderCategory in aggregatedSelectionCategories)
        {
            FilterOptions.AddRange(GetOptimizedFilterOption(orderCategory));
        }

        OnOptionChanged(null);
        RefreshCommands();
    }
#pragma warning restore MA0068

    /// <summary>
    /// The argument is not read, and callers pass null to force a full recompute from the current
    /// option values.
    /// </summary>
    private void OnOptionChanged(FilterOptionViewModel filterOption)
    {
        var options = FilterOptions
            .Where(option => null != option.Value)
            .Select(option => option.Option).ToList();

        double? performanceRequirement = null;
        if (HasPerformanceInformations)
        {
            // Performance requirements exist only for the "Ipc" device family. Whenever the graph
            // has performance options, a missing or other family throws on every option change.
            var deviceFamily = CatalogItem.Item.TryGetDeviceFamily();

            if (null == deviceFamily || deviceFamily.Name != "Ipc")
            {
                throw new CatalogPresenterException("Performance calculations for non-IPC are not specified.");
            }

            var optionToItemMap = _configurationWizardAssistantFilter.GetActiveOptionToFilterItemMap(_productDefinitionGraph, options);
            performanceRequirement = IpcAssistentPerformanceCalculationHelper.CalculatePerformanceRequirementForFilterSettings(optionToItemMap);
        }

        FilterItems.Clear();
        FilterItems.AddRange(CalculateFilterItems(options, performanceRequirement));

        RaiseOptionChanged();
        RaiseOptionChanged();

        RefreshCommands();
        var refreshTasks = new List<Task>();

        foreach (var option in FilterOptions) {

            // Each option refreshes on a thread-pool task, and WaitAll blocks the caller until all
            // are done; any Refresh exception surfaces as an AggregateException.
            var refreshTask = Task.Factory.StartNew(() => {
                option.Refresh();
            });

            refreshTasks.Add(refreshTask);
        }

        Task.WaitAll(refreshTasks.ToArray());
    }

#pragma warning disable MA0064

    protected override void OnResetCategoryCommandExecute(SelectionCategory category)
    {
        // A null category is ignored; otherwise only that category's options are reset, followed
        // by one recompute for all of them.
        if (null == category) {
            return;
        }

        FilterOptions.Where(option => option.Category == category)
            .ForEach(option => option.ResetOption());

        OnOptionChanged(null);
    }
#pragma warning restore MA0064

    public override void ResetFilter()
    {
        LoadFilterStructure();
    }

    private void ResetFilterOptions()
    {
        // Reading FilterOptions creates the backing collection if needed, so the direct
        // _filterOptions.Clear() below never meets null. Null entries are skipped.
        FilterOptions.ForEach(filterOption => {
            if (null == filterOption) {
                return;
            }

            filterOption.OptionChanged -= OnOptionChanged;
            filterOption.Dispose();
        });

        _filterOptions.Clear();
    }

    #endregion

}
