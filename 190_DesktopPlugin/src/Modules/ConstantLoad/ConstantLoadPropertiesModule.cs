/*
 * Builds the constant-load properties view model for the axis the project maps to the given
 * device, using only that axis and the navigator. A null device returns null before anything is
 * resolved.
 */
using System.ComponentModel;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Common.PlugIn.Types;
using Desktop.Load.UI.Frontend.LoadCycle.ViewModels;
using Cyravex.Plugin;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.ConstantLoad
{
    public class ConstantLoadPropertiesModule : DevicePropertiesModuleBase
    {
        protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            if (device is null)
            {
                return null;
            }

            var project = Resolver.Resolve<IProject>();
            var axis = project.GetAxisByDevice(device.Id);
            var sizerNavigator = Resolver.Resolve<ISizerNavigator>();
            var viewModel = new ConstantLoadPropertiesViewModel(axis, sizerNavigator);


            return viewModel;
        }

        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            // Hiding goes through the same SizerModuleHelper.HandleOnHide as the constant-load
            // configuration page.
            SizerModuleHelper.HandleOnHide(viewModel);
        }
    }
}
