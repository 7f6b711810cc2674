/*
 * Builds the master view model for the 828D software page. Each call to Master creates a new
 * SinumerikDataProviderFactory from the product service, the motion control accessor provider and
 * the localization service. It then asks that factory for an 828D data provider and hands the
 * provider to a new MasterViewModel, together with the update handler, dialog service and popup
 * service taken in the constructor. Nothing is cached between calls, so every master view model
 * gets a provider of its own.
 */
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Software.ViewModels;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Software
{
    internal class ViewModelFactory : IViewModelFactory
    {
        private readonly IProductService _productService;
        private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
        private readonly ILocalizationService _localization;
        private readonly IUpdateHandler _updateHandler;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;

        public ViewModelFactory(IProductService productService, IMotionControlAccessorProvider motionControlAccessorProvider,
            ILocalizationService localization, IUpdateHandler updateHandler, IDialogService dialogService, IPopupService popupService)
        {
            _localization = localization;
            _productService = productService;
            _motionControlAccessorProvider = motionControlAccessorProvider;
            _updateHandler = updateHandler;
            _dialogService = dialogService;
            _popupService = popupService;
        }

        public MasterViewModelBase Master()
        {
            // The factory is built per call and not kept; the provider it returns goes only to the
            // view model created below.
            var factory = new SinumerikDataProviderFactory(_productService, _motionControlAccessorProvider, _localization);
            ISinumerik828DDataProvider provider = factory.CreateSinumerik828DDataProvider();
            
            return new MasterViewModel(_localization, _updateHandler, _dialogService, _popupService, provider);
        }
    }
}
