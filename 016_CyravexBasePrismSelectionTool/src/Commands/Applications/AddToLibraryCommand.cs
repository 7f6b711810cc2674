/*
 * Copies a device or project, together with the nodes reachable over its outgoing edges, into the
 * library graph. The copy goes under Target or, when Target is null, under the library solution.
 * When the copied part is joined to other nodes by a sizer connection, both sides are cloned and
 * the link is recorded on the clones. Both clones are then added, the connection is rebuilt in the
 * library graph and the changes are saved. Otherwise the subgraph is added as it is.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Windows;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class AddToLibraryCommand : ApplicationCommand
    {
        /// <summary>
        /// Library project that receives the copy; when null, Execute falls back to the library
        /// graph's solution.
        /// </summary>
        public Project Target { get; set; }

        public override bool CanExecute(object parameter)
        {
            return parameter is Device || parameter is Project;
        }

        public override void Execute(object parameter)
        {
            var libraryService = ServiceLocator.GetInstance<Base.Services.ILibraryService>();
            var solutionGraph = ServiceLocator.GetInstance<ISolutionGraph>();

            // Execute repeats the CanExecute type test because it is public and can be called
            // directly; any other parameter does nothing.
            if (!(parameter is Device) && !(parameter is Project))
            {
                return;
            }

            var copyGraph = solutionGraph.CreateSubGraphFromOutgoingEdges((Identifiable)parameter);
            // Null when no sizer-connected subgraph is found, which selects the simple path at the
            // end of Execute.
            var connectedSizerSubGraph = SizerGraphHelper.GetConnectedSizerSubGraph(SolutionGraph, copyGraph);

            var librarySolutionGraph = libraryService.GetLibrarySolutionGraph();
            var target = Target ?? librarySolutionGraph.GetSolution();
            if (null != connectedSizerSubGraph)
            {
                // The library receives these clones, not copyGraph or connectedSizerSubGraph
                // themselves.
                var clonedCopyGraph = copyGraph.CloneGraph();
                var clonedConnectedSizerSubGraph = connectedSizerSubGraph.CloneGraph();
                var sizerConnection =  SizerGraphHelper.GetConnection(SolutionGraph, new ISolutionGraph[] { clonedCopyGraph, clonedConnectedSizerSubGraph }); ;
                var sizerIdentifierList = clonedConnectedSizerSubGraph.GetIdentifiables().Concat(clonedCopyGraph.GetIdentifiables()).ToList();

                // Finds the cloned nodes whose ids match the two ends of the sizer connection;
                // First throws if an end is in neither clone.
                var sizerSourceIdentifier = sizerIdentifierList.First(x => x.Id == sizerConnection.Source.Id);
                var sizerTargetIdentifier = sizerIdentifierList.First(x => x.Id == sizerConnection.Target.Id);

                // The marker is set on the target before the clones are added and removed again
                // below, once AddSizerConnection has built the connection in the library graph.
                SizerGraphHelper.AddSizerIdentifier(sizerTargetIdentifier, sizerSourceIdentifier);

                libraryService.AddSubGraph(clonedCopyGraph, target);
                libraryService.AddSubGraph(clonedConnectedSizerSubGraph, target);

                var librarySizerConnection = SizerGraphHelper.AddSizerConnection(librarySolutionGraph);

                SizerGraphHelper.RemoveSizerIdentifier(librarySizerConnection.Target, librarySizerConnection.Source);
            
                // Only this sizer path calls SaveChanges in this method.
                libraryService.SaveChanges();

                return;
            }

            // Without a sizer connection, the subgraph is added exactly as
            // CreateSubGraphFromOutgoingEdges returned it.
            libraryService.AddSubGraph(copyGraph, target);
        }
    }
}
