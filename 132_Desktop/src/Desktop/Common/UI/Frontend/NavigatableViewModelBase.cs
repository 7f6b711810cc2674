/*
 * Base view model that gives a screen next and drive-overview navigation through an optional
 * navigator. It is tied to the module the screen belongs to and to the adapter it shows.
 */
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Common.UI.Frontend
{
    public abstract class NavigatableViewModelBase : BindableBase, INavigatableViewModel
    {
        protected readonly ISizerNavigator _sizerNavigator;
        protected readonly SizerModule _currentModuleId;
        protected readonly IReadOnlyIdentifiable _adapter;

        protected NavigatableViewModelBase(
            IReadOnlyIdentifiable adapter, 
            ISizerNavigator sizerNavigator,
            SizerModule currentModuleId)
        {
            _sizerNavigator = sizerNavigator;
            _currentModuleId = currentModuleId;
            _adapter = adapter;
        }

        public bool NextButtonVisible => _sizerNavigator != null;

        /// <summary>
        /// With no navigator, the next button is hidden and disabled, and both navigation methods
        /// do nothing.
        /// </summary>
        public virtual bool NextButtonEnabled => _sizerNavigator?.CanNavigateToNext(_currentModuleId) ?? false;

        /// <summary>
        /// Enabled for every module except ExcelInterface, whether or not a navigator is present.
        /// </summary>
        public virtual bool NavigateDriveOverviewButtonEnabled => !(_currentModuleId == SizerModule.ExcelInterface);

        public void NavigateToNextRelevantItem()
        {
            // Hands the navigator both the adapter and the current module.
            _sizerNavigator?.NavigateToNext(_adapter, _currentModuleId);
        }

        public void NavigateToDriveOverview()
        {
            _sizerNavigator?.NavigateToDriveOverview();
        }

        /// <summary>
        /// Empty hooks that subclasses may override.
        /// </summary>
        public virtual void Deinitialize()
        {
        }

        public virtual void Initialize()
        {
        }
    }
}
