/*
 * Creates QuadatoExportTaskViewModel instances for export tasks and hands each one the culture
 * provider, text provider and popup service it was constructed with; ExportTasksModule builds one
 * and passes it to the ExportTasksViewModel.
 */
using Cyravex.Plugin;

using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.ViewModel;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Downloads
{
    public class QuadatoExportViewModelFactory : IQuadatoExportViewModelFactory
    {
        private readonly ICultureProvider _cultureProvider;
        private readonly ITextProvider<string> _textProvider;
        private readonly IPopupService _popupService;

        public QuadatoExportViewModelFactory(
            ICultureProvider cultureProvider,
            ITextProvider<string> textProvider,
            IPopupService popupService)
        {
            _cultureProvider = cultureProvider;
            _textProvider = textProvider;
            _popupService = popupService;
        }

        public QuadatoExportTaskViewModel CreateQuadatoExportTaskViewModelFor(IQuadatoExportTask task)
        {
            // A new view model is built on every call and nothing is cached per task, so two calls
            // for the same task give two separate instances.
            return new QuadatoExportTaskViewModel(task, _cultureProvider, _textProvider, _popupService);
        }
    }
}
