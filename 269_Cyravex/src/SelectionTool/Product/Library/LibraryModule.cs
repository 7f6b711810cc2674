/*
 * Prism module that builds the library's master view model from injected services and hands it to
 * the navigation manager under the key "Library". The constructor only stores its dependencies.
 * The view model is created in Initialize and kept in a field. A second Initialize call reuses the
 * same instance but still registers it again.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Product.Library.ViewModels;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.SelectionTool.Product.Library
{
    public class LibraryModule : IModule
    {
        private readonly ILibraryService _libraryService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly INavigationManager _navigationManager;
        private readonly IProductService _productService;
        private readonly ITextAppComponent _textAppComponent;

        /// <summary>
        /// Created lazily by Initialize and null until the first call.
        /// </summary>
        private MasterViewModel _masterViewModel;

        private readonly IProjectTreeSortService _projectTreeSortService;
        private readonly INavigationObjectFactory _navigationObjectFactory;
        private readonly IKeyboardService _keyboardService;

        private readonly IDialogService _dialogService;

        public LibraryModule(IProductService productService, ILocaleAppComponent localeAppComponent, ITextAppComponent textAppComponent, INavigationManager navigationManager,
            ILibraryService libraryService, IProjectTreeSortService projectTreeSortService, INavigationObjectFactory navigationObjectFactory, IDialogService dialogService, IKeyboardService keyboardService)
        {
            _productService = productService;
            _localeAppComponent = localeAppComponent;
            _textAppComponent = textAppComponent;
            _navigationManager = navigationManager;
            _libraryService = libraryService;
            _projectTreeSortService = projectTreeSortService;
            _navigationObjectFactory = navigationObjectFactory;
            _dialogService = dialogService;
            _keyboardService = keyboardService;
        }

        public void Initialize()
        {
            // Repeated Initialize calls share one MasterViewModel, but the registration below runs
            // on every call.
            if (_masterViewModel == null)
            {
                _masterViewModel = new MasterViewModel(_productService, _localeAppComponent, _textAppComponent, _libraryService, _projectTreeSortService, _navigationObjectFactory, _dialogService, _keyboardService);
            }

            // Registration comes after creation, so the navigation manager is never handed a null
            // view model.
            _navigationManager.RegisterModule("Library", _masterViewModel);
        }
    }
}
