/*
 * View model for one DC UPS configuration result, shown as a group of nested article view models.
 * At construction it copies the buffer and recharge times rounded down to whole seconds, builds
 * the header content, and subscribes to every nested article so the combined price is re-announced
 * when commercial data arrives. A selection can come from its own command or from the performance
 * characteristics popup. Either way, ConfigurationSelected is raised with this instance as the
 * chosen view model. The owner must set ForDevice and TextProvider after construction;
 * TextProvider is needed whenever a price falls back to the on-demand text.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Shared;
using Cyravex.Shared.Units;
using Cyravex.Text;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Service;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation.Requirements;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Popups;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Views.Popups;
using Cyravex.Windows.Controls.PropertyGrid;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Results;

internal class DcUpsConfigurationViewModel : GroupViewModel
{
    /// <summary>
    /// Kept only to be passed on to the performance characteristics popup, like the compare service
    /// and service wrapper.
    /// </summary>
    private readonly ComparisonFactory _comparisonFactory;

    private readonly IDcUpsTechnicalCompareService _dcUpsTechnicalCompareService;

    private readonly DcUpsConfigurationInfosViewModel _infoViewModel;

    private readonly PriceLoader _priceLoader;
    private readonly DcUpsServiceWrapper _serviceWrapper;

    /// <summary>
    /// SpecificationText joins this prefix with the enum name of Specification, giving
    /// "DcUsvConfigurator.Specification." followed by that name.
    /// </summary>
    private const string ConfigurationTypeTextIdPrefix = "DcUsvConfigurator.Specification.";

    public event EventHandler<ConfigurationSelectedEventArgs>? ConfigurationSelected;

    /// <summary>
    /// Stored in the info view model; the handler attached in the constructor raises change
    /// notification for this property.
    /// </summary>
    public bool IsSelectedForComparison
    {
        get => _infoViewModel.IsSelectedForComparison;
        set => _infoViewModel.IsSelectedForComparison = value;
    }

    public bool ShowComparisonCheckBox
    {
        get => _infoViewModel.ShowComparisonCheckBox;
        set => _infoViewModel.ShowComparisonCheckBox = value;
    }

    public ICommand InvokeConfigurationSelectedCommand { get; }

    /// <summary>
    /// Re-announced through the handler on MallConnectionChanged, so bindings refresh when the mall
    /// connection changes.
    /// </summary>
    public bool IsUserLoggedIn => _priceLoader.IsMallMember();


    public DcUpsConfigurationViewModel(
        DcUpsConfigurationItem item,
        IConfigurationItemViewModelFactory viewModelFactory,
        InformationHelper infoHelper, ComparisonFactory comparisonFactory,
        DcUpsServiceWrapper serviceWrapper, PriceLoader priceLoader,
        IDcUpsTechnicalCompareService dcUpsTechnicalCompareService)
        : base(item, viewModelFactory, infoHelper)
    {
        _comparisonFactory = comparisonFactory;
        _serviceWrapper = serviceWrapper;
        _priceLoader = priceLoader;
        _dcUpsTechnicalCompareService = dcUpsTechnicalCompareService;
        _priceLoader.MallConnectionChanged += () => OnPropertyChanged(nameof(IsUserLoggedIn));
        DcUpsConfiguration = item;
        // The numeric value is floored and re-tagged as seconds, for example 12.7 becomes 12.
        BufferTimeInSeconds = Math.Floor(item.BufferTimeInSeconds.AsDouble()).As(Unit.Second);
        // [REVIEW] floor because i didnt want to create NICE UI to round to sensible numbers - should
        // be floored directly in calc but im very sure thisll cause issues with other calcs
        RechargeTimeInSeconds = Math.Floor(item.RechargeTimeInSeconds.AsDouble()).As(Unit.Second);
        Specification = item.Specification;
        SpecificationText = $"{ConfigurationTypeTextIdPrefix}{Specification}";
        ShowPerformanceCharacteristicsCommand = new DelegateCommand(ShowPerformanceCharacteristicsCommandExecute);

        InvokeConfigurationSelectedCommand = new DelegateCommand(InvokeConfigurationSelected, () => true);

        // Must run after the times and ShowPerformanceCharacteristicsCommand are set, because both
        // are handed to the info view model here.
        _infoViewModel = new DcUpsConfigurationInfosViewModel(
            new DcUpsConfigurationTimesViewModel(BufferTimeInSeconds, RechargeTimeInSeconds),
            ShowPerformanceCharacteristicsCommand);
        _infoViewModel.PropertyChanged += (_, args) =>
        {
            // Only the comparison flag is relayed; other info view model changes are ignored.
            if (args.PropertyName != nameof(DcUpsConfigurationInfosViewModel.IsSelectedForComparison))
                return;

            // Propagate binding to outer view model
            OnPropertyChanged(nameof(IsSelectedForComparison));
        };
        ContentRightOfHeader = _infoViewModel;
        ContentLeftOfHeader = new DcUpsConfigurationSelectionStatusViewModel(Specification);

        // Only articles that already exist among Children at this point are subscribed.
        ListenToPriceChanges();
    }

    /// <summary>
    /// Walks the whole child tree breadth-first and snapshots the articles with ToList before
    /// subscribing each one.
    /// </summary>
    private void ListenToPriceChanges()
    {
        // since load prices only considers top level, and top level doesnt contain prices but only the sum we need to listen
        foreach (var article in Children.BreadthFlatten(item => item.Children).OfType<ArticleViewModel>().ToList())
        {
            article.PropertyChanged += OnSubArticlePropertyChanged;
        }
    }

    private void OnSubArticlePropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // only worry about commercial changes
        if (e.PropertyName != nameof(ArticleViewModel.CommercialData)) return;

        // CombinedPrice is computed on read, so raising the notification is enough to make
        // bindings re-sum.
        OnPropertyChanged(nameof(CombinedPrice));
    }

    /// <summary>
    /// Opens the performance characteristics popup with requirements for ForDevice, or for a new
    /// default Device when ForDevice is unset. The popup's selection is routed through this group.
    /// If PopupService is null, no popup is shown.
    /// </summary>
    private void ShowPerformanceCharacteristicsCommandExecute()
    {
        var vm = new PerformanceCharacteristicsViewModel(DcUpsConfiguration,
            DcUpsRequirements.For(
                (ForDevice ?? new Device())!),
            _serviceWrapper,
            _comparisonFactory,
            _dcUpsTechnicalCompareService);
        vm.ConfigurationSelected += PerformanceCharacteristicsViewModelOnConfigurationSelected;
        _serviceWrapper.PopupService?.ShowModal<LoadsPopup>(vm);
    }

    private void PerformanceCharacteristicsViewModelOnConfigurationSelected(object? sender,
        ConfigurationSelectedEventArgs e)
    {
        // Replaces the popup's view model with this group, so listeners always receive the result
        // item rather than the popup.
        e.ConfigurationViewModel = this;
        ConfigurationSelected?.Invoke(this, e);
    }

    public void InvokeConfigurationSelected()
    {
        ConfigurationSelected?.Invoke(this, new ConfigurationSelectedEventArgs { ConfigurationViewModel = this });
    }

    public DelegateCommand ShowPerformanceCharacteristicsCommand { get; set; }

    public DcUpsConfigurationItem DcUpsConfiguration { get; }

    public ValueWithUnit BufferTimeInSeconds { get; }

    public ValueWithUnit RechargeTimeInSeconds { get; }

    public string CombinedPrice => CalculateCombinedPrice();

    /// <summary>
    /// If any article lacks commercial data, or there are no articles at all, it returns the
    /// on-demand text. Otherwise it sums each article's price for its proposed order quantity and
    /// formats the total in the first article's currency. For example, articles priced at 10 and 25
    /// give 35.
    /// </summary>
    private string CalculateCombinedPrice()
    {
        var allArticles = Children.BreadthFlatten(item => item.Children).OfType<ArticleViewModel>().ToList();

        if (allArticles.Any(a => a.CommercialData == null))
        {
            return TextProvider.GetText("PsuConfigurator.PriceOnDemand");
        }

        // summatow aller positionen (incl multiplier)
        var totalPrice = allArticles.Sum(a => a.CommercialData!.GetPrice(a.ProposedOrderQuantity));

        // kann nicht null sein
        var commercial = allArticles.FirstOrDefault(a => a.CommercialData != null)?.CommercialData;
        // Reached only when the article list is empty, because the earlier check already caught
        // any article without data.
        if (commercial == null)
        {
            return TextProvider.GetText("PsuConfigurator.PriceOnDemand");
        }

        return CurrencyHelper.GetDisplayedPrize(commercial.Currency, totalPrice);
    }


    public Device? ForDevice { get; set; }

    public ITextProvider<string> TextProvider { get; set; }

    public ConfigurationType Specification { get; }

    public string SpecificationText { get; }

    /// <summary>
    /// Deliberately empty: this group shows no information view.
    /// </summary>
    public override void ShowInformation()
    {
    }
}
