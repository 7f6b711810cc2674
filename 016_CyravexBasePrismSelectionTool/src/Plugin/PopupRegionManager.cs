/*
 * Keeps one popup presenter per popup region, keyed by region name, and registers each with the
 * popup service's manager. Removing a region closes its popups and unregisters its presenter, and
 * closing the top popup is handed to that region's presenter.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin.Popups;
using Cyravex.Plugin.Wpf.Controls;
using Cyravex.Plugin.Wpf.Services;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

public class PopupRegionManager : IPopupRegionManager
{
    private readonly IPopupService _popupService;
    private readonly IDictionary<string, WrapperPopupPresenter> _popupRegions = new Dictionary<string, WrapperPopupPresenter>();

    public PopupRegionManager(IPopupService popupService)
    {
        _popupService = popupService;
    }
        
    public void AddRegion(PopupRegion region)
    {
        ArgumentNullException.ThrowIfNull(region);

        var regionName = region.RegionName;
        // Each operation needs a non-empty region name and throws ArgumentException otherwise.
        if (string.IsNullOrEmpty(regionName))
        {
            throw new ArgumentException("Region name is not set for adding.");
        }

        var wrapperPopupPresenter = new WrapperPopupPresenter(region);
        // If the name is already present, its dictionary entry is replaced by the new presenter.
        _popupRegions[regionName] = wrapperPopupPresenter;
        _popupService.Manager.Regist(wrapperPopupPresenter);
    }

    public void RemoveRegion(PopupRegion region)
    {
        ArgumentNullException.ThrowIfNull(region);

        var regionName = region.RegionName;
        if (string.IsNullOrEmpty(regionName))
        {
            throw new ArgumentException("Region name is not set for remove.");
        }

        // An unknown region name leaves the presenter null, so the removal ends without effect.
        _popupRegions.TryGetValue(regionName, out var popuppresenter);
        if (popuppresenter is null)
        {
            return;
        }

        // Popups are closed before the presenter is unregistered and dropped from the dictionary.
        popuppresenter.CloseAllPopups();
        _popupService.Manager.Unregist(popuppresenter);
        _popupRegions.Remove(regionName);
    }

    public void TryCloseTopPopup(PopupRegion region)
    {
        ArgumentNullException.ThrowIfNull(region);
            
        var regionName = region.RegionName;
        if (string.IsNullOrEmpty(regionName))
        {
            throw new ArgumentException("Region name is not set for remove.");
        }

        _popupRegions.TryGetValue(regionName, out var popuppresenter);
        // CloseNonModalPopup is called only when the region name is known; unknown regions are
        // ignored.
        popuppresenter?.CloseNonModalPopup();
    }
}
