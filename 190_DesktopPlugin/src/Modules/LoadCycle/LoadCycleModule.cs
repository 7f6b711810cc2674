/*
 * Supplies the configure page for a device's load cycle. OnShowViewModel finds the axis that owns
 * the device through the resolved project. It then builds a LoadCycleViewModel from that axis, the
 * discretized-load and load-cycle calculation services, the discretizer factory, globalization,
 * the navigator, the change observer and a controller logger, and initializes it. OnHideViewModel
 * hands the view model to SizerModuleHelper.
 */
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Globalization;
using System.ComponentModel;
using System.Globalization;
namespace Desktop.Plugin.Modules.LoadCycle;
internal class LoadCycleModule : DeviceModuleBase
{
    public override string GetTitle(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_Configure");
    }

    public override string Category => DeviceModuleTypes.DimensioningType;

    protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
    }

    protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
    {
        // Without a device there is no axis to look up, so null is returned and no view model is
        // shown.
        if (device != null)
        {
            var project = Resolver.Resolve<Shared.Project.Infrastructure.Adapter.Interfaces.IProject>();

            // The two calculation services come before the axis in the argument list. The logger
            // is null when Resolve yields no ISizerLogging, because GetLogger is reached only
            // through the null-conditional call.
            var viewModel = new Load.UI.Frontend.LoadCycle.ViewModels.LoadCycleViewModel(
              Resolver.Resolve<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad.CalculateDiscretizedLoadInput, Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad.CalculateDiscretizedLoadResult>>(),
              Resolver.Resolve<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.Load.ApplicationServices.LoadCycle.SS_CalculateLoadCycle.CalculateLoadCycleServiceInput, Shared.Load.ApplicationServices.LoadCycle.SS_CalculateLoadCycle.CalculateLoadCycleServiceResult>>(),
              project.GetAxisByDevice(device.Id),
              Resolver.Resolve<ISizerDesktopGlobalization>(),
              Resolver.Resolve<Common.UI.Frontend.ISizerNavigator>(),
              Resolver.Resolve<Desktop.Common.Infrastructure.Commons.Observer.IChangeObserver>(),
              Resolver.Resolve<Siemens.Sizer.Logging.Interfaces.ISizerLogging>()?.GetLogger("Controller"),
              Resolver.Resolve<Load.Infrastructure.Factories.Interfaces.ILoadDiscretizerFactory>()
          );

            viewModel.Initialize();

            return viewModel;
        }

        return null;
    }
}
