/*
 * Top-level view model of the runtime-options module: it assembles a user-selection configurator
 * core for one device and exposes that core's single main page. The constructor stores the meta
 * infos and the services, most of them resolved through the service locator, and then calls Init.
 * When the meta infos carry no device, Init only marks the view as loaded with no current
 * identifiable. Otherwise it builds the core through CreateCore, calls Reset, and refreshes with
 * the new core. CreateCore wires RuntimeOptionFactory and a RuntimeOptionsPersistenceManager,
 * which stores selections under the module name, into that core.
 */
using Cyravex.Collections.Generic;
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.ValueObjects;
using Cyravex.Business;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.IO;
using Cyravex.ServiceLocation;
using Cyravex.Windows;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Core;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Windows.Prism;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.ViewModels;
using Cyravex.Text;
using Microsoft.Practices.Prism.Events;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Windows.Prism.Popup;
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.ViewModels
{
    public class MasterViewModel : UserSelectionConfiguratorMainViewModel, IRuntimeOptionPresenter
    {
        /// <summary>
        /// Serves as the base module name and as the persistence manager's UserSelectionsKey. The
        /// factory's root composition uses the same string as a literal.
        /// </summary>
        public const string ApplikationModuleName = "RuntimeOptions";
        private readonly RuntimeOptionMetaInfos _metaInfos;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly ITextAppComponent _textAppComponent;
        private readonly ICommercialService _commercialService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IDialogService _dialogService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IProductService _productService;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IConfigurationWizardService _configurationWizardService;

        public MasterViewModel(RuntimeOptionMetaInfos metaInfos, IDialogService dialogService, IPopupService popupService, IAccessoryTypeService accessoryTypeService, IConfigurationWizardService configurationWizardService) : base(ApplikationModuleName, metaInfos.UserSelectionService, popupService)
        {
            _metaInfos = metaInfos;
            // The base constructor receives the service from the meta infos, while this field, and
            // through it the persistence manager and the core, use the instance resolved here.
            _userSelectionService = ServiceLocator.Current.GetInstance<IUserSelectionService>();
            _changeTrackingService = ServiceLocator.Current.GetInstance<IChangeTrackingService>();
            _textAppComponent = ServiceLocator.Current.GetInstance<ITextAppComponent>();
            _commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
            _waitingPopUpService = ServiceLocator.Current.GetInstance<IInfoWaitingPopUpService>();
            _localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
            _dialogService = dialogService;
            _solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            _productService = ServiceLocator.Current.GetInstance<IProductService>();
            _accessoryTypeService = accessoryTypeService;
            _configurationWizardService = configurationWizardService;
            // Init runs last, so every field is set before CreateCore reads them.
            Init();
        }

        public PageViewModel MainPage { get; set; }

        private IUserSelectionConfiguratorCore CreateCore()
        {
            var modelInitializer = new ModelInitializer();
            var factory = new RuntimeOptionFactory(modelInitializer, _metaInfos.ArticleNumber, _metaInfos.Device,
                _accessoryTypeService, _configurationWizardService, _productService, _solutionGraph, _localeAppComponent);
            var persistenceManager = new RuntimeOptionsPersistenceManager(_solutionGraph, _metaInfos.Device, _userSelectionService){UserSelectionsKey = ApplikationModuleName};
            // The catalog step runs only when there is an article number. The factory receives the
            // article number either way.
            if (_metaInfos.ArticleNumber != null)
                persistenceManager.SetMlfbsToKeepFromCatalog(_productService, _solutionGraph, _localeAppComponent.CurrentCulture, _metaInfos.ArticleNumber);
            var core = new UserSelectionConfiguratorCore(persistenceManager, _changeTrackingService,
                factory, modelInitializer, _textAppComponent, _commercialService, _waitingPopUpService,
                _localeAppComponent, _dialogService, _userSelectionService, false);
            return core;
        }

        public override void Dispose()
        {
            base.Dispose();
            Reset();
        }

        protected override IEnumerable<PageViewModel> GetPages(IUserSelectionConfiguratorCore core)
        {
            // Fetches the page by the name "MainPage", which is the composition name
            // RuntimeOptionFactory creates. MainPage is reassigned on every call.
            MainPage = new MainPageViewModel(core, core.GetPage(nameof(MainPage)));

            yield return MainPage;
        }


        private void Init()
        {
            // Without a device no core is built, but the view is still marked loaded and flagged
            // as having no current identifiable.
            if (null == _metaInfos.Device)
            {
                Loaded = true;
                HasNoCurrentIdentifiable = true;
                return;
            }
            var core = CreateCore();
            if (null == core)
                return;
            // Reset runs before Refresh with the new core. MainPage is announced afterwards
            // because its auto-property setter raises no notification.
            Reset();
            Loaded = true;
            Refresh(core);
            this.RaisePropertyChanged(nameof(MainPage));
        }
    }
}
