/*
 * Library tree node for a project. GetChildren lists its sorted children as nested project and
 * device view models whose Parent is this node. CanReceiveData decides which drags may be dropped
 * on it, and ReceiveData applies them. A drop tagged "Library" moves an item inside the library:
 * its outgoing-edge subgraph is cloned, the item is removed and the copy is re-added under this
 * project. A drop tagged "Navigation" adds the item to the library with this project as target.
 * RefreshSortName builds the sort key from a device connected into the project, if there is one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Windows.DragAndDrop;

namespace Cyravex.SelectionTool.Product.Library.ViewModels
{
    public class ProjectViewModel : LibraryItemViewModel, IDataReceiver
    {
        private readonly IProjectTreeSortService _projectTreeSortService;
        private readonly INavigationObjectFactory _navigationObjectFactory;

        public ProjectViewModel(ISolutionGraph solutionGraph, IProductService productService, ILocaleAppComponent localeAppComponent, ITextAppComponent textAppComponent, ILibraryService libraryService, Project project, IProjectTreeSortService projectTreeSortService, INavigationObjectFactory navigationObjectFactory, IDialogService dialogService, IKeyboardService keyboardService)
            : base(solutionGraph, productService, localeAppComponent, textAppComponent, libraryService, dialogService, keyboardService, project)
        {
            _projectTreeSortService = projectTreeSortService;
            _navigationObjectFactory = navigationObjectFactory;
        }

        public override bool CanBeCollapsed
        {
            get { return true; }
        }

        /// <summary>
        /// Only direct children are included, filtered from Children by type.
        /// </summary>
        public IEnumerable<DeviceViewModel> Devices => Children.OfType<DeviceViewModel>();

        /// <summary>
        /// A hard cast, so it throws if Item is not a Project.
        /// </summary>
        public Project Project => (Project) Item;

        public bool CanReceiveData(ReceiverData data)
        {
            // A node whose item is an ExtensibleGroup accepts no drops at all, whatever the data.
            if (Item is ExtensibleGroup)
            {
                return false;
            }

            // As in MasterViewModel, only the first Datas entry counts, and null, empty or
            // mistyped data is rejected.
            if (data?.Datas?.FirstOrDefault() is not Tuple<Identifiable, string> selection)
            {
                return false;
            }

            switch (selection.Item2)
            {
                case "Library":
                {
                    // Dropping a node onto itself is refused.
                    if (selection.Item1 == Item)
                    {
                        return false;
                    }

                    // Items that have any ExtensibleGroup ancestor in the graph cannot be moved by
                    // a library drag.
                    if (HasExtensibleGroupAsParent(selection.Item1))
                    {
                        return false;
                    }

                    switch (selection.Item1)
                    {
                        case Device _:
                        // A project is accepted only if it is neither this node's item nor an
                        // ancestor's item. Example: dragging project A onto its child B calls
                        // IsParent(B, A), which finds A one step up, so the drop is refused.
                        case Project _ when !IsParent(this, selection.Item1):
                        // Projekt kann nicht auf eins seiner Summenstationen verschoben werden
                            return true;
                        default:
                            return false;
                    }
                }
                // Navigation drops of a device or project need no ancestry check, because they add
                // the item to the library rather than moving an existing library node.
                case "Navigation" when selection.Item1 is Device or Cyravex.Business.SelectionTool.Model.Project:
                    return true;
                default:
                    return false;
            }
        }

        #region Child loading methods

        protected override IEnumerable<LibraryItemViewModel> GetChildren()
        {
            // Children are resolved through the navigation object of this project and ordered by
            // the sort service; unsupported kinds are removed via the null filter.
            var projectNav = _navigationObjectFactory.Create(Project);
            return _projectTreeSortService.GetSortedChildren(SolutionGraph, projectNav)
                .Select(GetViewModel)
                .Where(c => c != null)
                .ToList();
        }

        /// <summary>
        /// Unlike MasterViewModel.GetViewModel, Parent is set so IsParent can walk upward, and
        /// Refresh is not called at creation.
        /// </summary>
        private LibraryItemViewModel GetViewModel(IProjectNavigationObject navObj)
        {
            if (navObj is IProjectNavigationProject projectNav)
            {
                return new ProjectViewModel(SolutionGraph, ProductService, LocaleAppComponent, TextAppComponent, LibraryService, projectNav.Project, _projectTreeSortService, _navigationObjectFactory, DialogService, KeyboardService)
                {
                    Parent = this,
                };
            }

            if (navObj is IProjectNavigationDevice deviceNav)
            {
                return new DeviceViewModel(SolutionGraph, ProductService, LocaleAppComponent, TextAppComponent, LibraryService, DialogService, KeyboardService, deviceNav.Device)
                {
                    Parent = this,
                };
            }

            return null;
        }

        #endregion

        private bool HasExtensibleGroupAsParent(Identifiable item)
        {
            // True if any ExtensibleGroup appears among the item's parents in the solution graph.
            var parents = SolutionGraph.GetParents<ExtensibleGroup>(item);
            return parents.Any();
        }

        /// <summary>
        /// The walk starts at the node itself, so it also returns true when potentialParent is the
        /// node's own item. It ends at the first node whose Parent is null.
        /// </summary>
        private bool IsParent(LibraryItemViewModel item, Identifiable potentialParent)
        {
            var current = item;
            while (true)
            {
                if (current.Item == potentialParent)
                {
                    return true;
                }

                if (current.Parent == null)
                {
                    break;
                }

                current = current.Parent;
            }

            return false;
        }

        public void ReceiveData(ReceiverData data)
        {
            if (!CanReceiveData(data))
            {
                return;
            }

            // The cast cannot fail here because CanReceiveData has already verified the entry
            // type.
            var selection = (Tuple<Identifiable, string>) data.Datas.First();
            switch (selection.Item2)
            {
                case "Library":
                    {
                        var graph = LibraryService.GetLibrarySolutionGraph();
                        // The subgraph is taken and cloned before Remove, so the item's outgoing
                        // structure is captured while it is still in the library graph. Both casts
                        // throw if the returned objects lack those interfaces.
                        var sub = (ISolutionGraph) ((ICloneable) graph.CreateSubGraphFromOutgoingEdges(selection.Item1)).Clone();
                        LibraryService.Remove(selection.Item1);
                        // The copied subgraph is re-attached under this node's item, which
                        // completes the move.
                        LibraryService.AddSubGraph(sub, Item);
                        break;
                    }
                case "Navigation":
                    // Target is set to this project, so the dropped item is added beneath it
                    // rather than at the library root.
                    new AddToLibraryCommand { Target = Project }.Execute(selection.Item1);
                    break;
            }
        }

        protected override void RefreshSortName()
        {
            // Only incoming connections whose source is a Device are considered, and the first one
            // is used.
            var incomingConnection = SolutionGraph.GetDirectIncomingConnections(Project, conn => conn.Source is Device)
                .FirstOrDefault();

            if (incomingConnection == null)
            {
                // With no connected device, the key is SortPriority, the separator and the name,
                // for example priority 2 and name "Pump" give "2#####Pump".
                SortName = SortPriority + "#####" + Name;
                return;
            }

            if (incomingConnection.Source is not Device device)
            {
                SortName = SortPriority + "#####" + Name;
                return;
            }

            // With a feeding device, the key uses the device's name and Id plus SortEnding instead
            // of the project's own name.
            SortName = SortPriority + "#####" + device.Name + device.Id + SortEnding;
        }
    }
}
