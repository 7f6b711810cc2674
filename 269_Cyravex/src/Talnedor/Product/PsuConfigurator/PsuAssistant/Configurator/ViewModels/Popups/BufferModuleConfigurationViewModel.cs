/*
 * Page view model for buffer module configuration. Its option properties, bound through the
 * UserSelection attributes, hold the buffering load input, the buffer time, two info texts and the
 * module list. Setting BufferModuleList moves the CollectionChanged subscription to the new list.
 * Every change to that list raises BufferModuleListItemsChanged, which the popup uses to recheck
 * whether Accept is allowed. Reset clears the load, sets the buffer time to 0.1 and then runs the
 * base reset.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Popups;

public class BufferModuleConfigurationViewModel : AccessorySelectorPageViewModelBase
{
    private ObservableUserSelectionList? _bufferModuleList;
    private BufferModuleListItemViewModel? _selectedConfiguration;
    /// <summary>
    /// Raised when the module list changes, letting the popup re-evaluate
    /// whether Accept is enabled.
    /// </summary>
    public Action? BufferModuleListItemsChanged;

    public BufferModuleConfigurationViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel)
        : base(core, compositionModel, true) { }

    #region Properties

    [UserSelectionTextOption("BufferLoad", OptionStringDisplayTypes.Input)]
    public TextOptionViewModel? BufferingLoad { get; set; }

    [UserSelectionOptionDataAttribute("PsuAssistant.Ups8600Page.BufferTimeInSeconds")]
    [UserSelectionDoubleOption("BufferTimeInSeconds", DoubleOptionDisplayTypes.TextBox)]
    public DoubleOptionViewModel? BufferTimeInSeconds { get; set; }

    [UserSelectionTextOption("BufferTimeSumText", OptionStringDisplayTypes.Info)]
    public TextOptionViewModel? BufferSumOption { get; set; }

    [UserSelectionList("BufferModuleItems")]
    public ObservableUserSelectionList? BufferModuleList
    {
        get => _bufferModuleList;
        set
        {
            // The handler is detached from the old list first, so a list that has been replaced no
            // longer raises BufferModuleListItemsChanged.
            if (_bufferModuleList is not null) _bufferModuleList.CollectionChanged -= OnBufferModuleListListChanged;
            _bufferModuleList = value;
            if (_bufferModuleList is not null) _bufferModuleList.CollectionChanged += OnBufferModuleListListChanged;
        }
    }

    private void OnBufferModuleListListChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Only Reset notifications with exactly one resulting item select that item automatically;
        // every change notifies listeners.
        if (e.Action == NotifyCollectionChangedAction.Reset && BufferModuleList?.Count == 1)
            SelectedConfiguration = BufferModuleList.First() as BufferModuleListItemViewModel;

        BufferModuleListItemsChanged?.Invoke();
    }

    [UserSelectionTextOption("HighCostDisclaimer", OptionStringDisplayTypes.Info)]
    public TextOptionViewModel? HighCostDisclaimerOption { get; set; }

    /// <summary>
    /// The setter raises PropertyChanged on every assignment, even when the value has not changed.
    /// </summary>
    public BufferModuleListItemViewModel? SelectedConfiguration
    {
        get => _selectedConfiguration;
        set
        {
            _selectedConfiguration = value;
            OnPropertyChanged(nameof(SelectedConfiguration));
        }
    }

    #endregion

    #region Methods

    public override bool IsSelectionValid { get; }
    public override string? PageTitleTextId { get; }
    public override string? PageDescriptionTextId { get; }

    /// <summary>
    /// BufferingLoad and BufferTimeInSeconds must already be bound before Reset is called; the
    /// null-forgiving operators mean a null option throws here.
    /// </summary>
    public override void Reset()
    {
        BufferingLoad!.ClearValue();
        // The buffer time is set back to 0.1 rather than cleared.
        BufferTimeInSeconds!.SelectedValue = 0.1;

        base.Reset();
    }

    #endregion
}
