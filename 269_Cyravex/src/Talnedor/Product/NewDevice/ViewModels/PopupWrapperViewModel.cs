/*
 * Wraps a device-catalog view model in a popup and closes the popup when the catalog finishes. It
 * closes only after a selection or navigation has happened. It subscribes to two events on the
 * wrapped presenter at construction and removes both handlers on Dispose.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Logging;
using Cyravex.Windows.Prism.Popup;
using System;

namespace Cyravex.Talnedor.Product.NewDevice.ViewModels;

internal class PopupWrapperViewModel : BasePopupViewModel
{
    /// <summary>
    /// The presenter must be assigned before Init runs, because Init reads it and subscribes to its
    /// events.
    /// </summary>
    public PopupWrapperViewModel(MasterViewModel newDevicePresenter)
    {
        NewDevicePresenter = newDevicePresenter;
        Init();
    }

    /// <summary>
    /// Starts false and is only set to true by OnSelectionOrNavigation, so a catalog that finishes
    /// before any selection or navigation leaves the popup open.
    /// </summary>
    public bool CanClosePopup { get; set; }

    private void OnSelectionOrNavigation(object? sender, EventArgs e)
    {
        CanClosePopup = true;
    }

    public MasterViewModel NewDevicePresenter { get; set; }

    public override void Dispose()
    {
        base.Dispose();

        // Init subscribes only when CatalogPresenter is non-null, and this check mirrors it, so
        // both handlers are removed exactly when they were added.
        if (NewDevicePresenter?.CatalogPresenter != null)
        {
            NewDevicePresenter.CatalogPresenter.CatalogFinished -= OnCatalogFinished;
            NewDevicePresenter.SelectionOrNavigation -= OnSelectionOrNavigation;
        }

        NewDevicePresenter = null!;
    }

    private void Init()
    {
        // Without a catalog, the error is logged and no events are wired, so this popup never
        // closes itself.
        if (NewDevicePresenter.CatalogPresenter == null)
        {
            GLog.Error(this, new NewDeviceException("new device area needs a catalog."));
            return;
        }

        NewDevicePresenter.SelectionOrNavigation += OnSelectionOrNavigation;
        NewDevicePresenter.CatalogPresenter.CatalogFinished += OnCatalogFinished;
    }

    private void OnCatalogFinished(CatalogResult catalogResult)
    {
        // If the catalog ends without a final item, for example when FinalCatalogItem is null, the
        // popup closes as Canceled; otherwise it closes as Confirmed.
        if (CanClosePopup)
        {
            ClosePopup(
                catalogResult.FinalCatalogItem == null ? PopupCloseStates.Canceled : PopupCloseStates.Confirmed);
        }
    }
}// class: PopupWrapperViewModel
