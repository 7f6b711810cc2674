/*
 * Shows the Quadato export properties in a modal popup. The constructor stores the injected popup
 * service, plugin repository, product service and graph accessor factory in fields. It assigns the
 * solution graph to the inherited SolutionGraph property rather than a field of its own. Each
 * Execute builds a QuadatoExportPropertyCollector from the plugin repository and the accessor
 * factory. It wraps that collector, the solution graph and the product service in a new view model
 * and shows it modally.
 */
using Cyravex;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.View;
using Cyravex.Base.Prism.SelectionTool.BaseModules.QuadatoExportPropertiesViewer;
using Cyravex.Base.Prism.SelectionTool.BaseModules.QuadatoExportPropertiesViewer.ViewModel;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.IO;
using Cyravex.Logging;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{

    public class ShowQuadatoPropertiesCommand : ApplicationCommand
    {
        private readonly IPopupService _popupService;
        private readonly IPluginRepository _pluginRepository;

        private readonly IProductService _productService;
        private readonly IPluginGraphAccessorFactory _graphAccessorFactory;


        public ShowQuadatoPropertiesCommand(
            IPopupService popupService, IPluginRepository pluginRepository,
            ISolutionGraph solutionGraph, IProductService productService,
            IPluginGraphAccessorFactory graphAccessorFactory)
        {
            _popupService = popupService;
            _pluginRepository = pluginRepository;
            // Uses the inherited SolutionGraph property so that Execute and base-class members
            // read the same injected graph.
            SolutionGraph = solutionGraph;
            _productService = productService;
            _graphAccessorFactory = graphAccessorFactory;
        }


        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            // The collector and view model are rebuilt on every run, so each popup reflects the
            // current plugins and graph.
            QuadatoExportPropertyViewerViewModel viewModel = new QuadatoExportPropertyViewerViewModel(new QuadatoExportPropertyCollector(_pluginRepository, _graphAccessorFactory), SolutionGraph, _productService);
            // The modal popup blocks the rest of the UI until it is closed.
            _popupService.ShowModal<QuadatoExportPropertyViewerPopup>(viewModel);            
        }
    }
}
