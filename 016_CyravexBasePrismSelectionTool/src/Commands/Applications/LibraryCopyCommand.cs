/*
 * Copies a library device, project or group to the clipboard as a cloned graph. CanExecute checks
 * the library graph and rejects devices inside extensible groups and anything tied to a sizer
 * connection. Execute clones the subgraph reachable from the selection and takes the lowest
 * LibraryVersion found on its nodes. It then strips that property from the devices, wraps the
 * graph with the source id and a "Library" context, puts it on the clipboard and signals that the
 * command context changed.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Graph;
using Cyravex.Windows;
using Cyravex.Windows.Clipboard;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class LibraryCopyCommand : BaseCommand
    {
        private IClipboard _clipboard;
        private ICommandService _commandService;

        private IClipboard Clipboard
        {
            get { return _clipboard ?? (_clipboard = ServiceLocator.GetInstance<IClipboard>()); }
        }

        private ICommandService CommandService
        {
            get { return _commandService ?? (_commandService = ServiceLocator.GetInstance<ICommandService>()); }
        }

        public override bool CanExecute(object parameter)
        {
            var libraryGraph = ServiceLocator.GetInstance<ILibraryService>().GetLibrarySolutionGraph();

            var target = parameter as Identifiable;
            var device = target as Device;
            if (null != device)
            {
                // A device is blocked when its parent project is an extensible group or when the
                // parent or the device itself has a sizer connection.
                var parent = libraryGraph.GetParent<Project>(device);
                var isExtensibleGroup = parent is ExtensibleGroup;
                var containsSizeConnection = libraryGraph.GetAllConnections(parent, "Sizer").Any();
                var isPartOfSizeConnection = libraryGraph.GetAllConnections(device, "Sizer").Any();
                if (isExtensibleGroup || containsSizeConnection || isPartOfSizeConnection)
                {
                    return false;
                }
            }

            var project = target as Project;
            if (null != project)
            {
                var containsSizeConnection = libraryGraph.GetAllConnections(project, "Sizer").Any();
                if (containsSizeConnection)
                {
                    return false;
                }
            }

            // Any other Identifiable passes; null or a non-Identifiable parameter fails.
            return null != target;
        }

        /// <summary>
        /// The cast expects the clone to be an ISolutionGraph and throws otherwise; the clone is
        /// repaired before it is returned.
        /// </summary>
        private static IGraph CloneGraph(IGraph graph)
        {
            var solutionGraph = (ISolutionGraph)graph.Clone();
            CloneGraphHelper.RepairGraphAfterClone(solutionGraph);

            return solutionGraph;
        }

        public override void Execute(object parameter)
        {
            var selectedObject = parameter as Identifiable;

            var cb = GetClipboardData(selectedObject);
            // The clipboard receives a sequence holding this single wrapper.
            Clipboard.SetData( new[] { cb }.AsEnumerable<ClipboardGraphWrapper>() );
            CommandService.RaiseContextChanged();
        }

        /// <summary>
        /// Prepares a clipboard wrapper for the library object
        /// </summary>
        private ClipboardGraphWrapper GetClipboardData(Identifiable selectedObject)
        {
            var libraryGraph = ServiceLocator.GetInstance<ILibraryService>().GetLibrarySolutionGraph();
            var clonedGraph = CloneGraph(libraryGraph.CreateSubGraphFromOutgoingEdges(selectedObject));
            var devices = clonedGraph.Nodes.OfType<Device>().ToList();
            IEnumerable<string> versions;
            // Without devices, versions are read from the extensible groups instead.
            if (devices.Any())
            {
                versions = devices.Select(d => d.GetProperty("LibraryVersion") as string);
            }
            else
            {
                versions = clonedGraph.Nodes.OfType<ExtensibleGroup>().ToList().Select(d => d.GetProperty("LibraryVersion") as string);
            }

            // Null versions are skipped and the lowest version wins: "2.1" and "1.4" give 1.4.
            // Version.Parse throws on a string that is not a version.
            var version = versions.Where(v => v != null).Select(Version.Parse).OrderBy(k => k).FirstOrDefault();
            // Only devices lose the property; extensible groups keep theirs in the clone.
            foreach (var libraryDevice in devices)
            {
                libraryDevice.RemoveProperty("LibraryVersion");
            }

            return new ClipboardGraphWrapper(clonedGraph)
            {
                Version = version?.ToString(),
                SourceRootId = selectedObject.Id,
                SourceContextId = "Library"
        };
        }
    }
}
