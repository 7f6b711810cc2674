/*
 * Supplies the properties view for a spindle-with-load-points device by building its view model
 * from the navigator and the project axis found by the device's Id. Hiding passes the view model
 * to SizerModuleHelper for teardown.
 */
using System.ComponentModel;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Frontend;
using Desktop.Load.UI.Frontend.SpindleWithLoadPoints.ViewModels;
using Cyravex.Plugin;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.SpindleWithLoadPoints;

internal class SpindleWithLoadPointsPropertiesModule : DevicePropertiesModuleBase
{
    protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
    }

    protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
    {
        if (device == null)
        {
            return null;
        }

        // The axis is looked up directly by device Id, with no group step as in the configure
        // module.
        return new SpindleWithLoadPointsPropertiesViewModel(
            Resolver.Resolve<IProject>().GetAxisByDevice(
                device.Id),
            Resolver.Resolve<ISizerNavigator>());
    }
}
