/*
 * Presents a product's configuration wizard as a catalog filter panel and lets the user create
 * objects from the configured result. The constructor fetches a product definition graph for the
 * catalog item, throwing CatalogPresenterException if none is returned, and wraps it in a
 * ConfigurationWizardCore. FilterOptions holds the start group's options followed by the options
 * of every visible nested group, flattened depth-first. Any option change rebuilds that whole list
 * and re-evaluates the commands and the article counter. The article count, the results popup and
 * object creation all read from the same product definition graph.
 */
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;


using Cyravex.ServiceLocation;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Popups;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Logging;
using Cyravex.Windows.Prism.Popup;
using Cyravex.XGraph;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters;

internal class ConfigurationWizardAssistantViewModel : FilterPresenterViewModel
{
    private const string ArticleTextId = "CA.AL.Article";
    private readonly IStateMachineClientBusiness _businessStateClient;
    private readonly IConfigurationWizardService _configurationWizardService;
    private readonly ConfigurationWizardCore _core;
    private ObservableCollection<WizardOptionViewModel> _filterOptions;
    private readonly IProductDefinitionGraph _productDefinitionGraph;
    private WizardGroupViewModel _startWizardGroup;
    private readonly IPopupService _popupService;

    public ConfigurationWizardAssistantViewModel(
        ICatalogItem catalogItem,
        IPopupService popupService) : base(catalogItem)
    {
        // These services come from the service locator, while the popup service is injected.
        _configurationWizardService = ServiceLocator.Current.GetInstance<IConfigurationWizardService>();
        _popupService = popupService;
        _businessStateClient = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
        if (
            _configurationWizardService.GetProductDefinitionGraph(CatalogItem.Item, out bool graphCreated) is
                not IProductDefinitionGraph productDefinitionGraph)
        {
            // The pattern match also rejects null, so a missing graph stops construction here.
            throw new CatalogPresenterException($"Can not create product definition graph for {CatalogItem.Id}.");
        }

        _productDefinitionGraph = productDefinitionGraph;
        _core = new ConfigurationWizardCore(_productDefinitionGraph, _configurationWizardService);
        // The handler is attached before the structure loads, so changes triggered by the wizard
        // rebuild the option list.
        _core.OptionChanged += OnOptionChanged;
        LoadAssistantStructure();
        ShowResultsCommand = new DelegateCommand(OnShowResultsCommandExecute, OnShowResultsCommandCanExecute);
        CreateIdentifiablesCommand =
            new DelegateCommand(OnCreateIdentifiablesCommandExecute, OnCreateIdentifiablesCommandCanExecute);
        GoNextCommand = new DelegateCommand(OnGoNextCommandExecute, OnGoNextCommandCanExecute);
        GoBackCommand = new DelegateCommand(OnGoBackCommandExecute, OnGoBackCommandCanExecute);
    }

    public string ArticleCounterText
    {
        get
        {
            int articleCount =
                _configurationWizardService.GetArticles(_productDefinitionGraph).Count();
            string text = TextProvider.GetText(ArticleTextId);
            // For example, three articles give "3 " followed by the localized text, while zero
            // articles show the text alone.
            return articleCount >= 1 ? $"{articleCount} {text}" : text;
        }
    }

    public WizardGroupViewModel BackGroup { get; set; }
    public DelegateCommand CreateIdentifiablesCommand { get; private set; }

    /// <summary>
    /// Created lazily on first read, so ResetFilter and OnOptionChanged can clear _filterOptions
    /// after touching this property.
    /// </summary>
    public ObservableCollection<WizardOptionViewModel> FilterOptions =>
        _filterOptions ?? (_filterOptions = new ObservableCollection<WizardOptionViewModel>());

    public DelegateCommand GoBackCommand { get; private set; }
    public DelegateCommand GoNextCommand { get; private set; }
    public WizardGroupViewModel NextGroup { get; set; }
    public DelegateCommand ShowResultsCommand { get; private set; }

    public override void Dispose()
    {
        base.Dispose();
        // ResetFilter disposes the option view models before the start group that produced them is
        // disposed.
        ResetFilter();
        _startWizardGroup?.Dispose();
        _startWizardGroup = null;
    }

    private IEnumerable<WizardGroupViewModel> GetVisibleGroups(WizardGroupViewModel wizardGroup)
    {
        ArgumentNullException.ThrowIfNull(wizardGroup, nameof(wizardGroup));
        // Nested groups are flattened at every depth, and only visible ones are kept; the start
        // group itself is not part of the result.
        return wizardGroup.Groups
            .DepthFlatten(item => item.Groups)
            .Where(group => group.IsVisible);
    }

    private void LoadAssistantStructure()
    {
        IBusinessObject startGroup =
            _configurationWizardService.GetStartGroup(_productDefinitionGraph, new DeviceFamily(null));
        // Without a start group the option list stays empty, and _startWizardGroup stays null.
        if (startGroup == null)
        {
            return;
        }

        var options = new List<WizardOptionViewModel>();
        _startWizardGroup = new WizardGroupViewModel(startGroup, _core);
        options.AddRange(_startWizardGroup.Options);
        options.AddRange(GetVisibleGroups(_startWizardGroup).SelectMany(group => group.Options));
        FilterOptions.AddRange(options);
    }

    /// <summary>
    /// GetVisibleGroups throws when no start group was loaded, so that case returns false first.
    /// </summary>
    private bool OnCreateIdentifiablesCommandCanExecute()
    {
        if (_startWizardGroup == null)
        {
            return false;
        }

        // The command is enabled if any visible group is a product type, or, failing that, if a
        // group named "SiplusRic" exists and its State is not "incomplete".
        List<WizardGroupViewModel> wizardGroups = GetVisibleGroups(_startWizardGroup).ToList();

        WizardGroupViewModel productTypeGroup = wizardGroups.FirstOrDefault(wizardGroup => wizardGroup.IsProductType);

        if (productTypeGroup == null)
        {
            var sipnetRicGroup =
                wizardGroups.FirstOrDefault(group => group.Group.Name == "SiplusRic");

            return sipnetRicGroup != null && sipnetRicGroup.State != "incomplete";
        }

        return true;
    }

    /// <summary>
    /// The visible groups are searched the same way as in the can-execute check, so the group used
    /// here is the one that enabled the command.
    /// </summary>
    private void OnCreateIdentifiablesCommandExecute()
    {
        var targetProject = _businessStateClient.GetSelectedProject();
        List<WizardGroupViewModel> wizardGroups = GetVisibleGroups(_startWizardGroup).ToList();

        WizardGroupViewModel productTypeGroup =
            wizardGroups.FirstOrDefault(wizardGroup => wizardGroup.IsProductType);

        if (productTypeGroup == null)
        {
            var sipnetRicGroup = wizardGroups.FirstOrDefault(group => group.Group.Name == "SiplusRic");

            if (sipnetRicGroup == null)
            {
                return;
            }

            productTypeGroup = sipnetRicGroup;
        }

        if (targetProject == null)
        {
            GLog.Error(this, new Exception("Target Project is null."));
        }

        // Creation runs through RaiseFilterSuccess, using the group's underlying Group and the
        // selected project.
        RaiseFilterSuccess(() => { _core.CreateCreateIdentifiables(productTypeGroup.Group, targetProject); });
    }

    /// <summary>
    /// Both navigation commands are always disabled, and executing them only re-queries command
    /// states.
    /// </summary>
    private bool OnGoBackCommandCanExecute() => false;

    private void OnGoBackCommandExecute() => RefreshCommands();

    private bool OnGoNextCommandCanExecute() => false;

    private void OnGoNextCommandExecute() => RefreshCommands();

    private void OnOptionChanged(object sender)
    {
        // The as cast yields null for any other sender type, so a non-option sender throws.
        ArgumentNullException.ThrowIfNull(sender as WizardOptionViewModel, nameof(sender));
        // Old options are disposed before the list is emptied, then the tree is rebuilt from the
        // start group to reflect the new choice.
        FilterOptions.ForEach(option => option.Dispose());
        _filterOptions.Clear();
        _startWizardGroup?.Dispose();
        _startWizardGroup = null;
        LoadAssistantStructure();
        RefreshCommands();
        // The article set may change with the option, so the counter text is re-read.
        RaisePropertyChanged(nameof(ArticleCounterText));
    }

    protected override void OnResetCategoryCommandExecute(SelectionCategory category)
    {
    }

    private bool OnShowResultsCommandCanExecute()
    {
        // The results popup is offered only when the graph yields at least one article.
        return _configurationWizardService.GetArticles(_productDefinitionGraph).Any();
    }

    private void OnShowResultsCommandExecute()
    {
        var popup = new AssistantArticlesPopupViewModel(
            _configurationWizardService.GetArticles(_productDefinitionGraph));

        // The popup gets the current articles at click time; with no popup service, nothing is
        // shown.
        _popupService?.ShowModal<AssistantArticlesPopupView>(popup, null);
    }

    internal override void RefreshCommands()
    {
        base.RefreshCommands();
        ShowResultsCommand?.RaiseCanExecuteChanged();
        CreateIdentifiablesCommand?.RaiseCanExecuteChanged();
        GoNextCommand?.RaiseCanExecuteChanged();
        GoBackCommand?.RaiseCanExecuteChanged();
    }

    public override void ResetFilter()
    {
        FilterOptions.ForEach(option => option.Dispose());
        // The FilterOptions access above guarantees _filterOptions is not null here.
        _filterOptions.Clear();
    }

    internal override void UnregistCommands()
    {
        base.UnregistCommands();
        ShowResultsCommand = null;
        CreateIdentifiablesCommand = null;
        GoNextCommand = null;
        GoBackCommand = null;
    }
}
