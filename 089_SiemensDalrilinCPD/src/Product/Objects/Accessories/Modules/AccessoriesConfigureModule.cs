/*
 * Supplies the Configure page for an accessories device: a localized title, visibility for any
 * device, and a fresh AccessoriesConfigureViewModel each time the page is shown. The constructor
 * stores the services that OnShow passes on to that view model. The change tracker ties the page
 * life cycle together: OnShow registers the new view model as a listener, and OnHide unregisters
 * whatever view model it is given.
 */
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories.ViewModels;
using IAccessoriesCreators = Siemens.Dalrilin.CPD.Product.Objects.Accessories.IAccessoriesCreators;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories.Modules
{
    public class AccessoriesConfigureModule : AccessoriesConfigureModuleBase
    {
        #region Members
        /// <summary>
        /// Except for the change tracker, the module calls nothing on these fields itself; it only
        /// passes them to each view model that OnShow creates.
        /// </summary>
        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;
        private readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironmentUl;
        private readonly IChangeTracker m_ChangeTracker;
        private readonly IPluginPopupService m_PopupService;
        private readonly IPersistentStorage m_SessionStorage;
        private readonly ICpdStatistics m_Statistics;
        private readonly INavigationService m_NavigationService;
        private readonly ITextProvider m_TextProvider;
        private readonly IAccessoriesCreators m_AccessoriesCreators;
        private readonly IPluginCommandFactory m_PluginCommandFactory;
        #endregion

        #region Properties
        /// <summary>
        /// The new modifier hides an inherited ReferenceInstance. Each read builds another module
        /// through the private constructor, and all fields in that module stay null.
        /// </summary>
        public static new AccessoriesConfigureModule ReferenceInstance => new AccessoriesConfigureModule();
        #endregion

        #region Constructors
        public AccessoriesConfigureModule(ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec, ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl, IChangeTracker changeTracker, IPluginPopupService popupService, IPersistentStorage sessionStorage, INavigationService navigationService, ICpdStatistics statistics, ITextProvider textProvider, IAccessoriesCreators accessoriesCreators, IPluginCommandFactory pluginCommandFactory)
        {
            m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
            m_MainCircuitEnvironmentUl = mainCircuitEnvironmentUl;
            m_ChangeTracker = changeTracker;
            m_PopupService = popupService;
            m_SessionStorage = sessionStorage;
            m_Statistics = statistics;
            m_NavigationService = navigationService;
            m_TextProvider = textProvider;
            m_AccessoriesCreators = accessoriesCreators;
            m_PluginCommandFactory = pluginCommandFactory;
        }
        private AccessoriesConfigureModule() : base()
        {
        }
        #endregion

        #region Methods
        public override string GetTitle(CultureInfo culture)
        {
            return TextProvider.GetText("Configure", culture);
        }

        public override bool IsVisible(IReadOnlyDevice device)
        {
            return true;
        }

        /// <summary>
        /// The as cast passes null when the view model does not implement IChangeTrackingListener.
        /// </summary>
        public override void OnHide(INotifyPropertyChanged viewModel)
        {
            m_ChangeTracker.UnregisterListener(viewModel as IChangeTrackingListener);
        }

        public override INotifyPropertyChanged OnShow(IReadOnlyDevice device)
        {
            // The view model takes its arguments in a different order from this constructor: the
            // command factory comes before the accessories creators.
            var vm = new AccessoriesConfigureViewModel(m_MainCircuitEnvironmentIec, m_MainCircuitEnvironmentUl, m_PopupService, m_SessionStorage, m_NavigationService, m_Statistics, m_TextProvider, m_PluginCommandFactory, m_AccessoriesCreators);
            // Initialize runs before registration, so the tracker can only reach a view model that
            // is already set up for the device.
            vm.Initialize(device);
            m_ChangeTracker.RegisterListener(vm);
            return vm;
        }
        #endregion
    }
}
