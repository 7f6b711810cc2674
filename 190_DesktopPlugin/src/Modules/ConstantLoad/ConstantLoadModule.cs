/*
 * Builds the constant-load configuration page for a device. OnShowViewModel finds the axis the
 * project maps to the device id. It resolves the discretized-load, load-cycle and constant-load
 * recalculation services plus navigation, change-observer, logging and discretizer helpers. All of
 * these go to a ConstantLoadViewModel, which is initialized before it is returned. Resolver is
 * inherited from DeviceModuleBase.
 */
using System.Globalization;
using System.ComponentModel;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Common.PlugIn.Types;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Frontend.LoadCycle.ViewModels;
using Cyravex.Plugin;
using Shared.Common.ApplicationServices.Commons;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Shared.Load.ApplicationServices.ConstantLoad.SS_RecalculateConstantLoad;
using Shared.Load.ApplicationServices.LoadCycle.SS_CalculateLoadCycle;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using PlugInModuleType = Desktop.Common.PlugIn.Types.DeviceModuleTypes;

namespace Desktop.Plugin.Modules.ConstantLoad
{
    public class ConstantLoadModule : DeviceModuleBase
    {
        public override string GetTitle(CultureInfo culture)
        {
            const string sizerResourceStringKey = "ID_Configure";
            var translatedValue = Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText(sizerResourceStringKey);
            return translatedValue;
        }

        public override string Category => PlugInModuleType.DimensioningType;

        protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            // Without a device there is no id to look up an axis with, so null is returned before
            // anything is resolved.
            if (device is null)
            {
                return null;
            }

            var project = Resolver.Resolve<IProject>();
            // The three services are resolved by their exact IServiceBase input/result type pairs,
            // so each must be registered under precisely that generic shape.
            var calculateDiscretizedLoadService = Resolver.Resolve<IServiceBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult>>();
            var calculateLoadCycleService = Resolver.Resolve<IServiceBase<CalculateLoadCycleServiceInput, CalculateLoadCycleServiceResult>>();
            var recalculateConstantLoadService = Resolver.Resolve<IServiceBase<RecalculateConstantLoadInput, RecalculateConstantLoadResult>>();
            // The project serves only this lookup, because the view model receives the axis and
            // not the project.
            var axis = project.GetAxisByDevice(device.Id);
            var globalization = Resolver.Resolve<ISizerDesktopGlobalization>();
            var sizerNavigator = Resolver.Resolve<ISizerNavigator>();
            var changeObserver = Resolver.Resolve<IChangeObserver>();
            // The null-conditional call leaves logger null when no ISizerLogging is resolved, and
            // that null is passed on to the view model.
            var logger = Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller");
            var loadDiscretizerFactory = Resolver.Resolve<ILoadDiscretizerFactory>();

            var viewModel = new ConstantLoadViewModel(calculateDiscretizedLoadService, calculateLoadCycleService, recalculateConstantLoadService, axis, globalization, sizerNavigator, changeObserver, logger, loadDiscretizerFactory);

            viewModel.Initialize();

            return viewModel;
        }

        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);
        }
    }
}
