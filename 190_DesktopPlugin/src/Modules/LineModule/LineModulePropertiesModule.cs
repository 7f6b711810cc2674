/*
 * Supplies the general properties view model for a line module device. When a device is given, the
 * view model is built from the change observer, the DC link found for the device Id in the
 * project, the navigator, globalization and datasheet services. It is initialized before it is
 * returned. With no device, null is returned. Hiding only runs the shared helper, since this
 * module keeps no state between show and hide.
 */
using System.ComponentModel;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Frontend.LineModule.ViewModels;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.LineModule;

internal class LineModulePropertiesModule : DevicePropertiesModuleBase
{
    public override string GetTitle(CultureInfo culture)
    {
        // Title comes from the ID_Properties text key; the culture argument is not used.
        return ((ISizerGlobalization)Resolver.Resolve<ISizerDesktopGlobalization>()).GetTranslatedText("ID_Properties", true)!;
    }

    protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice? device)
    {
        if (device != null)
        {
            var project = Resolver.Resolve<IProject>();
            var vm= new LineModulePropertiesViewModel(
                Resolver.Resolve<IChangeObserver>(),
                project.GetDCLinkByDevice(device.Id),
                Resolver.Resolve<ISizerNavigator>(),
                Resolver.Resolve<ISizerDesktopGlobalization>(),
                Resolver.Resolve<IDownloadableDatasheet>());

            vm.Initialize();
            return vm;
        }

        return null!;
    }

    protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
    }
}
