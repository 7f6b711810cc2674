/*
 * Base for custom device property modules that titles the page with a translated properties text.
 * It wraps the subclass's view-model creation and teardown so that their exceptions are swallowed.
 * OnChange is sealed as a no-op, so graph changes never reach subclasses through it.
 */
using Cyravex.Plugin;
using System.Globalization;
using System.ComponentModel;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Common.PlugIn.Types
{
    public abstract class DevicePropertiesModuleBase : CustomDevicePropertiesModule
    {
        public IInstanceProvider Resolver
        {
            get; set;
        }

        /// <summary>
        /// Resolver must be set before the title is requested, since it is dereferenced here; the
        /// culture argument is not used, and the text comes from the resolved globalization
        /// service.
        /// </summary>
        public override string GetTitle(CultureInfo culture)
            => Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_Properties", true);

        public override bool IsVisible(IReadOnlyDevice device) => true;

        public sealed override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes) { }

        public sealed override INotifyPropertyChanged OnShow(IReadOnlyDevice device)
        {
            INotifyPropertyChanged viewModel = null;
            try
            {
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
