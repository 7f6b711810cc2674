using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories.ViewModels;
using IAccessoriesCreators = Siemens.Dalrilin.CPD.Product.Objects.Accessories.IAccessoriesCreators;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories.Modules
{
    /// <summary>
    /// Represents the module for displaying the accessories article overview.
    /// </summary>
    public class AccessoriesArticleOverviewModule : AccessoriesArticleOverviewModuleBase
    {
        #region Members
        /// <summary>
        /// The change tracker for tracking changes in the device.
        /// </summary>
        private readonly IChangeTracker m_ChangeTracker;

        /// <summary>
        /// The accessories creators used to create accessories reporting.
        /// </summary>
        private readonly IAccessoriesCreators m_AccessoriesCreators;
        #endregion

        #region Properties
        /// <summary>
        /// Gets an instance of the <see cref="AccessoriesArticleOverviewModule"/> class for reference purposes.
        /// </summary>
        public static AccessoriesArticleOverviewModule ReferenceInstance => new AccessoriesArticleOverviewModule();
        #endregion

        #region Constructors
        /// <summary>
        /// Represents a module for displaying an overview of accessories articles.
        /// </summary>
        /// <param name="changeTracker">The change tracker for tracking changes in the module.</param>
        /// <param name="accessoriesCreators">The creators for accessories articles.</param>
        public AccessoriesArticleOverviewModule(IChangeTracker changeTracker, IAccessoriesCreators accessoriesCreators)
        {
            m_ChangeTracker = changeTracker;
            m_AccessoriesCreators = accessoriesCreators;
        }

        /// <summary>
        /// Backs ReferenceInstance and leaves the change tracker and creators null, so that
        /// instance can answer GetTitle and IsVisible but cannot serve OnShow or OnHide.
        /// </summary>
        private AccessoriesArticleOverviewModule() : base()
        {

        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the title of the Accessories Article Overview module.
        /// </summary>
        /// <param name="culture">The culture information.</param>
        /// <returns>The title of the module.</returns>
        public override string GetTitle(CultureInfo culture)
        {
            return TextProvider.GetText("AccessoriesArticleOverview", culture);
        }

        /// <summary>
        /// Determines whether the specified device is visible.
        /// </summary>
        /// <param name="device">The device to check.</param>
        /// <returns><c>true</c> if the device is visible; otherwise, <c>false</c>.</returns>
        public override bool IsVisible(IReadOnlyDevice device)
        {
            // Shown for every device, including a null one.
            return true;
        }

        /// <summary>
        /// Called when the view model is hidden.
        /// </summary>
        /// <param name="viewModel">The view model that is being hidden.</param>
        public override void OnHide(INotifyPropertyChanged viewModel)
        {
            // The as-cast passes null when the hidden view model is not an
            // IChangeTrackingListener.
            m_ChangeTracker.UnregisterListener(viewModel as IChangeTrackingListener);
        }

        /// <summary>
        /// Called when the module is shown.
        /// </summary>
        /// <param name="device">The device to show the module for.</param>
        /// <returns>The view model for the module.</returns>
        public override INotifyPropertyChanged OnShow(IReadOnlyDevice device)
        {
            var vm = new AccessoriesArticleOverviewViewModel(m_AccessoriesCreators);
            // Initialized before it is registered, so change notifications never reach a view
            // model whose state is not loaded yet.
            vm.Initialize(device);
            m_ChangeTracker.RegisterListener(vm);
            // OnHide must be given this same instance to unregister it, since each OnShow
            // registers a new one.
            return vm;
        }
        #endregion
    }
}
