/*
 * View model for a multi-axis properties navigation page, tied to the MultiAxisProperties sizer
 * module. It wraps a properties item list for one adapter and hands Refresh calls to that list.
 */
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.PlugIn.Factories;

namespace Desktop.Multiaxis.UI.Frontend.ViewModels
{
    public sealed class MultiAxisPropertiesViewModel : NavigatableViewModelBase, IRefreshable
    {
        /// <summary>
        /// Overrides the base so the Next button is disabled on this page no matter what state it
        /// is in.
        /// </summary>
        public override bool NextButtonEnabled => false;

        public MultiAxisPropertiesViewModel(
            IReadOnlyIdentifiable adapter,
            ISizerNavigator sizerNavigator,
            IPropertiesItemProvider propertiesItemProvider,
            ISizerNavigationService sizerNavigationService)
            : base(adapter, sizerNavigator, Shared.Common.PlugIn.Factories.ProgramModuleFactories.SizerModule.MultiAxisProperties)
        {
            // The list is keyed by the adapter's Id and created once, so every Refresh acts on
            // this same instance.
            PropertiesItemsViewModel = new PropertiesItemsViewModel(sizerNavigationService, propertiesItemProvider, adapter.Id, null);
        }

        public PropertiesItemsViewModel PropertiesItemsViewModel { get; }

        public void Refresh()
        {
            PropertiesItemsViewModel.Refresh();
        }
    }
}
