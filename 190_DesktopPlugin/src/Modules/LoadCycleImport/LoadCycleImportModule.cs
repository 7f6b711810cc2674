/*
 * Supplies the configure page for importing a load cycle on a device. OnShowViewModel looks up the
 * device's axis in the resolved project and builds a LoadCycleImportViewModel from it. The other
 * resolved inputs are the discretized-load and load-cycle calculators, globalization, the plugin
 * pop-up service, logging, the navigator, a sizer observer and the discretizer factory. The view
 * model is initialized before it is returned, and OnHideViewModel hands it to SizerModuleHelper.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Load.UI.Frontend.LoadCycle.ViewModels;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Globalization;
using System.ComponentModel;

namespace Desktop.Plugin.Modules.LoadCycleImport;
internal class LoadCycleImportModule : DeviceModuleBase
{
    public override string GetTitle(System.Globalization.CultureInfo culture)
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
        // A null device yields null, so the host shows no view model.
        if (device != null)
        {
            var project = Resolver.Resolve<Shared.Project.Infrastructure.Adapter.Interfaces.IProject>();

            // Unlike the load-cycle page, this view model receives the ISizerLogging service
            // itself rather than a named logger. It also gets an ISizerObserver instead of an
            // IChangeObserver.
            var viewModel = new LoadCycleImportViewModel(
              Resolver.Resolve<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad.CalculateDiscretizedLoadInput, Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad.CalculateDiscretizedLoadResult>>(),
              Resolver.Resolve<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.Load.ApplicationServices.LoadCycle.SS_CalculateLoadCycle.CalculateLoadCycleServiceInput, Shared.Load.ApplicationServices.LoadCycle.SS_CalculateLoadCycle.CalculateLoadCycleServiceResult>>(),
              Resolver.Resolve<ISizerDesktopGlobalization>(),
              project.GetAxisByDevice(device.Id),
              Resolver.Resolve<ISizerPluginPopUpService>(),
              Resolver.Resolve<Siemens.Sizer.Logging.Interfaces.ISizerLogging>(),
              Resolver.Resolve<Common.UI.Frontend.ISizerNavigator>(),
              Resolver.Resolve<ISizerObserver>(),
              Resolver.Resolve<Load.Infrastructure.Factories.Interfaces.ILoadDiscretizerFactory>()
          );

            viewModel.Initialize();

            return viewModel;
        }

        return null;
    }
}
