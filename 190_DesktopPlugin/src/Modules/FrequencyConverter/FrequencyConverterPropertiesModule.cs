/*
 * Supplies the properties view for a frequency converter device. Showing it finds the axis for the
 * device's group, builds a FrequencyConverterPropertiesViewModel from that axis and resolved
 * services, and initializes it. Hiding runs the shared hide helper and clears the axis reference.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Frontend;
using Cyravex.Plugin;
using System.ComponentModel;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;

namespace Desktop.Plugin.Modules.FrequencyConverter
{

    internal class FrequencyConverterPropertiesModule : DevicePropertiesModuleBase
    {
        #region Private Fields
        private IAxis? _axis;

        #endregion


        public ISizerGlobalization Globalization { get; set; }
       
        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            // The axis is dropped after the hide helper so the next show reads it from the project
            // again.
            SizerModuleHelper.HandleOnHide(viewModel);

            if (_axis != null)
            {
                _axis = null;
            }
        }

        protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            var project = Resolver.Resolve<IProject>();
            var group = device.GetGroup();
            if(group == null)
            {
                // A device without a group is treated as an error, but a group without an axis
                // only yields a null view model below.
                throw new System.InvalidOperationException("Could not find group in which device should be");
            }
            _axis = project.GetAxis(group.Id);
            if(_axis == null)
            {
                return null;
            }
            // The view model is initialized before it is returned, so the caller receives a ready
            // instance.
            var viewModel = new FrequencyConverterPropertiesViewModel(
                Resolver.Resolve<IChangeObserver>(),
                _axis,
                Resolver.Resolve<ISizerDesktopGlobalization>(),
                Resolver.Resolve<ISizerNavigator>(),
                Resolver.Resolve<IDownloadableDatasheet>()
            );
            viewModel.Initialize();
            return viewModel;
        }
    }
}
