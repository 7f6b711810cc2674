/*
 * Builds the properties view model for a single control unit device. OnShowViewModel finds the
 * control unit in the project by the device id, wraps it in a CuPropertiesViewModel together with
 * services taken from the inherited Resolver, initializes it and returns it. OnHideViewModel hands
 * the view model to SizerModuleHelper. Resolver must be set before a device is shown.
 */
using System;
using System.ComponentModel;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Shared.CE.DomainServices.Interfaces.Database;
using Desktop.CE.UI.Frontend.ViewModels.ControlUnit;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Frontend;
using Cyravex.Plugin;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.ControlUnit
{
    public class ControlUnitPropertiesModule : DevicePropertiesModuleBase
    {
        #region Methods

        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);
        }

        protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            if (device == null)
            {
                // Rejects a null device before device.Id is read.
                throw new ArgumentNullException(nameof(device));
            }

            var project = Resolver!.Resolve<IProject>();

            // device.Id is used directly as the control unit id, so the device must correspond to
            // a control unit in the project's control electronics.
            var viewModel = new CuPropertiesViewModel
            (project.ControlElectronics.GetControlUnit(device.Id),
             Resolver.Resolve<IChangeObserver>(),
             Resolver.Resolve<ISizerNavigator>(),
             Resolver.Resolve<IDownloadableDatasheet>(),
             Resolver.Resolve<ISizerDesktopGlobalization>(),
             Resolver.Resolve<IDBAdapterForControlElectronics>());

            viewModel.Initialize();
            return viewModel;
        }

        #endregion Methods
    }
}
