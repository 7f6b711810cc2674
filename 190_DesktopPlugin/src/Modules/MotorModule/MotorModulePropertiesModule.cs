/*
 * Shows the general properties page for a motor module device. It finds the device's axis by the
 * device id and builds a properties view model with the change observer, navigator and datasheet
 * service, then initializes it. A null device gives no view model. Hide passes the view model to
 * the shared helper.
 */
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Frontend.MotorModule.ViewModels;
using Cyravex.Plugin;
using System.ComponentModel;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.MotorModule
{
    internal class MotorModulePropertiesModule : DevicePropertiesModuleBase
    {
        #region properties

        public override string GetTitle(CultureInfo culture)
        {
            // The title is the translated generic properties label.
            return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_Properties");
        }

        #endregion

        /// <inheritdoc />
        protected override INotifyPropertyChanged? OnShowViewModel(IReadOnlyDevice device)
        {
            // Only a non-null device can be shown; without one the page stays empty.
            if (device != null)
            {
                // get axis
                var projectAdapter = Resolver.Resolve<IProject>();
                // The axis is not null-checked here; whatever the lookup returns is passed to the
                // view model as it is.
                var axis = projectAdapter.GetAxisByDevice(device.Id);

                var viewModel = new MotorModulePropertiesViewModel(Resolver.Resolve<IChangeObserver>(), 
                    axis, Resolver.Resolve<ISizerDesktopGlobalization>(),
                    Resolver.Resolve<ISizerNavigator>(), Resolver.Resolve<IDownloadableDatasheet>());
                viewModel.Initialize();
                return viewModel;
            }

            return null;
        }

        /// <inheritdoc />
        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            Plugin.SizerModuleHelper.HandleOnHide(viewModel);
        }
    }
}
