/*
 * Plugin device module that, when shown for a device, redirects to the configurator for the
 * ET200SP station of the device's group instead of showing a view of its own. It keeps no per-view
 * state, so change and hide notifications do nothing and the module is visible for every device.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.HybridStarter;

using System.ComponentModel;
using System.Globalization;

using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;

/// <summary>
/// The HybridStarterNavigationModule class is used to have an Hybrid Starter navigation module that is version-independent
/// </summary>
public class HybridStarterNavigationModule : PluginDeviceModule
{
    public static HybridStarterNavigationModule ReferenceInstance { get; } = new HybridStarterNavigationModule(null);

    private readonly INavigationService m_NavigationService;

    public HybridStarterNavigationModule(INavigationService navigationService)
    {
        m_NavigationService = navigationService;
    }

    public override string GetTitle(CultureInfo culture)
    {
        return "ET200SPStarter";
    }

    public override bool IsVisible(IReadOnlyDevice device)
    {
        return true;
    }

    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    { }

    public override void OnHide(INotifyPropertyChanged viewModel)
    { }

    public override INotifyPropertyChanged OnShow(IReadOnlyDevice device)
    {
        // If the device, its group or the station id property is null, navigation is skipped.
        var deviceName = device?.GetGroup()?.GetProperty(Constants.ET200SPStationIdKey);

        if (deviceName != null)
        { 
            m_NavigationService.Navigate(deviceName, "Configurator");
        }

        // No view model is produced, because the module only navigates.
        return null;
    }
}
