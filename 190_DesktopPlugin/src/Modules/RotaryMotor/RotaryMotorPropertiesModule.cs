/*
 * Shows the properties page of a rotary motor, and only when its axis has a motor. Visibility
 * finds the axis by the device id. Show finds it through the device's parent group and keeps it in
 * a field until hide clears it. The view model is built from two child view models for the same
 * axis, a sum state and a product articles list. Their controllers share one change observer with
 * the main view model.
 */
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Desktop.Motor.UI.Frontend.ViewModels;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using System;
using System.ComponentModel;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.RotaryMotor
{
    internal class RotaryMotorPropertiesModule : DevicePropertiesModuleBase
    {
        #region properties

        /// <summary>
        /// Holds the axis found on show, and is reset to null on hide.
        /// </summary>
        private IAxis _axis;

        #endregion

        /// <inheritdoc cref="DevicePropertiesModuleBase.IsVisible"/>
        public override bool IsVisible(IReadOnlyDevice? device)
        {
            // The result stays false unless an axis exists and has a motor; a missing axis is
            // caught by ?. and also gives false.
            bool isVisible = false;

            // check axis -> if no motor don't show page
            if (Resolver.Resolve<IProject>().GetAxisByDevice(device!.Id)?.GetMotor() != null)
            {
                isVisible = true;
            }

            return isVisible;
        }

        /// <inheritdoc cref="DevicePropertiesModuleBase.OnHideViewModel(System.ComponentModel.INotifyPropertyChanged)"/>
        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            Plugin.SizerModuleHelper.HandleOnHide(viewModel);
            // The helper runs before the reference is dropped, so it still sees the page's state
            // as it was shown.
            _axis = null!;
        }

        /// <inheritdoc cref="DevicePropertiesModuleBase.OnShowViewModel(Cyravex.Plugin.IReadOnlyDevice?)"/>
        protected override INotifyPropertyChanged? OnShowViewModel(IReadOnlyDevice device)
        {
            var projectAdapter = Resolver.Resolve<IProject>();
            var parentGroup = device.GetGroup();
            var globalizationService = Resolver.Resolve<ISizerDesktopGlobalization>();

            if (parentGroup == null)
            {
                // Unlike a missing axis, a device with no group counts as an error and throws.
                throw new InvalidOperationException("Could not find group in which device should be");
            }

            _axis = projectAdapter.GetAxis(parentGroup.Id); //null during manual CU conversion if no CU existing
            if (_axis == null)
            {
                // A missing axis gives an empty page rather than an exception, in line with the
                // case noted above.
                return null;
            }

            var changeObserver = Resolver.Resolve<IChangeObserver>();

            // The sum state and product articles controllers get the same axis and change
            // observer, so both follow changes on that axis.
            var sumState = new SumStateViewModel(globalizationService, new SumStateController(_axis, changeObserver));

            // SizerModule.MotorProperties tells the view model which module it serves, and the
            // shared change observer is passed as well.
            var viewModel = new RotaryMotorPropertiesViewModel(_axis, Resolver.Resolve<ISizerNavigator>(), sumState,
                new ProductArticlesViewModel(globalizationService,
                    new ProductArticlesController(_axis, changeObserver),
                    Resolver.Resolve<IDownloadableDatasheet>()), SizerModule.MotorProperties, changeObserver);

            viewModel.Initialize();
            return viewModel;
        }
    }
}
