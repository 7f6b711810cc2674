/*
 * Creates a new project in the library, under the given project or, without a parameter, under the
 * library solution. The name comes from BusinessCommandHelper with a localized text id. CanExecute
 * allows a null parameter, or a Project that is not an extensible group and has no sizer
 * connection.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class LibraryCreateProjectCommand: ApplicationCommand
    {
        public override bool CanExecute(object parameter)
        {
            if (parameter == null)
            {
                return true;
            }

            var libraryGraph = ServiceLocator.GetInstance<ILibraryService>().GetLibrarySolutionGraph();
            var cn = parameter as Identifiable;
            var hasSizeConnection = libraryGraph.GetAllConnections(cn, "Sizer").Any();

            // Any parameter that is not a Project fails here, whatever its connections.
            return parameter is Project && !(cn is ExtensibleGroup) && !hasSizeConnection;
        }

        public override void Execute(object parameter)
        {
            var libraryService = ServiceLocator.GetInstance<ILibraryService>();
            var textService = ServiceLocator.GetInstance<ITextAppComponent>();
            var libraryGraph = libraryService.GetLibrarySolutionGraph();
            var target = parameter as Project;
            if (null == target)
            {
                // Reached for a null parameter or one that is not a Project.
                target = libraryService.GetLibrarySolutionGraph().GetSolution();
            }
            var newName = BusinessCommandHelper.CreateProjectName(textService, libraryGraph, target, "NAVI.SN.12");
            libraryService.CreateProject(target, newName);
        }
    }
}
