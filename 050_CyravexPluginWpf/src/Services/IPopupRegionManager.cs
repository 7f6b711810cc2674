/*
 * Contract to add and remove PopupRegion instances and to try closing a region's top popup.
 */
using Cyravex.Plugin.Wpf.Controls;

namespace Cyravex.Plugin.Wpf.Services;

internal interface IPopupRegionManager
{
    void AddRegion(PopupRegion region);
    void TryCloseTopPopup(PopupRegion region);
    void RemoveRegion(PopupRegion region);
}
