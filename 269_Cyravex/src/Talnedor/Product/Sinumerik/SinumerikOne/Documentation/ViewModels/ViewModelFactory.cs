/*
 * Creates the documentation master view model, passing it the services and loader the factory
 * received in its constructor together with fixed localization ids for the header and subheader.
 */
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Documentation.Structure;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Documentation.ViewModels
{
    internal class ViewModelFactory
    {
        private readonly ILocalizationService _localizationService;
        private readonly IUpdateHandler _updateHandler;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly DocumentationLoader _documentationLoader;

        public ViewModelFactory(ILocalizationService localizationService, IUpdateHandler updateHandler, IDialogService dialogService, IPopupService popupService, DocumentationLoader documentationLoader)
        {
            _localizationService = localizationService;
            _updateHandler = updateHandler;
            _dialogService = dialogService;
            _popupService = popupService;
            _documentationLoader = documentationLoader;
        }

        public MasterViewModelBase Master(string deviceTypeId)
        {
            // These are text ids, not display texts; the master view model resolves them through
            // the localization service in its constructor.
            var headerTextId = "Sinumerik.Documentation.Header";
            var subHeaderTextId = "Sinumerik.Documentation.SubHeader";
            return new DocumentationMasterViewModel(_localizationService, _updateHandler, _dialogService, _popupService, _documentationLoader, headerTextId, subHeaderTextId);
        }
    }
}
