/*
 * Pastes clipboard content into the solution graph. CanExecuteInternal accepts two formats:
 * serialized graph wrappers, where the first root decides between a solution paste and a
 * target-based paste, or '#'-separated 'id;type' text that is checked against the current state.
 * ExecuteInternal deserializes each wrapper, converting library-sourced ones, and hands the graphs
 * to InsertStrategy. It then renames and resets the inserted roots by kind and picks the element
 * whose write time is updated. The pasted roots are kept in _insertedIdentifiableList.
 * ActionAfterTransactionContextAction, which runs after the transaction, uses that list to publish
 * them and to select the first pasted project or device.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.Services;
using Cyravex.Business;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.State;
using Cyravex.Transaction;
using Cyravex.Windows.Clipboard;
using Cyravex.Windows.Prism.Popup;
using IGraph = Cyravex.Graph.IGraph;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    public class PasteCommand : ClipboardCommand
    {
        /// <summary>
        /// Transaction context action used by the project, device and article branches of
        /// ExecuteInternal; the last branch replaces it with an empty string.
        /// </summary>
        private const string AccessoryPaste = "SGA.AccessoryPaste";
        /// <summary>
        /// SourceContextId value that marks wrappers copied from the library; such wrappers are
        /// converted in GetGraph and counted for statistics in ExecuteInternal.
        /// </summary>
        private const string LibraryContextId = "Library";

        /// <summary>
        /// Roots pasted by the last ExecuteInternal call; null until a paste gets that far, and
        /// read afterwards by message publishing and SetSelectionState.
        /// </summary>
        private IEnumerable<IIdentifiable<string>> _insertedIdentifiableList;

        public IEnumerable<IIdentifiable<string>> InsertedIdentifiableList => _insertedIdentifiableList;

        protected override string CommandActionContext => "Paste";

        protected override void ActionAfterTransactionContextAction()
        {
            // Relies on ExecuteInternal having filled _insertedIdentifiableList, which
            // SetSelectionState reads as well.
            Messenger.Publish(new ItemPastedMessage(this, _insertedIdentifiableList));

            SetSelectionState();
        }

        protected override bool CanExecuteInternal(object parameter)
        {
            if (!Clipboard.ExistsData)
            {
                return false;
            }

            // Pasting is only offered in a selection state or while waiting for project creation
            // input; the branches below use these two flags to narrow further.
            var state = StateMachineClientBusiness.GetCurrentState();
            var inSelectionState = state is SelectionState;
            var isProjectCreationState = state is BusinessWaitingForInputState;
            if (!inSelectionState && !isProjectCreationState)
            {
                return false;
            }

            // Reading or deserializing the clipboard may throw; any exception is logged at info
            // level and the command reports that it cannot execute.
            try
            {
                // Graph wrappers take precedence: when they are present, the text format below is
                // never consulted, even if the wrapper list is empty.
                var graphWrapper = Clipboard.GetDataList<ClipboardGraphWrapper>();
                if (graphWrapper != null)
                {
                    var graphWrapperList = graphWrapper.ToList();
                    if (!graphWrapperList.Any())
                    {
                        return false;
                    }

                    // Only the first wrapper's first root is inspected: a solution there allows
                    // the paste solely in the project creation state, whatever the other wrappers
                    // contain.
                    var rootNode = graphWrapperList.First().RootNodes.FirstOrDefault();
                    if (rootNode is Solution)
                    {
                        return isProjectCreationState;
                    }

                    // One root per wrapper; wrappers whose first root is not an Identifiable are
                    // dropped by OfType.
                    List<Identifiable> identifiables =
                        graphWrapperList
                            .Select(g => g.RootNodes.FirstOrDefault())
                            .OfType<Identifiable>()
                            .ToList();

                    // At least one target must accept the whole set; with an Identifiable
                    // parameter there is a single target, otherwise one per distinct
                    // InsertStrategy target.
                    if (!GetTargets(identifiables, parameter).Any(target => CanPaste(target, identifiables)))
                    {
                        return false;
                    }

                    return true;
                }

                // Fallback text format: entries are separated by '#' and each is 'id;type'. For
                // example, 'a1;Project#b2;Device' gives two pairs, with types Project and Device.
                string clipboardText = Clipboard.GetDataString();
                if (!string.IsNullOrEmpty(clipboardText))
                {
                    var list = GetIdObjectKvp(clipboardText).ToList();
                    if (!list.Any())
                    {
                        return false;
                    }

                    // In the project creation state only Folder and Solution are accepted;
                    // otherwise the state must be ProjectsSelectedState and every type must be
                    // Project, ExtensibleGroup or Device. One disallowed entry rejects the whole
                    // paste.
                    if (isProjectCreationState)
                    {
                        if (list.Any(objectToCopy => objectToCopy.Value != "Folder" && objectToCopy.Value != "Solution"))
                        {
                            return false;
                        }
                    }
                    else if (!(state is ProjectsSelectedState) || list.Any(objectToCopy => objectToCopy.Value != "Project" && objectToCopy.Value != "ExtensibleGroup" && objectToCopy.Value != "Device"))
                    {
                        return false;
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                GLog.Info(this, ex);
            }

            return false;
        }

        private bool CanPaste(object target, IReadOnlyCollection<Identifiable> identifiables)
        {
            // Targets that are not Identifiable, including null, are not checked here and count as
            // pasteable.
            Identifiable targetIdentifiable = target as Identifiable;
            if (targetIdentifiable == null)
            {
                return true;
            }

            // Three checks must all pass: the tree modifier for the target (cast to
            // ExtensibleGroup, so null for other targets), the child tree handler of the target's
            // enclosing ExtensibleGroup, and per-item permissions.
            if (!GetTreeModifierForProject(targetIdentifiable as ExtensibleGroup).CanPaste(CommandHelper.ConvertProjectTreeItemsFromCommandParameter(identifiables, ProjectTreeItemConverter)))
            {
                return false;
            }

            var parent = (IProjectTreeGroup)ProjectTreeItemConverter.Convert(targetIdentifiable);
            var extensibleGroup = SolutionGraph.GetParent<ExtensibleGroup>(targetIdentifiable);
            if (!GetExtensibleGroupChildTreeExecuteHandler(extensibleGroup, parent).CanPaste(CommandHelper.ConvertProjectTreeItemsFromCommandParameter(identifiables, ProjectTreeItemConverter)))
            {
                return false;
            }

            // Only devices and extensible groups are checked for permissions; a null permission
            // object does not block the paste, only an explicit false does.
            foreach (var identifiable in identifiables)
            {
                if (identifiable is Device or ExtensibleGroup)
                {
                    var permissions = identifiable is Device device ? (IIdentifiablePermission)GetDevicePermission(device) : identifiable is ExtensibleGroup extensibleGroup1 ? GetExtensibleGroupPermission(extensibleGroup1) : null;
                    if (permissions?.CanPaste(parent) == false)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        protected override bool CheckExecuteParameter(object parameter)
        {
            // Execution also requires graph wrappers, so a paste that CanExecute accepts from the
            // text format alone does not pass this check.
            return CanExecute(parameter) && Clipboard.GetDataList<ClipboardGraphWrapper>() != null;
        }

        /// <summary>
        /// Passes the names of the other children of the same type under the child's TParent
        /// ancestor to NameHelper.CreateName, with the localized APP.Copy text; the child is
        /// excluded, so its own current name is not counted among the siblings.
        /// </summary>
        private string CreateUniqueName<TParent, TChild>(TChild child)
            where TParent : Identifiable
            where TChild : Identifiable
        {
            var oldParent = SolutionGraph.GetParent<TParent>(child);
            var siblings = SolutionGraph.GetDirectChildren<TChild>(oldParent, false).Where(p => p != child).Select(p => p.Name);
            return NameHelper.CreateName(child.Name, TextAppComponent.GetText("APP.Copy"), siblings);
        }

        protected override CommandResult ExecuteInternal(object parameter)
        {
            // Each early exit in this method returns a result flagged Rollback instead of a
            // transaction context.
            IEnumerable<ClipboardGraphWrapper> graphWrapper = Clipboard.GetDataList<ClipboardGraphWrapper>();
            if (graphWrapper == null)
            {
                return new CommandResult { Rollback = true };
            }

            var wrappers = graphWrapper.ToArray();
            // GetGraph returns null when a library conversion is rolled back; such wrappers are
            // skipped, and the paste is abandoned only if none remain.
            var graphs = wrappers.Select(GetGraph).Where(g => g != null).ToArray();
            if (!graphs.Any())
            {
                return new CommandResult { Rollback = true };
            }

            // First Identifiable root of each graph; used to choose the branch below and, when the
            // parameter is not an Identifiable, to find the targets.
            var identifiables = graphs
                                .Select(g => g.GetRootNodesOfType<Identifiable>().FirstOrDefault())
                                .Where(i => i != null)
                                .ToArray();

            var targets = GetTargets(identifiables, parameter);
            // InsertStrategy places the graphs under the targets and returns what it inserted; if
            // nothing was inserted, the command ends with a rollback.
            var insertedGraphObjects = InsertStrategy.Insert(graphs, targets.ToArray()).ToArray();
            if (!insertedGraphObjects.Any())
            {
                return new CommandResult { Rollback = true };
            }

            IEnumerable<Identifiable> insertedConverted = Enumerable.Empty<Identifiable>();
            // Only inserted objects that are graphs contribute, each through its first root node.
            var insertedRoots = insertedGraphObjects.OfType<IGraph>().Select(g => g.RootNodes.FirstOrDefault()).ToArray();
            Identifiable target = null;

            var transactionContextAction = AccessoryPaste;
            // The branch depends on the roots: inserted roots that include both projects and
            // devices come first; otherwise the kind of the first clipboard root decides.
            var firstIdentifiable = identifiables.FirstOrDefault();
            // Mixed project and device roots are anchored at the solution. Devices and projects
            // get their network settings reset in this branch.
            if (insertedRoots.OfType<Project>().Any() && insertedRoots.OfType<Device>().Any())
            {
                //checking which graph group includes at least one project and one device
                var projects = insertedRoots.OfType<Project>().ToArray();
                var devices = insertedRoots.OfType<Device>().ToArray();
                target = SolutionGraph.GetSolution();

                // Each device gets a fresh write time, a name unique among the devices of its
                // project, and reset network properties; the projects below get the same
                // treatment.
                foreach (var device in devices)
                {
                    device.LastWriteTime = DateTime.Now;
                    device.Name = CreateUniqueName<Project, Device>(device);
                    BusinessCommandHelper.ResetAllNetworkProperties(SolutionGraph, device, out _);
                }

                foreach (var project in projects)
                {
                    project.LastWriteTime = DateTime.Now;
                    project.Name = CreateUniqueName<Project, Project>(project);
                    BusinessCommandHelper.ResetAllNetworkProperties(SolutionGraph, project, out _);
                }

                insertedConverted = devices.Concat<Identifiable>(projects);
            }
            else if (firstIdentifiable is Device or Article)
            {
                //Device Copy/Paste
                if (firstIdentifiable is Device)
                {
                    // Devices are renamed in name order, and each new name is written before the
                    // next call, so every later device sees the names already given to earlier
                    // ones.
                    var devices = insertedRoots.OfType<Device>().OrderBy(d => d.Name).ToArray();
                    //parent is needed for increasing last write time, the parent device can be inside the parent project or in case of library the first target
                    var parent = targets.FirstOrDefault() as Project ?? SolutionGraph.GetParent<Project>(devices.First());
                    // If no project is found, the target stays null and no parent write time is
                    // set.
                    if (parent != null)
                    {
                        parent.LastWriteTime = DateTime.Now;
                    }

                    target = parent;

                    foreach (var device in devices)
                    {
                        device.LastWriteTime = DateTime.Now;
                        device.Name = CreateUniqueName<Project, Device>(device);
                        BusinessCommandHelper.ResetAllNetworkProperties(SolutionGraph, device, out _);
                    }

                    insertedConverted = devices;
                }
                else
                {
                    //Article Copy/Paste
                    var articles = insertedRoots.OfType<Article>().ToArray();
                    insertedConverted = articles;
                    var first = articles.FirstOrDefault();
                    // The target is the device that contains the first pasted article.
                    target = SolutionGraph.GetParent<Device>(first);
                }
            }
            else if (firstIdentifiable is Project and not Solution)
            {
                var projects = insertedRoots.OfType<Project>().ToArray();
                foreach (var project in projects)
                {
                    project.LastWriteTime = DateTime.Now;
                    project.Name = CreateUniqueName<Project, Project>(project);
                    BusinessCommandHelper.ResetAllNetworkProperties(SolutionGraph, project, out _);
                }

                insertedConverted = projects;
                target = SolutionGraph.GetSolution();
            }
            else
            {
                // Other roots, such as solutions and groups, are passed on as inserted.
                insertedConverted = insertedRoots.OfType<Identifiable>().ToArray();
                // This branch leaves target null and gives the transaction context an empty action
                // name.
                transactionContextAction = string.Empty;
            }

            // Target is whatever element the chosen branch picked and may be null; it is also
            // returned as the command's fact.
            BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, target);
            _insertedIdentifiableList = insertedConverted.ToArray();
            // If any wrapper came from the library, the pasted devices, both direct ones and those
            // inside pasted projects, are counted per DeviceTypeId. For example, two devices of
            // type A and one of type B give {A: "2", B: "1"}.
            if (wrappers.Any(c => c.SourceContextId == LibraryContextId))
            {
                var devicesImported = _insertedIdentifiableList.OfType<Device>();
                var devicesImportedByProject = _insertedIdentifiableList
                    .OfType<Project>()
                    .SelectMany(
                        p => ProjectHelper.GetDevices(SolutionGraph, p, false));

                var devicesImportedGroupedByDevice = devicesImported
                    .Concat(devicesImportedByProject)
                    .GroupBy(d => d.DeviceTypeId)
                    .ToDictionary(
                        g => g.Key,
                        g => g.Count().ToString(CultureInfo.InvariantCulture));

                StatisticsService.RecordAsync(
                    StatisticsEventIds.DeviceImportFromLibrary,
                    devicesImportedGroupedByDevice,
                    null,
                    null);
            }

            // Both messages carry only the first inserted root and are bundled with the action
            // name into the returned transaction context.
            var created = new IdentifiableCreatedMessage(this, _insertedIdentifiableList.First());
            var removed = new IdentifiableRemovedMessage(this, _insertedIdentifiableList.First());
            var tc = new TransactionContext(transactionContextAction, created, removed);
            // Clipboard states from all wrappers are gathered, with a null States list treated as
            // empty, and forwarded to the tree notifier.
            var states = wrappers.SelectMany(d => d.States ?? Enumerable.Empty<object>()).ToArray();
            // The tree is notified once for each Identifiable target that has a parent group;
            // targets without one are skipped.
            foreach (var identifiable in targets.OfType<Identifiable>())
            {
                var parent = CommandHelper.FindParentGroup(SolutionGraph, identifiable);
                if (parent != null)
                {
                    ProjectTreeNotifier.NotifyPaste(CommandHelper.ConvertProjectTreeItemsFromCommandParameter(_insertedIdentifiableList, ProjectTreeItemConverter), parent, states);
                }
            }

            return new CommandResult
            {
                TransactionContext = tc,
                Facts = new[] { target }
            };
        }

        private IGraph GetGraph(ClipboardGraphWrapper wrapper)
        {
            // Non-library content, and library content without a source root id, is used as
            // deserialized.
            var graph = wrapper.DeserializeGraph();
            if (wrapper.SourceContextId != LibraryContextId)
            {
                return graph;
            }

            if (string.IsNullOrEmpty(wrapper.SourceRootId))
            {
                return graph;
            }

            var libraryService = ServiceLocator.GetInstance<ILibraryService>();
            var popupService = ServiceLocator.GetInstance<IPopupService>();
            // Library content is converted against its source object in the library solution
            // graph, using the wrapper's version and the popup service; a rolled-back conversion
            // yields null, which ExecuteInternal filters out.
            var sourceObject = libraryService.GetLibrarySolutionGraph().GetIdentifiable<Identifiable>(wrapper.SourceRootId);
            LibraryGraphConverter converter = new LibraryGraphConverter(wrapper.Version, popupService);
            converter.Convert(graph, sourceObject);
            if (converter.Rollback)
            {
                return null;
            }

            return converter.ConvertedGraph;
        }

        private IEnumerable<KeyValuePair<string, string>> GetIdObjectKvp(string text)
        {
            var list = new List<KeyValuePair<string, string>>();
            // Pieces that do not split into exactly two non-empty parts are ignored, such as
            // 'x;y;z', ';Device' or the empty piece left by a trailing '#'.
            var splittedText = text.Split('#');
            foreach (var splittedLine in splittedText)
            {
                var idType = splittedLine.Split(';');
                if (idType.Length == 2 && !string.IsNullOrEmpty(idType[0]) && !string.IsNullOrEmpty(idType[1]))
                {
                    list.Add(new KeyValuePair<string, string>(idType[0], idType[1]));
                }
            }

            return list;
        }

        private List<object> GetTargets(IEnumerable<Identifiable> identifiablesToPaste, object parameter)
        {
            // A concrete Identifiable parameter is the only target; otherwise InsertStrategy gives
            // a target for each item and duplicates are removed.
            if (parameter is Identifiable)
            {
                return new List<object> { parameter };
            }

            return identifiablesToPaste.Select(n => InsertStrategy.GetTarget(n)).Distinct().ToList();
        }

        private void SetSelectionState()
        {
            // A pasted project takes precedence over a device; if neither was pasted, the
            // selection is left unchanged.
            Project project = _insertedIdentifiableList.OfType<Project>().FirstOrDefault();
            if (project != null)
            {
                StateMachineClientBusiness.SelectProject(project);
            }
            else
            {
                Device device = _insertedIdentifiableList.OfType<Device>().FirstOrDefault();
                if (device != null)
                {
                    StateMachineClientBusiness.SelectDevice(device);
                }
            }
        }
    }
}
