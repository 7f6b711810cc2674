/*
 * Builds the properties screen for a device. It locates the device's group, takes the project axis
 * with that group's id, and wraps the axis in a rotary motor properties view model with sum-state
 * and product-article children. The axis stays in a field while the view model is shown and is
 * cleared on hide.
 */
using System;
using System.ComponentModel;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Backend.DriveSystem;
using Desktop.Motor.UI.Frontend.ViewModels;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Globalization;


namespace Desktop.Plugin.Modules.DriveSystem
{
    internal class DriveSystemPropertiesModule : DevicePropertiesModuleBase
    {
        /// <summary>
        /// Axis of the view model built on the last show; set in OnShowViewModel and reset to null
        /// in OnHideViewModel.
        /// </summary>
        private IAxis _axis;

        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);
            _axis = null;
        }

        protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            var project = Resolver.Resolve<IProject>();
            var group = device.GetGroup();
            var globalization = Resolver.Resolve<ISizerDesktopGlobalization>();
            if (group == null)
            {
                throw new InvalidOperationException("Could not find group in which device should be");
            }

            // The axis is looked up by the group's id, not the device's. A missing group throws,
            // but a missing axis returns null to the host.
            _axis = project.GetAxis(group.Id);

            if (_axis == null)
            {
                return null;
            }

            var observer = Resolver.Resolve<IChangeObserver>();
            var viewModel = new RotaryMotorPropertiesViewModel(_axis,
                Resolver.Resolve<ISizerNavigator>(),
                new SumStateViewModel(globalization, new SumStateController(_axis, observer)),
                new ProductArticlesViewModel(globalization, new ProductArticlesController(_axis, observer), Resolver.Resolve<Desktop.Common.Infrastructure.Commons.DownloadableDatasheet.IDownloadableDatasheet>()),
        SizerModule.DriveSystemProperties,
                observer);
            viewModel.Initialize();
            return viewModel;
        }
    }
}
