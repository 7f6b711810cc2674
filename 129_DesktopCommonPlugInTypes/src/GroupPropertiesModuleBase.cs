/*
 * Base for custom group property modules, with the same exception-swallowing show and hide
 * wrappers as the device modules but keyed on an extensible group. The title is a sealed
 * translated properties text, devices are hidden from the page by default, and OnChange is a
 * sealed no-op.
 */
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Globalization;
using System.Globalization;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using System.ComponentModel;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Common.PlugIn.Types
{
    public abstract class GroupPropertiesModuleBase : CustomGroupPropertiesModule
    {
        public IInstanceProvider Resolver
        {
            get; set;
        }

        /// <summary>
        /// Sealed, so subclasses cannot change the title; Resolver must be set first or this
        /// dereferences null.
        /// </summary>
        public sealed override string GetTitle(CultureInfo culture)
            => Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_Properties", true);

        public override bool IsVisible(IReadOnlyExtensibleGroup group) => true;

        public override bool ShowDevices => false;

        public sealed override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes) { }

        public sealed override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
        {
            INotifyPropertyChanged viewModel = null;
            try
            {
                // Any exception from the subclass is dropped, and null is returned instead of a
                // view model.
                viewModel = OnShowViewModel(group);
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

        protected abstract INotifyPropertyChanged OnShowViewModel(IReadOnlyExtensibleGroup group);
        protected abstract void OnHideViewModel(INotifyPropertyChanged viewModel);
    }
}
