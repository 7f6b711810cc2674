/*
 * Base for plugin device modules that routes show and hide through abstract view-model methods and
 * swallows any exception they throw. A sealed empty OnChange ignores graph changes, and every
 * device counts as visible unless a subclass overrides IsVisible.
 */
using Cyravex.Plugin;
using System.ComponentModel;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Common.PlugIn.Types
{
    public abstract class DeviceModuleBase : PluginDeviceModule
    {
        public IInstanceProvider Resolver
        {
            get; set;
        }

        public override bool IsVisible(IReadOnlyDevice device) => true;

        public sealed override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes) { }

        public sealed override INotifyPropertyChanged OnShow(IReadOnlyDevice device)
        {
            INotifyPropertyChanged viewModel = null;
            try
            {
                // If the subclass throws, the exception is discarded and null is returned as the
                // view model.
                viewModel = OnShowViewModel(device);
            }
            catch (Exception)
            {
            }

            return viewModel;
        }

        public sealed override void OnHide(INotifyPropertyChanged viewModel)
        {
            try
            {
                OnHideViewModel(viewModel);
            }
            catch (Exception)
            {
            }
            return;
        }

        protected abstract INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device);
        protected abstract void OnHideViewModel(INotifyPropertyChanged viewModel);
    }
}
