// Written from its callers (IPopupRegionManager, 016 PopupRegionManager and WrapperPopupPresenter): an area of a plug-in's
// view in which the popups of that plug-in are shown (instead of over the whole shell).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cyravex.Plugin.Wpf.Services;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Plugin.Wpf.Controls;

/// <summary>
///   A grid whose children are the plug-in's view; popups shown in the region named <see cref="RegionName" /> lie in
///   the panel "PART_PopupPanel" on top of them, a modal one over a shade. While loaded the region is registered with
///   the host's popup region manager.
/// </summary>
public class PopupRegion : Grid
{
    public static readonly DependencyProperty RegionNameProperty =
        DependencyProperty.Register(nameof(RegionName), typeof(string), typeof(PopupRegion), new PropertyMetadata(default(string)));

    private readonly Grid _popupPanel = new() { Name = "PART_PopupPanel" };
    private readonly Dictionary<PopupControl, UIElement> _shades = new();

    public PopupRegion()
    {
        SetZIndex(_popupPanel, int.MaxValue);
        Children.Add(_popupPanel);
        Loaded += (_, _) => ServiceLocator.Current.TryGetInstance<IPopupRegionManager>()?.AddRegion(this);
        Unloaded += (_, _) => ServiceLocator.Current.TryGetInstance<IPopupRegionManager>()?.RemoveRegion(this);
    }

    public string RegionName
    {
        get => (string)GetValue(RegionNameProperty);
        set => SetValue(RegionNameProperty, value);
    }

    public void Show(PopupControl popup, bool modal)
    {
        if (modal)
        {
            var shade = new Border { Background = new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0)) };
            _shades[popup] = shade;
            _popupPanel.Children.Add(shade);
        }

        _popupPanel.Children.Add(popup);
    }

    public void Hide(PopupControl popup)
    {
        _popupPanel.Children.Remove(popup);
        if (_shades.Remove(popup, out var shade))
        {
            _popupPanel.Children.Remove(shade);
        }
    }
}
