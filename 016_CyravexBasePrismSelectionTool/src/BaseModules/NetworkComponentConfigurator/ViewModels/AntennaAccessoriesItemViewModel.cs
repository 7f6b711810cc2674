/*
 * Backs one antenna-accessory tile in a numeric list. The engine attributes bind its accessories
 * list, quantity factor and Mlfb text option to the user selection model. The change command opens
 * an accessory chooser through NetworkComponentConfiguratorHelper and hands it FilterCatalog as a
 * callback. When a choice comes back, the command writes the Mlfb value and the accessory list
 * inside one core transaction. It then drops the cached image presenter, so the next read of
 * ImagePresenter builds one for the new Mlfb value.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Helpers;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Collections;
using Cyravex.Business.SelectionTool.Model.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.ViewModels
{
    public sealed class AntennaAccessoriesItemViewModel : TileNumericListElementBaseViewModel
    {
        /// <summary>
        /// Each of these services is used only once: it is forwarded to ChooseAntennaAccessories
        /// when the change command runs, and nothing else in this class reads it.
        /// </summary>
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IProductService _productService;
        private readonly ITextAppComponent _textAppComponent;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IAppSettings _settings;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly IMessenger _messenger;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IGroupService _groupService;
        private readonly ICatalogInfosService _catalogInfosService;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IStatisticsService _statisticsService;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IDeviceFactoryService _deviceFactoryService;

        /// <summary>
        /// Cache for ImagePresenter; null means no presenter has been built yet, or the last one
        /// was discarded after a change.
        /// </summary>
        private object _imagePresenter;

        public AntennaAccessoriesItemViewModel(
            IUserSelectionConfiguratorCore core,
            UserSelectionConfiguratorListElement listElementModel,
            ServiceWrapperBase serviceWrapper,
            IDialogService dialogService,
            IPopupService popupService,
            IProductService productService,
            ITextAppComponent textAppComponent,
            ILocaleAppComponent localeAppComponent,
            IAppSettings appSettings,
            ITextProvider<string> textProvider,
            ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService,
            IMessenger messenger,
            ISolutionGraph solutionGraph,
            IStateMachineClientBusiness stateMachineClientBusiness,
            IGroupService groupService,
            ICatalogInfosService catalogInfosService,
            IAccessoryTypeService accessoryTypeService,
            IStatisticsService statisticsService,
            IUserSelectionService userSelectionService,
            IChangeTrackingService changeTrackingService,
            IInfoWaitingPopUpService waitingPopUpService,
            IDeviceFactoryService deviceFactoryService)
            : base(core, listElementModel, serviceWrapper)
        {
            _dialogService = dialogService;
            _popupService = popupService;
            _productService = productService;
            _textAppComponent = textAppComponent;
            _localeAppComponent = localeAppComponent;
            _settings = appSettings;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            _messenger = messenger;
            _solutionGraph = solutionGraph;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _groupService = groupService;
            _catalogInfosService = catalogInfosService;
            _accessoryTypeService = accessoryTypeService;
            _statisticsService = statisticsService;
            _userSelectionService = userSelectionService;
            _changeTrackingService = changeTrackingService;
            _waitingPopUpService = waitingPopUpService;
            _deviceFactoryService = deviceFactoryService;

            // The command is wired once here and stays the same for the life of the tile.
            ChangeCommand = new DelegateCommand(OnChangeCommandExecute);
        }

        #region Properties

        [UserSelectionList("UnitAccessories")]
        public override ObservableUserSelectionList Accessories { get; set; }

        /// <summary>
        /// Increments is passed as the display type for the quantity factor option.
        /// </summary>
        [UserSelectionIntegerOption("UnitFactor", NumberOptionDisplayTypes.Increments)]
        public override NumberOptionViewModel FactorOption { get; set; }

        public override object ImagePresenter
        {
            get
            {
                // A cached presenter is returned as is, even if MlfbsOption changed without going
                // through the change command.
                if (_imagePresenter != null)
                {
                    return _imagePresenter;
                }

                // No presenter is built while there is no value; null is not cached, so every read
                // retries until a non-empty Mlfb value exists.
                if (!MlfbsOption.HasValue)
                {
                    return null;
                }

                var mlfb = MlfbsOption.SelectedValue;
                if (string.IsNullOrEmpty(mlfb))
                {
                    return null;
                }

                // The presenter is built from ServiceWrapper.ProductService, not from the injected
                // product service, and asks for a large thumbnail.
                var metaInfos = new GraphicMetaInfos(ServiceWrapper.ProductService, ImageTypes.ThumbnailLarge);
                _imagePresenter = GraphicPresenterFactory.GetGraphicPresenter(mlfb, metaInfos);

                return _imagePresenter;
            }
        }

        [UserSelectionTextOption("UnitMlfb", OptionStringDisplayTypes.Mlfb)]
        public override TextOptionViewModel MlfbsOption { get; set; }

        /// <summary>
        /// Display Remove Button
        /// </summary>
        public override bool ShowRemoveButton => true;

		#endregion

		#region Methods

		private void OnChangeCommandExecute()
        {
            // Item1 of the result is the Mlfb string and Item2 the chosen accessories; a null
            // result leaves the selection, the accessories and the image untouched.
            var result = NetworkComponentConfiguratorHelper.ChooseAntennaAccessories(ServiceWrapper, _dialogService, _popupService, FilterCatalog, _productService,_textAppComponent,_localeAppComponent,_settings,_textProvider,_commercialService,_technicalCompareService,_messenger,_solutionGraph,_stateMachineClientBusiness,_groupService,_catalogInfosService,_accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService);
            if (result == null)
            {
                return;
            }

            // The Mlfb write and the accessory update are grouped in one core transaction, so they
            // are applied together rather than as two separate model changes.
            Core.OpenTransaction();

            MlfbsOption.SelectedValue = result.Item1;
            // ToList materializes the chosen accessories before they are handed to the model
            // update.
            NetworkComponentConfiguratorHelper.SetAntennaAccessories(Core, Core.Model, CompositionModel, result.Item2.ToList());

            Core.CloseTransaction();

            // Clearing the cache before raising the notification makes bindings that re-read
            // ImagePresenter get a presenter for the new Mlfb value instead of the old one.
            _imagePresenter = null;
            RaisePropertyChanged(nameof(ImagePresenter));
        }

        /// <summary>
        /// Called by the chooser to narrow the catalog. It walks two levels up the model: from this
        /// element to its parent Node, then to that node's parent, which must be a
        /// UserSelectionConfiguratorListElement. If either step fails, every item comes back
        /// unfiltered. For example, an accessory under a network under a top component is filtered
        /// against that component.
        /// </summary>
        private IEnumerable<CatalogItem> FilterCatalog(IEnumerable<ICatalogItem> catalogItems)
        {
            // Unwraps each catalog entry to its CatalogItem; the Select is lazy and runs only when
            // the result is enumerated.
            var allCatalogItems = catalogItems.Select(c => c.Item);
            var networkNode = Core.Model.GetParent<Node>(CompositionModel);
            if (networkNode == null)
            {
                return allCatalogItems;
            }

            if (Core.Model.GetParent<Node>(networkNode) is not UserSelectionConfiguratorListElement topComponent)
            {
                return allCatalogItems;
            }

            return NetworkComponentConfiguratorHelper.FilterCatalog(ServiceWrapper.ProductService, Core.Model, topComponent, allCatalogItems);
        }

        #endregion
    }
}
