/*
 * View model for a project-tree node backed by an extensible group. The constructor resolves the
 * group's type and a read-only plugin accessor once, and the other members reuse both. The context
 * menu lists the plugin commands supplied by the group type first, then a fixed set of edit, sort,
 * export and library entries. Drops are accepted only when the node is a drop candidate and its
 * modifier allows the move. Refresh subscribes to rule-state changes and Reset unsubscribes, and
 * each matching change re-raises Icon.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base;
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.ComponentModel;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model;
using Cyravex.Windows.DragAndDrop;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel
{
    class ExtensibleGroupViewModel : ProjectViewModel
    {
        /// <summary>
        /// Kept with its concrete type so that ExtensibleGroup and Icon can be read without casting
        /// the base's NavigationObject.
        /// </summary>
        private readonly ProjectNavigationExtensibleGroup _navigationObject;
        private readonly IKeyboardService _keyboardService;
        /// <summary>
        /// Resolved once from the repository and reused on every menu build, so a later change of
        /// group type is not picked up by this instance.
        /// </summary>
        private readonly ExtensibleGroupType _groupType;
        /// <summary>
        /// Read-only view of the group in the plugin graph. Its Id is matched against rule-state
        /// events, and it is passed to every plugin command.
        /// </summary>
        private readonly IReadOnlyExtensibleGroup _groupAccessor;

        public ExtensibleGroupViewModel(IProjectTreeSortService sortService, ISolutionGraph graph,
            ProjectNavigationExtensibleGroup navigationObject, IProjectNavigationServices projectNavigationServices,
            IKeyboardService keyboardService, IPopupService popupService, ItemViewModelBase parent,
            INavigationViewModelFactory navigationViewModelFactory, IChangeTrackingService changeTrackingService)
            : base(sortService, graph, navigationObject, projectNavigationServices, keyboardService, popupService,
                parent, navigationViewModelFactory, changeTrackingService)
        {
            _navigationObject = navigationObject;
            _keyboardService = keyboardService;

            var extensibleGroupRepo = ProjectNavigationServices.ExtensibleGroupRepository;
            _groupType = extensibleGroupRepo.GetGroupType(_navigationObject.ExtensibleGroup);

            var accessorFactory = ProjectNavigationServices.PluginGraphAccessorFactory;
            _groupAccessor = accessorFactory.CreateAccessor<IReadOnlyExtensibleGroup>(_navigationObject.ExtensibleGroup);
        }

        public override IconSource Icon
        {
            // A new wrapper is built on each read, so raising a change for Icon makes bindings
            // fetch the navigation object's current icon.
            get { return new DynamicIconSource(_navigationObject.Icon); }
        }

        public override bool CanReceiveData(ReceiverData data)
        {
            // The drop-candidate check comes first and short-circuits, so the modifier is only
            // asked about data that may land on this group.
            if (!IsDropCandidate(data, _navigationObject.ExtensibleGroup))
            {
                return false;
            }

            return NavigationObject.Modifier.CanMove(data.Datas, data.InsertPosition);
        }

        /// <summary>
        /// Binds each plugin command to this group's accessor, so it acts on this group and not on
        /// the whole graph.
        /// </summary>
        private static ContextMenuCommandViewModel Convert(IProjectTreeCommand cmd, IReadOnlyExtensibleGroup groupAccessor)
        {
            return new PluginContextMenuCommand(cmd, groupAccessor);
        }

        /// <summary>
        /// A lazy iterator: every enumeration builds a fresh read-only plugin graph and new command
        /// instances.
        /// </summary>
        protected override IEnumerable<ContextMenuCommandViewModel> GetContextMenuCommands()
        {
            var pluginGraph = ProjectNavigationServices.PluginGraphAccessorFactory.CreateReadOnlyGraph();
            var subTree = _groupType.GetProjectSubTree(_groupAccessor, pluginGraph);

            // A null subtree means the group type supplies no commands, so the menu starts
            // directly with Cut.
            if (subTree != null)
            {
                // Only commands flagged for the project view context menu are kept. ToList runs
                // the query once, so the Any check below sees the same converted instances that
                // were yielded.
                var pluginCommands = subTree.Items.OfType<IProjectTreeCommand>()
                    .Where(cmd => cmd.Locations.HasFlag(CommandLocations.ProjectViewContextMenu))
                    .Select(it => Convert(it, _groupAccessor))
                    .ToList();

                foreach (var c in pluginCommands)
                {
                    yield return c;
                }

                // The separator appears only after at least one plugin command, so the menu never
                // opens with a separator.
                if (pluginCommands.Any())
                {
                    yield return ContextMenuCommandViewModel.Separator;
                };
            }

            yield return new ContextMenuCommandViewModel("NAVI.SN.Cut", new CutCommand(), Project, new SvgIconSource("Cut_Black"), _keyboardService);
            yield return new ContextMenuCommandViewModel("NAVI.SN.Copy", new CopyCommand(), Project, new SvgIconSource("Copy_Black"), _keyboardService);
            yield return new ContextMenuCommandViewModel("NAVI.SN.Paste", new PasteCommand(), Project, new SvgIconSource("Paste_Black"), _keyboardService);
            yield return new ContextMenuCommandViewModel("NAVI.SN.Delete", new RemoveCommand(), Project, new SvgIconSource("TrashCan_Black"), _keyboardService);
            // The rename entry only switches IsEditing on, which seeds EditingName with the
            // current name. Unlike the other entries, it has a null parameter and no keyboard
            // service.
            yield return new ContextMenuCommandViewModel("NAVI.SN.10", new DelegateCommand(() =>
            {
                IsEditing = true;
            }), null, new SvgIconSource("Edit_Black"));

            var sortCommand = new ResetAutomaticSortingCommand();
            // CanExecute is checked while the menu is enumerated, so the sort entry and its
            // separator appear only if automatic sorting can be reset at that moment.
            if (sortCommand.CanExecute(Project))
            {
                yield return ContextMenuCommandViewModel.Separator;
                yield return new ContextMenuCommandViewModel("Navigation.SortAutomatically", sortCommand, Project, new SvgIconSource("SortDesc_Black"), _keyboardService);
            }

            yield return ContextMenuCommandViewModel.Separator;
            yield return new ContextMenuCommandViewModel("MB.PM.TiaPortalExport", new TiaPortalOpennessExportCommand(), Project, new SvgIconSource("Export_Black"), _keyboardService);

            yield return ContextMenuCommandViewModel.Separator;
            yield return new ContextMenuCommandViewModel("NAVI.SN.AddToLibrary", new AddToLibraryCommand(), Project, new SvgIconSource("Library_Black"), _keyboardService);
        }

        public override void Refresh()
        {
            base.Refresh();

            RaisePropertyChanged(nameof(Icon));

            // Removing before adding keeps repeated Refresh calls from stacking duplicate handlers
            // on the receiver.
            ProjectNavigationServices.ViolationReceiver.RuleStateChanged -= OnRuleStateChanged;
            ProjectNavigationServices.ViolationReceiver.RuleStateChanged += OnRuleStateChanged;
        }

        private void OnRuleStateChanged(object sender, RuleStateChangedEventArgs e)
        {
            // Only rule changes that list this group's id cause an icon update, so unrelated
            // violations do not redraw every group.
            if (e.AffectedIds.Contains(_groupAccessor.Id))
            {
                RaisePropertyChanged(nameof(Icon));
            }
        }

        public override void Reset()
        {
            // Detached before the base reset, so a discarded node stops receiving rule-state
            // events.
            ProjectNavigationServices.ViolationReceiver.RuleStateChanged -= OnRuleStateChanged;

            base.Reset();
        }
    }
}
