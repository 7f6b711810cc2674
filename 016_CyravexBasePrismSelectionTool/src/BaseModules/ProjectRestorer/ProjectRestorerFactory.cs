/*
 * Builds project-restorer presenters: the factory keeps the dialog, auto-save and popup services
 * it receives and passes the same three to each new ProjectRestorerViewModel it creates.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectRestorer.ViewModel;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectRestorer
{
    public class ProjectRestorerFactory
    {
        private readonly IDialogService _dialogService;
        private readonly IAutoSaveService _autoSaveService;
        private readonly IPopupService _popupService;

        public ProjectRestorerFactory(IDialogService dialogService,
            IAutoSaveService autoSaveService, IPopupService popupService)
        {
            _popupService = popupService;
            _dialogService = dialogService;
            _autoSaveService = autoSaveService;
        }

        /// <summary>
        /// Each call returns a new view model, since no presenter is cached, so callers share only
        /// the injected services.
        /// </summary>
        public IProjectRestorerPresenter GetProjectRestorerPresenter()
        {
            return new ProjectRestorerViewModel(_dialogService, _autoSaveService, _popupService);
        }
    }
}
