/*
 * Wraps the core's property grid items for display, attaching an info button view model to each
 * item that has a description. When the core reports a change, the handler reapplies the core's
 * property requirements to all items and then forwards the event to its own listeners. A flag
 * blocks reentry, so changes raised while requirements are being applied are neither reprocessed
 * nor forwarded.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PropertyGridItems;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation;
using Cyravex.Windows.Controls.PropertyGrid;
using Cyravex.Text;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation.Requirements;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Properties;

// Keep up to date with DistributionAutomation PropertiesMainViewModel
internal class PropertiesMainViewModel : ObservableCollection<PropertyGridItemNotificationObject>
{
    #region Private
#pragma warning disable CS8618 // init is "false"
    /// <summary>
    /// True only while ApplyCurrentRestrictions runs; change events the core raises during that
    /// pass are dropped instead of recursing.
    /// </summary>
    private bool _ignoreUpdateLock;
    private readonly IDcUpsCore _core;

    #endregion Private

    #region Public

    public ObservableCollection<PropertyGridItemNotificationObject> Properties { get; }

    public event EventHandler<PropertyGridItemChangedEventArgs>? PropertyGridItemChanged;

    public PropertiesMainViewModel(
        IPopupService popupService,
        ITextProvider<string> programTextProvider, IDcUpsCore core)
    {
        _core = core;
        // The items are copied into a new collection once at construction, so items the core adds
        // later do not appear here.
        Properties =
            new ObservableCollection<PropertyGridItemNotificationObject>(_core.PropertyNotificationObjects);
        foreach (var pgItem in Properties)
        {
            // Items with an empty or null description keep whatever ContentRightOfHeader they
            // already had.
            if (!string.IsNullOrEmpty(pgItem.Description))
                pgItem.ContentRightOfHeader = new PropertyInfoViewModel(pgItem, popupService, programTextProvider);
        }

        _core.OnPropertyGridItemChanged += OnPropertyChanged;
    }

    #endregion Public

    #region Private

    private void OnPropertyChanged(
        object? sender, 
        PropertyGridItemChangedEventArgs e)
    {
        // Reentry guard: applying requirements can itself change items and fire this handler
        // again.
        if (_ignoreUpdateLock)
        {
            return;
        }

        _ignoreUpdateLock = true;
        
        ApplyCurrentRestrictions();
        
        _ignoreUpdateLock = false;
        
        // Forwarded after the requirements are applied, so listeners see the items already in
        // their restricted state.
        PropertyGridItemChanged?.Invoke(this, e);
    }

    private void ApplyCurrentRestrictions()
    {
        _core.ApplyPropertyRequirements(Properties);
    }
    #endregion Private
}
