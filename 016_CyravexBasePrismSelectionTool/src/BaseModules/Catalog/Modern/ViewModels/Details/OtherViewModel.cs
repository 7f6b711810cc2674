/*
 * Shows a catalog item that is not a folder, with an image built lazily from its graphic and a
 * command that publishes a create request. Compare and Filter are always null, so views bound to
 * the same names as on FolderViewModel find nothing here. ImagePresenter builds its presenter
 * through GraphicPresenterFactory on first read and keeps it until Dispose. CreateCommand sends a
 * CreateCatalogItemMessage over the Messenger for the catalog item of the view model passed to it,
 * and subscribers elsewhere handle the actual creation.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using System;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details
{
    internal class OtherViewModel : CatalogItemViewModel
    {
        /// <summary>
        /// Lazily created graphic presenter; this object owns it and disposes it.
        /// </summary>
        private IGraphicPresenterArea _imagePresenter;
        #region Constructors
        public OtherViewModel(
            ICatalogItem catalogItem, CatalogMetaInfos metaInfos,
            IDialogService dialogService, IPopupService popupService, IProductService productService, ITextAppComponent textAppComponent,
            ILocaleAppComponent localeAppComponent, IAppSettings appSettings,
            ITextProvider<string> textProvider, IMessenger messenger, ISolutionGraph solutionGraph,
            IStateMachineClientBusiness stateMachineClientBusiness, ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService, IAccessoryTypeService accessoryTypeService,
            IStatisticsService statisticsService,
            IUserSelectionService userSelectionService,
            IChangeTrackingService changeTrackingService,
            IInfoWaitingPopUpService waitingPopUpService,
            IDeviceFactoryService deviceFactoryService)
            : base(catalogItem, metaInfos,
                   dialogService, popupService, productService, textAppComponent, localeAppComponent, appSettings,
                   textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService,
                   technicalCompareService, accessoryTypeService, statisticsService,
                   userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Always null, so views see no compare for this kind of item.
        /// </summary>
        public CompareViewModel Compare => null;
        /// <summary>
        /// Each read builds a new DelegateCommand, so a binding that reads the property twice gets
        /// two separate command objects.
        /// </summary>
        public DelegateCommand<CatalogItemViewModel> CreateCommand => new DelegateCommand<CatalogItemViewModel>(OnCreateCommandExecute);
        /// <summary>
        /// Always null, the same as Compare.
        /// </summary>
        public FilterViewModel Filter => null;
        public IGraphicPresenterArea ImagePresenter
        {
            get
            {
                // When the item has no graphic nothing is cached, so each later read calls
                // GetGraphicPresenter again.
                if (_imagePresenter != null) return _imagePresenter;
                _imagePresenter = GetGraphicPresenter();
                return _imagePresenter;
            }
        }
        #endregion

        #region IDisposable
        public override void Dispose()
        {
            // The presenter is disposed and dropped before base cleanup, so a later read of
            // ImagePresenter would build a new one.
            _imagePresenter?.Dispose();
            _imagePresenter = null;
            base.Dispose();
        }
        #endregion

        #region Private Method
        private IGraphicPresenterArea GetGraphicPresenter()
        {
            // A null catalog item and a catalog item without a graphic both lead to a null
            // presenter.
            var graphic = CatalogItem?.Graphic;
            if (graphic == null) return null;
            var source = graphic.Image;
            var imageType = graphic.ImageType;
            // The meta infos pair the product service with the graphic's image type, and the
            // factory uses them when it builds the presenter.
            var graphicMetaInfos = new GraphicMetaInfos(ProductService, imageType);
            return GraphicPresenterFactory.GetGraphicPresenter(source, graphicMetaInfos, false, null);
        }
        #endregion

        #region Eventhandlung

        private void OnCreateCommandExecute(CatalogItemViewModel viewModel)
        {
            // The message carries this view model as sender, its MetaInfos and the argument's
            // catalog item; a null argument throws a NullReferenceException here.
            Messenger.Publish(new CreateCatalogItemMessage(this, MetaInfos, viewModel.CatalogItem));
        }

        #endregion
    }
}
