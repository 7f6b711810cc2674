/*
 * Copies an item from the library solution graph into the current solution. CanExecuteInternal
 * turns away parameters that are not Identifiable, items whose parent projects in the library
 * graph have "Sizer" connections, and items that fail the tree and permission paste checks, which
 * also cover the devices under the item. ExecuteInternal takes the subgraph of the item's outgoing
 * edges and any connected sizer subgraph, converts each one through LibraryGraphConverter, and
 * passes the copies to the insert strategy. A sizer identifier is added to the library connection
 * before conversion and removed on each return path. OnInserted then notifies the project tree and
 * selects the first inserted project, or else the first inserted device.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Graph;
using Cyravex.Plugin;
using Cyravex.Transaction;
using Cyravex.Windows.Prism.Popup;
using Unity;
using IGraph = Cyravex.Graph.IGraph;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
	public class LibraryCreateInSolutionCommand : BusinessCommand
	{
		private readonly IInsertStrategy _insertStrategy;

		private readonly ILibraryService _libraryService;

		private readonly IProjectTreeItemConverter _projectTreeItemConverter;

		private readonly IProjectTreeNotifier _projectTreeNotifier;

		private readonly IPopupService _popupService;

		/// <summary>
		/// Passes null for every dependency, so each one is resolved from ServiceLocator.
		/// </summary>
		public LibraryCreateInSolutionCommand()
			: this((IProjectTreeItemConverter)null, (ILibraryService)null, (IProjectTreeNotifier)null, (IInsertStrategy)null, (IPopupService)null)
		{
		}

		/// <summary>
		/// Any argument that is null is resolved from ServiceLocator instead, so a caller can
		/// supply any subset of the dependencies.
		/// </summary>
		public LibraryCreateInSolutionCommand(IProjectTreeItemConverter projectTreeItemConverter, ILibraryService libraryService, IProjectTreeNotifier projectTreeNotifier, IInsertStrategy insertStrategy, IPopupService popupService)
		{
			_projectTreeItemConverter = projectTreeItemConverter ?? ServiceLocator.GetInstance<IProjectTreeItemConverter>();
			_libraryService = libraryService ?? ServiceLocator.GetInstance<ILibraryService>();
			_projectTreeNotifier = projectTreeNotifier ?? ServiceLocator.GetInstance<IProjectTreeNotifier>();
			_insertStrategy = insertStrategy ?? ServiceLocator.GetInstance<IInsertStrategy>();
			_popupService = popupService ?? ServiceLocator.GetInstance<IPopupService>();
		}

		protected override string CommandActionContext
		{
			get
			{
                return "CreateInSolution";
			}
		}

		/// <summary>
		/// When set, this replaces the target that the insert strategy would pick, both in the
		/// execute check and in ExecuteInternal.
		/// </summary>
		public Project Target { get; set; }

		protected override void ActionAfterTransactionContextAction()
		{
		}

		protected override bool CanExecuteInternal(object parameter)
		{
            if (!(parameter is Identifiable identifiable))
            {
                return false;
            }

            // The target is used only for the paste checks below; the insert strategy's own
            // CanInsert gets the item itself.
            object target = Target ?? _insertStrategy.GetTarget(identifiable);

            IEnumerable<Identifiable> identifiables = new[] { identifiable };

            ILibraryService libraryService = ServiceLocator.GetInstance<ILibraryService>();
            // The Sizer check looks up the item's parent projects in the library graph, not in the
            // current solution.
            ISolutionGraph graph = libraryService.GetLibrarySolutionGraph();

            // Check for Sizer components
            if (graph.GetParents<Project>(identifiable).ToList().SelectMany(p => ConnectionHelper.GetAllConnections(graph, p, "Sizer")).Any())
            {
                return false;
            }

            // Add the library devices to the permission check to identify trouble makers as early as possible.
            if (!(identifiable is ExtensibleGroup))
            {
                var devices = ExtractDevicesFromLibrary(identifiable);
                // Distinct keeps each item once if the parameter itself is among the extracted
                // devices.
                identifiables = identifiables.Concat(devices).Distinct();
            }

            if (!CanPaste(target, identifiables))
            {
                return false;
            }

            return _insertStrategy.CanInsert(identifiable);
        }

        /// <summary>
        /// The parameter is the insert target. If it has no parent group, the method returns true
        /// without any check. Otherwise the tree modifier must accept all items, and then each
        /// Device and each ExtensibleGroup must grant paste into the converted group. The first
        /// refusal returns false.
        /// </summary>
        private bool CanPaste(object parameter, IEnumerable<Identifiable> identifiables)
        {
            var target = CommandHelper.FindParentGroup(SolutionGraph, parameter as Identifiable);
            if (target != null)
            {
                var projectTreeTarget = target as ExtensibleGroup;
                if (!GetTreeModifierForProject(projectTreeTarget).CanPaste(CommandHelper.ConvertProjectTreeItemsFromCommandParameter(identifiables, _projectTreeItemConverter)))
                {
                    return false;
                }

                var projectTreeGroup = (IProjectTreeGroup)_projectTreeItemConverter.Convert(target);
                var items = identifiables.ToList();

                foreach (var device in items.OfType<Device>())
                {
                    if (!GetDevicePermission(device).CanPaste(projectTreeGroup))
                    {
                        return false;
                    }
                }

                foreach (var extensibleGroup in items.OfType<ExtensibleGroup>())
                {
                    if (!GetExtensibleGroupPermission(extensibleGroup).CanPaste(projectTreeGroup))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Execution uses the same rules as CanExecute, so an Identifiable parameter is required
        /// before the cast in ExecuteInternal.
        /// </summary>
        protected override bool CheckExecuteParameter(object parameter)
		{
			return CanExecuteInternal(parameter);
		}

		protected override CommandResult ExecuteInternal(object parameter)
		{
			var identifiable = (Identifiable)parameter;
			var libraryGraph = _libraryService.GetLibrarySolutionGraph();

			var subGraph = libraryGraph.CreateSubGraphFromOutgoingEdges(identifiable);
			// This is null when no sizer is connected to the subgraph, and every sizer step below
			// depends on that.
			var subGraphSizer = SizerGraphHelper.GetConnectedSizerSubGraph(libraryGraph, subGraph);

		    // Workaround for sizer files, otherwise sizer is not recognized ad business rules are not executed. This is a workaround due
            // to the fact that we createa a subgraph and cannot set an aggregation type.
		    if (subGraphSizer != null)
		    {
		        // This changes the connection in the library graph itself, so each later return
		        // path must remove the identifier again.
		        var connection = SizerGraphHelper.GetConnection(libraryGraph, subGraph, subGraphSizer);
                SizerGraphHelper.AddSizerIdentifier(connection.Target, connection.Source);
		    }

		    var target = Target ?? _insertStrategy.GetTarget(parameter);

            // Returns null when the converter asks for a rollback. The library connection is then
            // restored before the rollback result is returned.
            var subGraphCopy = CopyGraph(parameter, subGraph);

            if (subGraphCopy == null)
            {
                if (subGraphSizer != null)
                {
                    var libraryConnection = SizerGraphHelper.GetConnection(libraryGraph, subGraph, subGraphSizer);
                    SizerGraphHelper.RemoveSizerIdentifier(libraryConnection.Target, libraryConnection.Source);
                }

                return new CommandResult {Rollback = true};
            }

		    // The main copy goes first and the sizer copy, if any, is appended, so both are
		    // inserted in one call.
		    var graphs = new List<IGraph>
		    {
		        subGraphCopy
		    };

		    if (subGraphSizer != null)
		    {
                var subGraphSizerCopy = CopyGraph(parameter, subGraphSizer);
                if (subGraphSizerCopy == null)
                {
                    var libraryConnection = SizerGraphHelper.GetConnection(libraryGraph, subGraph, subGraphSizer);
                    SizerGraphHelper.RemoveSizerIdentifier(libraryConnection.Target, libraryConnection.Source);
                    return new CommandResult {Rollback = true};
                }

                graphs.Add(subGraphSizerCopy);
            }

            // ToList enumerates the insert once, so OnInserted and the statistics see the same
            // objects.
            var insertedObjects = _insertStrategy.Insert(graphs, target).ToList();
		    if (subGraphSizer != null)
		    {
		        // After the insert, a sizer connection is added to the solution graph and its
		        // identifier is cleared. The library connection's identifier is also removed,
		        // which leaves the library graph as it was before.
		        var connection = SizerGraphHelper.AddSizerConnection(SolutionGraph);
		        SizerGraphHelper.RemoveSizerIdentifier(connection.Target, connection.Source);

                var reConnection = SizerGraphHelper.GetConnection(libraryGraph, subGraph, subGraphSizer);
                SizerGraphHelper.RemoveSizerIdentifier(reConnection.Target, reConnection.Source);
            }

            OnInserted(insertedObjects, target);

            //Add statistics collection for inserted AV components
            var insertedItemsCount = insertedObjects.OfType<ISolutionGraph>()
                .SelectMany(g => g.GetIdentifiables<Device>())
                .GroupBy(d => d.DeviceTypeId)
                .ToDictionary(g => g.Key, g => g.Count().ToString(CultureInfo.InvariantCulture));

            // The recorded dictionary maps each DeviceTypeId to its count as an invariant-culture
            // string, e.g. three inserted devices of one type give "3".
            StatisticsService.RecordAsync(Cyravex.Business.GlobalConstants.StatisticsEventIds.InsertAvComponentInSolutionFromPickList, insertedItemsCount);
            
            // The transaction context is named "CreateInSolution", and the whole solution is
            // passed as the fact.
            return new CommandResult
		    {
                TransactionContext = new TransactionContext(CommandActionContext), 
                Facts = new List<object> { SolutionGraph.GetSolution() }
            };
		}

		/// <summary>
		/// Picks the lowest LibraryVersion among the subgraph's devices. Version compares
		/// numerically, so "1.10" and "2.1" give "1.10". Version.Parse throws on a malformed value.
		/// If no device has the property, the version of an ExtensibleGroup parameter is used.
		/// Returns null when the converter sets Rollback; otherwise it returns a new graph built
		/// from the converted prototype.
		/// </summary>
		private IGraph CopyGraph(object parameter, ISolutionGraph subgraph)
		{
            var libraryVersion = subgraph.GetIdentifiables<Device>().Select(d => d.GetProperty("LibraryVersion") as string)
                .Where(v => v != null)
                .Select(Version.Parse)
                .OrderBy(k => k)
                .FirstOrDefault()
                ?.ToString();

		    if (libraryVersion == null && parameter is ExtensibleGroup extensibleGroup)
		    {
			    libraryVersion = extensibleGroup.GetProperty("LibraryVersion") as string;
		    }

            var libraryGraphConverter = new LibraryGraphConverter(libraryVersion, _popupService);
			libraryGraphConverter.Convert(subgraph, (Identifiable)parameter);

			if (libraryGraphConverter.Rollback)
			{
                return null;
			}

            var factory = new SolutionGraphFactory();
            return factory.CreateGraphFromPrototype(libraryGraphConverter.ConvertedGraph);
        }

        /// <summary>
        /// Returns the devices in the subgraph of the item's outgoing edges in the library graph,
        /// for the permission check.
        /// </summary>
        private IEnumerable<Device> ExtractDevicesFromLibrary(Identifiable identifiable)
        {
            var devices = _libraryService.GetLibrarySolutionGraph()
                .CreateSubGraphFromOutgoingEdges(identifiable)
                .GetIdentifiables<Device>()
                .ToList();
            return devices;
        }

        /// <summary>
        /// The project tree is notified only when the target has a parent group. Selection runs
        /// whether or not it does.
        /// </summary>
        protected virtual void OnInserted(IEnumerable<object> insertedObjects, object target)
        {
            List<object> insertedObjectsList = insertedObjects.ToList();

            var targetProject = CommandHelper.FindParentGroup(SolutionGraph, target as Identifiable);
            if (targetProject != null)
            {
                // This covers both loose inserted identifiables and every identifiable inside
                // inserted graphs.
                var insertedProjectTreeItems =
                    insertedObjectsList.OfType<Identifiable>()
                        .Concat(insertedObjectsList.OfType<ISolutionGraph>()
                            .SelectMany(g => g.GetIdentifiables()));
                var projectTreeItems = CommandHelper.ConvertProjectTreeItemsFromCommandParameter(insertedProjectTreeItems, _projectTreeItemConverter);
                var projectTreeItemsList = projectTreeItems.ToList();
                var emptyList = Enumerable.Empty<object>();
                _projectTreeNotifier.NotifyPaste(projectTreeItemsList, targetProject, emptyList);
            }

            var insertedCollection = insertedObjectsList.OfType<ISolutionGraph>()
                                                         .ToList();

            var insertedProjects = insertedCollection.SelectMany(g => g.GetIdentifiables<Project>()).ToList();

            // A project takes precedence: the return skips device selection, and only the first
            // project or device is selected.
            if (insertedProjects.Any())
            {
                StateMachineClientBusiness.SelectProject(insertedProjects.First());
                return;
            }
            var insertedDevices = insertedCollection.SelectMany(g => g.GetIdentifiables<Device>()).ToList();

            if (insertedDevices.Any())
            {
                StateMachineClientBusiness.SelectDevice(insertedDevices.First());
            }
        }
    }
}
