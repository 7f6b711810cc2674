/*
 * Drives the global settings configurator. The constructor only stores services, and GetPages
 * lists the six IEC and UL default pages. Refresh builds a fresh UserSelectionConfiguratorCore
 * around a persistence manager for the current solution, then hands it to the base. Reset tears
 * down whatever core Refresh left behind. The core is the only state these methods share: it is
 * null until Refresh runs and becomes null again after Reset.
 */
using Cyravex.ComponentModel;
using Cyravex.ServiceLocation;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core;
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.ViewModels
{
    internal class MasterViewModel : UserSelectionConfiguratorMainViewModel
    {
        /// <summary>
        /// Passed to the base constructor; several page classes pass the same literal to their own
        /// base.
        /// </summary>
        internal const string ApplicationModuleName = "GlobalSettings";

        private readonly IChangeTrackingService _changeTracking;
        private readonly ICommercialService _commercialService;
        private readonly IDialogService _dialogService;
        private readonly IInternalMainCircuitEnvironment _environment;
        private readonly IInfoWaitingPopUpService _infoWaitingPopupService;
        private readonly ILocaleAppComponent _localAppComponent;
        private readonly ITextAppComponent _textAppComponent;
        /// <summary>
        /// Not readonly, because Refresh replaces it and Reset clears it to null.
        /// </summary>
        private IUserSelectionConfiguratorCore _core;

        public MasterViewModel(IUserSelectionService userSelectionService,
                               IInternalMainCircuitEnvironment environment,
                               IChangeTrackingService changeTracking,
                               ITextAppComponent textAppComponent,
                               ICommercialService commercialService,
                               IDialogService dialogService,
                               IInfoWaitingPopUpService infoWaitingPopupService,
                               ILocaleAppComponent localAppComponent, IPopupService popupService) : base(ApplicationModuleName, userSelectionService, popupService)

        {
            _environment = environment;
            _changeTracking = changeTracking;
            _textAppComponent = textAppComponent;
            _commercialService = commercialService;
            _dialogService = dialogService;
            _infoWaitingPopupService = infoWaitingPopupService;
            _localAppComponent = localAppComponent;
        }

        /// <summary>
        /// Because of yield return, each page view model is created only as the caller enumerates,
        /// and core.GetPage is looked up by name at that moment; the order here is the order in
        /// which pages are produced.
        /// </summary>
        protected override IEnumerable<PageViewModel> GetPages(IUserSelectionConfiguratorCore core)
        {
             yield return new InfeedDefaultsIecPageViewModel(core, core.GetPage("InfeedDefaultsIec"));
             yield return new LoadDefaultsIecPageViewModel(core, core.GetPage("LoadDefaultsIec"));
             yield return new FeederDefaultsIecPageViewModel(core, core.GetPage("FeederDefaultsIec"));
             yield return new InfeedDefaultsUlPageViewModel(core, core.GetPage("InfeedDefaultsUl"));
             yield return new LoadDefaultsUlPageViewModel(core, core.GetPage("LoadDefaultsUl"));
             yield return new FeederDefaultsUlPageViewModel(core, core.GetPage("FeederDefaultsUl"));
        }

        public override void Refresh()
        {
            base.Refresh();

            GlobalSettingsFactory configuratorFactory = new();
            IModelInitializer initializer = configuratorFactory.ModelInitializer;

            // A new core is built on every Refresh. Its persistence manager wraps the solution
            // fetched from the service locator at this moment, together with the user selection
            // service and the environment.
            _core = new UserSelectionConfiguratorCore(
                new GlobalSettingsPersistenceManager(ServiceLocator.Current.GetInstance<ISolutionGraph>().GetSolution(),
                    UserSelectionService, _environment), _changeTracking, configuratorFactory, initializer,
                _textAppComponent, _commercialService, _infoWaitingPopupService, _localAppComponent, _dialogService,
                UserSelectionService,false);

            // Calls base.Reset rather than the override, so the core just built is kept instead of
            // being reset and set to null.
            base.Reset();
            Loaded = true;
            // ReSharper disable once PossibleNullReferenceException
            Refresh(_core);
        }

        public override void Reset()
        {
            base.Reset();
            // The null-conditional call covers Reset before any Refresh, when no core exists yet.
            _core?.Reset();
            _core = null;
        }
    }
}
