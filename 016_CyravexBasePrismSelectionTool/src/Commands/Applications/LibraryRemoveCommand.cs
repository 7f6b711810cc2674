/*
 * Lets the user remove a library item, with a Yes/No confirmation first. CanExecute enables the
 * command only for an Identifiable whose parent projects in the library solution graph include no
 * ExtensibleGroup and have no "Sizer" connections. Execute asks for confirmation through the
 * injected dialog service. On Yes it gathers the item plus the far endpoint of every "Sizer"
 * connection touching it, and hands them all to the library service in one Remove call.
 */
using Cyravex.Base.Services;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Text;
using Cyravex.ServiceLocation;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class LibraryRemoveCommand : ApplicationCommand
    {
        private readonly IDialogService _dialogService;

        public LibraryRemoveCommand(IDialogService dialogService)
        {
            _dialogService = dialogService;
        }

        public override bool CanExecute(object parameter)
        {
            // A null or non-Identifiable parameter disables the command before any service is
            // resolved.
            if (!(parameter is Identifiable item))
            {
                return false;
            }

            ILibraryService libraryService = ServiceLocator.GetInstance<ILibraryService>();
            ISolutionGraph graph = libraryService.GetLibrarySolutionGraph();
            // Only parents of type Project are collected, looked up in the library's graph rather
            // than the open project's graph.
            var projects = graph.GetParents<Project>(item).ToList();

            bool projectWithGroup = projects.OfType<ExtensibleGroup>().Any();
            // A single "Sizer" connection on any one parent project is enough to block removal.
            bool projectWithConnection = projects.SelectMany(p => ConnectionHelper.GetAllConnections(graph, p, "Sizer")).Any();

            return !projectWithGroup && !projectWithConnection;
        }

        public override void Execute(object parameter)
        {
            ILibraryService libraryService = ServiceLocator.GetInstance<ILibraryService>();
            ITextAppComponent textProvider = ServiceLocator.GetInstance<ITextAppComponent>();
            var item = parameter as Identifiable;

            var dialogResult = _dialogService.ShowMessageBox(null,
                string.Format(textProvider.GetText("Library.DeleteConfirmation"), item.Name),
                textProvider.GetText("Library.Delete"),
                MessageBoxButton.YesNo,
                MessageBoxImage.Warning);
            if (dialogResult == MessageBoxResult.Yes)
            {
                // The list starts with the item itself, so it is removed even when it has no
                // connections.
                var itemsToRemove = new List<Identifiable>() { item };
                // Keeps only "Sizer" connections where the item is the source or the target.
                var connagent = ConnectionHelper.GetConnections(libraryService.GetLibrarySolutionGraph(), new[] { "Sizer" }).Where(x => x.Source.Equals(item) || x.Target.Equals(item)).ToList();
                // Adds the other endpoint of each connection. For a connection from the item to B,
                // only B is added; for B to the item, B is added as well.
                foreach (Connection con in connagent)
                {
                    if (!con.Source.Equals(item))
                        itemsToRemove.Add(con.Source as Identifiable);
                    if (!con.Target.Equals(item))
                        itemsToRemove.Add(con.Target as Identifiable);
                }
                // Everything collected is removed in a single call.
                libraryService.Remove(itemsToRemove);
            }
        }
    }
}
