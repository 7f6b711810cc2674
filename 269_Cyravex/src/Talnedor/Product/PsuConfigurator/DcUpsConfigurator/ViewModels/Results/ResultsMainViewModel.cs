/*
 * Holds the result list of the DC UPS configurator. UpdateResults rebuilds it from configuration
 * items through the view model factory and moves event subscriptions from the old view models to
 * the new ones. It then restores the earlier selection by configuration type and requests prices
 * for every nested article. Whenever a result reports a change to its comparison flag, the set of
 * results chosen for comparison is rebuilt from those flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Text;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Results;

internal class ResultsMainViewModel :
    ViewModelBase // needed since explicit nesting of catalog menu views (ensuring hibernation)
{
    private FastObservableCollection<DcUpsConfigurationViewModel>? _catalogItems;
    private readonly IConfigurationItemViewModelFactory _vmFactory;
    private DcUpsConfigurationViewModel? _selectedConfiguration;
    private readonly PriceLoader _priceLoader;
    /// <summary>
    /// Seeded by the constructor and overwritten on every selection change. UpdateResults uses it
    /// to reselect a result of the same type.
    /// </summary>
    private ConfigurationType? _previouslySelectedConfigurationType;

    private readonly Device _forDevice;
    private readonly ITextProvider<string> _textProvider;

    private bool _showComparisonCheckBoxes;

    public bool IsUserLoggedIn => _priceLoader.IsMallMember();

    public DcUpsConfigurationViewModel? SelectedConfiguration
    {
        get => _selectedConfiguration;
        set
        {
            _selectedConfiguration = value;
            OnPropertyChanged(nameof(SelectedConfiguration));
            // Clearing the selection also clears the remembered type, so the next UpdateResults
            // selects nothing.
            _previouslySelectedConfigurationType = value?.Specification;
        }
    }

    public bool ShowComparisonCheckBoxes
    {
        get => _showComparisonCheckBoxes;
        set
        {
            _showComparisonCheckBoxes = value;
            OnPropertyChanged(nameof(ShowComparisonCheckBoxes));
            // Pushed to every current result; RefreshConfigurationItemViewModels pushes it again
            // to newly created results.
            UpdateShowComparisonCheckboxes();
        }
    }

    public FastObservableCollection<DcUpsConfigurationViewModel> SelectedConfigurationsForComparison { get; } = new();


    public ResultsMainViewModel(IConfigurationItemViewModelFactory vmFactory, PriceLoader priceLoader,
        ConfigurationType previouslySelectedConfigurationType, Device forDevice, ITextProvider<string> textProvider)
    {
        _vmFactory = vmFactory;
        _priceLoader = priceLoader;
        _previouslySelectedConfigurationType = previouslySelectedConfigurationType;
        _forDevice = forDevice;
        _textProvider = textProvider;
    }

    /// <summary>
    /// Created on first access, so it is never null.
    /// </summary>
    public FastObservableCollection<DcUpsConfigurationViewModel> Results =>
        _catalogItems ??= new FastObservableCollection<DcUpsConfigurationViewModel>();

    public void UpdateResults(IEnumerable<DcUpsConfigurationItem> itemsToShow)
    {
        var previouslySelectedConfigurationType = _previouslySelectedConfigurationType;

        RefreshConfigurationItemViewModels(itemsToShow);

        RestoreSelection(previouslySelectedConfigurationType);
        LoadPrices();
    }

    private void RefreshConfigurationItemViewModels(
        IEnumerable<DcUpsConfigurationItem> newConfigurationItems)
    {
        // Anything the factory returns that is not a DcUpsConfigurationViewModel is dropped.
        var itemsToShow = newConfigurationItems.Select(c =>
                _vmFactory.CreateFor(c))
            .OfType<DcUpsConfigurationViewModel>()
            .ToList();

        foreach (var item in itemsToShow)
        {
            // Set before the items join Results, so CombinedPrice and the popup have their device
            // and text provider from the start.
            item.ForDevice = _forDevice;
            item.TextProvider = _textProvider;

            item.ConfigurationSelected += OnConfigurationRequested;
            item.PropertyChanged += OnConfigurationPropertyChanged;
        }

        // Old results are unsubscribed so that discarded view models can no longer change the
        // selection or the comparison set.
        using (SuppressEvents())
        {
            foreach (var result in Results)
            {
                result.ConfigurationSelected -= OnConfigurationRequested;
                result.PropertyChanged -= OnConfigurationPropertyChanged;
            }

            Results.Clear();
            Results.AddRange(itemsToShow);
        }

        LoadPrices();
        // Rebuilds the comparison set from the new results, so entries for discarded view models
        // are removed.
        UpdateShowComparison();
        UpdateShowComparisonCheckboxes();
    }

    private void RestoreSelection(ConfigurationType? previouslySelectedConfigurationType)
    {
        // Nothing changes when no type is remembered or when the current selection already has
        // that type.
        if (previouslySelectedConfigurationType == null ||
            SelectedConfiguration?.Specification == previouslySelectedConfigurationType) return;
        // Becomes null when no new result has the remembered type, which also clears the
        // remembered type.
        SelectedConfiguration =
            Results.FirstOrDefault(c => c.Specification == previouslySelectedConfigurationType);
    }

    private IDisposable SuppressEvents()
    {
        return Results.SuppressEvents();
    }

    private void OnConfigurationRequested(object? sender, ConfigurationSelectedEventArgs e)
    {
        SelectedConfiguration = e.ConfigurationViewModel;
    }

    private void OnConfigurationPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(DcUpsConfigurationViewModel.IsSelectedForComparison))
            return;

        UpdateShowComparison();
    }

    private void UpdateShowComparison()
    {
        // The set is cleared and refilled as a whole rather than updated item by item.
        using (SelectedConfigurationsForComparison.SuppressEvents())
        {
            SelectedConfigurationsForComparison.Clear();
            SelectedConfigurationsForComparison.AddRange(Results.Where(c => c.IsSelectedForComparison));
        }
    }

    private void UpdateShowComparisonCheckboxes()
    {
        foreach (var result in Results)
        {
            result.ShowComparisonCheckBox = ShowComparisonCheckBoxes;
        }
    }

    /// <summary>
    /// Flattens every result tree breadth-first and hands all articles to the price loader in one
    /// call. Each result then updates its CombinedPrice through its own article subscriptions.
    /// </summary>
    private void LoadPrices()
    {
        var allArticles = Results
            .Cast<ConfigurationItemViewModel>()
            .BreadthFlatten(item => item.Children)
            .OfType<ArticleViewModel>();

        _priceLoader.LoadPricesFor(allArticles);
    }

    public void ClearSelectedForComparisonSelection()
    {
        foreach (var configurationViewModel in Results)
        {
            // When the info view model reports this change, it flows back through
            // OnConfigurationPropertyChanged and empties the comparison set.
            configurationViewModel.IsSelectedForComparison = false;
        }
    }
}
