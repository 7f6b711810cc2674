/*
 * Represents one device family folder in the catalog. It adds a lazily built thumbnail presenter
 * and selects itself automatically when pre-selected. The presenter is created on the first read
 * of ImagePresenter from this item's Id and kept until Dispose releases it. Setting IsPreSelect to
 * true runs SelectItemCommand with this item at once and then stores false again.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details
{
    internal class DeviceFamilyViewModel : FolderViewModel
    {
        #region Fields

        /// <summary>
        /// Created lazily by ImagePresenter and owned by this view model; Dispose disposes and
        /// clears it.
        /// </summary>
        private IGraphicPresenterArea _imagePresenter;

        #endregion


        #region Constructors

        public DeviceFamilyViewModel(ICatalogItem catalogItem,
            CatalogMetaInfos metaInfos,
            IDialogService dialogService,
            IPopupService popupService,
            IProductService productService,
            ITextAppComponent textAppComponent,
            ILocaleAppComponent localeAppComponent,
            IAppSettings appSettings,
            ITextProvider<string> textProvider,
            IMessenger messenger,
            ISolutionGraph solutionGraph,
            IStateMachineClientBusiness stateMachineClientBusiness,
            ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService,
            IAccessoryTypeService accessoryTypeService,
            IStatisticsService statisticsService,
            IUserSelectionService userSelectionService,
            IChangeTrackingService changeTrackingService,
            IInfoWaitingPopUpService waitingPopUpService,
            IDeviceFactoryService deviceFactoryService)
            : base(catalogItem,
                metaInfos,
                dialogService,
                popupService,
                productService,
                textAppComponent,
                localeAppComponent,
                appSettings,
                textProvider,
                messenger,
                solutionGraph,
                stateMachineClientBusiness,
                commercialService,
                technicalCompareService,
                accessoryTypeService,
                statisticsService,
                userSelectionService,
                changeTrackingService,
                waitingPopUpService,
                deviceFactoryService)
        {
        }

        #endregion


        #region Properties

        public IGraphicPresenterArea ImagePresenter
        {
            get
            {
                // Cached after the first read, so later reads return the same instance.
                if (_imagePresenter != null)
                {
                    return _imagePresenter;
                }

                // The presenter is requested as a node thumbnail for this item's CatalogItem.Id.
                // If the factory returns null, nothing is cached and the next read calls the
                // factory again.
                var imageMetaInfos = new GraphicMetaInfos(ProductService, ImageTypes.NodeThumbnail);
                _imagePresenter = GraphicPresenterFactory.GetGraphicPresenter(CatalogItem.Id, imageMetaInfos);

                return _imagePresenter;
            }
        }


        /// <summary>
        /// Select item by default
        /// </summary>
        public override bool IsPreSelect
        {
            get => base.IsPreSelect;
            // The value is stored in the base before anything else; setting false only stores
            // false.
            protected set
            {
                base.IsPreSelect = value;

                if (!value)
                {
                    return;
                }

                // When SelectItemCommand is null, no selection happens, but the flag is still
                // reset below. Code run by the command reads IsPreSelect as true, because the
                // reset comes after the call.
                SelectItemCommand?.Execute(this);

                // Note: Must be set to false, so that the item can be navigated to    
                base.IsPreSelect = false;
            }
        }

        #endregion


        #region Methods

        public override void Dispose()
        {
            // The base is disposed first, then the presenter. Reading ImagePresenter after Dispose
            // builds a new presenter, because the field is null again.
            base.Dispose();

            _imagePresenter?.Dispose();
            _imagePresenter = null;
        }

        #endregion
    }
}
