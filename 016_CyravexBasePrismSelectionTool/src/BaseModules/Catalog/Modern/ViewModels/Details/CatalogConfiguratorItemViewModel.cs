/*
 * Backs one entry of an accessory configurator. Its value and its lower and upper bounds are
 * seeded once from the saved item selection in MetaInfos; after that they come from local fields
 * or the plugin item. Setting Value writes it into the plugin item, then recomputes the bounds of
 * the other configurator entries under the same parent and clamps their values into range. Texts
 * come from the nearest ancestor configurator, found by walking up the catalog tree. The create
 * command publishes a copy of the item that carries all descendant catalog items.
 */
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.Catalog;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Microsoft.Practices.Prism;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;

internal class CatalogConfiguratorItemViewModel : CatalogItemViewModel
{
    /// <summary>
    /// Nearest ancestor configurator of the item, or null when none exists; source of
    /// ConfiguratorText and ConfiguratorSubText.
    /// </summary>
    private readonly PluginCatalogConfigurator? _configurator;
    private readonly PluginCatalogConfiguratorItem _item;
    private int? _max;
    private int? _min;
    /// <summary>
    /// Each flag stays true until the first read of its value, and that read takes the saved
    /// selection instead of the local field or item.
    /// </summary>
    private bool _initializeMin;
    private bool _initializeMax;
    private bool _initializeValue;

    public CatalogConfiguratorItemViewModel(PluginCatalogConfiguratorItem catalogItem, CatalogMetaInfos metaInfos, IDialogService dialogService, IPopupService popupService, IProductService productService,
        ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent, IAppSettings appSettings, ITextProvider<string> textProvider,
        IMessenger messenger, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness, ICommercialService commercialService, ITechnicalCompareService technicalCompareService,
        IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService, IUserSelectionService userSelectionService,
        IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService)
        : base(catalogItem, metaInfos, dialogService, popupService, productService, textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService,
              userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService)
    {
        _item = catalogItem;
        _initializeValue = true;
        _initializeMin = true;
        _initializeMax = true;

        _configurator = TryFindConfiguratorItem(catalogItem);

        // Goes through the Value setter, so the chosen value is written into the item and sibling
        // bounds are refreshed right away.
        Value = GetValue();
        IsSelectable = _item.HasAccessoryConfigurator;
    }

    /// <summary>
    /// Always null for this entry kind, as is Filter.
    /// </summary>
    public CompareViewModel? Compare => null;

    public string? ConfiguratorSubText => _configurator?.Description;

    public string? ConfiguratorText => _configurator?.Text;

    public ICommand CreateCommand => new DelegateCommand(OnCreate);

    public FilterViewModel? Filter => null;

    public bool HasChildren => Children.Any();

    /// <summary>
    /// On the first read, the saved maximum is stored in _max; later reads return _max. A null
    /// result falls back to the item's own Max. A value set before the first read is replaced by
    /// the saved maximum on that read.
    /// </summary>
    public int? Max
    {
        get
        {
            int? value;

            if (_initializeMax)
            {
                value = GetSelectedMax();
                _max = value;
            }
            else
            {
                value = _max;
            }

            _initializeMax = false;

            return value ?? _item.Max;
        }
        set
        {
            _max = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Same seeding as Max, with the saved minimum and the item's Min as fallback.
    /// </summary>
    public int? Min
    {
        get
        {
            int? value;
            if (_initializeMin)
            {
                value = GetSelectedMin();
                _min = value;
            }
            else
            {
                value = _min;
            }

            _initializeMin = false;

            return value ?? _item.Min;
        }
        set
        {
            _min = value;
            OnPropertyChanged();
        }
    }

    public bool ShowCheckBox => _item.IsCheckBox;

    public bool ShowConfigurator => _item.HasAccessoryConfigurator;

    /// <summary>
    /// The plain selection is shown only when the item has neither an accessory configurator nor a
    /// check box.
    /// </summary>
    public bool ShowSelection => !_item.HasAccessoryConfigurator && !_item.IsCheckBox;

    public int Value
    {
        get => GetValue();
        set
        {
            UpdateValue(value);

            UpdateSisterCatalogItems();
        }
    }

    /// <summary>
    /// The first call, made by the constructor, prefers the saved value over the item's value;
    /// later calls read the item's value only. Example: saved 3, item null and default 1 give 3;
    /// afterwards item 3 gives 3, and an item reset to null gives 1.
    /// </summary>
    private int GetValue()
    {
        int? value;
        if (_initializeValue)
        {
            _initializeValue = false;

            value = GetSelectedValue() ?? _item.Value;
        }
        else
        {
            value = _item.Value;
        }

        return value ?? _item.DefaultValue;
    }

    private void OnCreate()
    {
        // All descendants contribute their catalog items, not only direct children.
        var items = Children.DepthFlatten(c => c.Children).Select(c => c.CatalogItem);

        PluginCatalogConfiguratorItem newItem = new(_item);

        newItem.Item.Children.AddRange(items);

        Messenger.Publish(new CreateCatalogItemMessage(this, MetaInfos, newItem));
    }

    /// <summary>
    /// Starts at the parent, so the item itself is never returned; stops at the first configurator
    /// ancestor, or returns null at the root.
    /// </summary>
    private static PluginCatalogConfigurator? TryFindConfiguratorItem(ICatalogItem item)
    {
        while (true)
        {
            if (item.ParentCatalogItem == null)
            {
                return null;
            }

            switch (item.ParentCatalogItem)
            {
                case PluginCatalogConfigurator configurator:
                    return configurator;
                default:
                    item = item.ParentCatalogItem;

                    break;
            }
        }
    }

    /// <summary>
    ///     Updates the left/right catalog items in the configurator
    /// </summary>
    public void UpdateSisterCatalogItems()
    {
        // Takes every configurator entry under the same parent, this one included, because each
        // sibling's maximum is computed against all of them.
        var translatViewModel = Parent?.Children.OfType<CatalogConfiguratorItemViewModel>().ToList();
        if (!(translatViewModel?.Any() ?? false))
        {
            return;
        }

        // Example with bounds already read: a sibling with Min 2, Max 10 and Value 8 gets a new
        // maximum 5, so Max becomes 5 and Value is clamped to 5. A new maximum of 1 also lowers
        // Min to 1 and Value to 1. A null maximum clears Min as well, so both bounds fall back to
        // the item's own.
        foreach (var configuratorItem in translatViewModel.Where(c => c != this))
        {
            var max = configuratorItem.GetMax(translatViewModel);
            configuratorItem.Max = max;

            if (configuratorItem.Max < configuratorItem.Min || max == null)
            {
                configuratorItem.Min = max;
            }

            if (configuratorItem.Value > configuratorItem.Max && configuratorItem.Max != null)
            {
                // UpdateValue is used instead of the Value setter, so clamping a sibling does not
                // start another round of sibling updates.
                configuratorItem.UpdateValue(configuratorItem.Max);
            }

            if (configuratorItem.Value < configuratorItem.Min && configuratorItem.Min != null)
            {
                configuratorItem.UpdateValue(configuratorItem.Min);
            }
        }
    }

    public void UpdateValue(int? value)
    {
        // Writes straight into the plugin item, which GetValue reads after its first call.
        _item.Value = value;
        OnPropertyChanged(nameof(Value));
    }

    /// <summary>The saved maximum of this entry in the catalog's item selection (null without one).</summary>
    private int? GetSelectedMax() => MetaInfos?.Selection?.GetMax(CatalogItem);

    /// <summary>The saved minimum of this entry in the catalog's item selection (null without one).</summary>
    private int? GetSelectedMin() => MetaInfos?.Selection?.GetMin(CatalogItem);

    /// <summary>The saved value of this entry in the catalog's item selection (null without one).</summary>
    private int? GetSelectedValue() => MetaInfos?.Selection?.GetValue(CatalogItem);

    /// <summary>The maximum that the item selection leaves this entry beside the given sibling entries.</summary>
    private int? GetMax(List<CatalogConfiguratorItemViewModel> siblings) =>
        MetaInfos?.Selection?.GetMax(siblings.Select(sibling => sibling.CatalogItem).ToList(), CatalogItem);

    /// <summary>
    /// CallerMemberName lets the Max and Min setters raise change notification under their own
    /// names.
    /// </summary>
    private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) => RaisePropertyChanged(propertyName);
}
