/*
 * Presents a Solution as the always-expanded root of the project navigation tree. The constructor
 * wraps the solution in a ProjectNavigationProject whose modifier is a DefaultTreeModifier built
 * from the navigation services' converter and notifier, so tree moves are reported through that
 * notifier. Children come from the sort service, minus article containers and invisible items, and
 * each is wrapped by the navigation view-model factory. The context menu offers solution-level
 * commands, each bound to the Solution.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.DragAndDrop;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model;
using Cyravex.Windows.DragAndDrop;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel
{
    class SolutionViewModel : ProjectViewModel
    {
        /// <summary>
        /// Kept so that child view models created in GetChildren receive the same services this
        /// root was given.
        /// </summary>
        private readonly IProjectTreeSortService _sortService;
        private readonly IKeyboardService _keyboardService;
        private readonly IPopupService _popupService;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly INavigationViewModelFactory _factory;

        public SolutionViewModel(IProjectTreeSortService sortService, ISolutionGraph graph, Solution solution, IProjectNavigationServices projectNavigationServices, IKeyboardService keyboardService, IPopupService popupService, IChangeTrackingService changeTrackingService)
            : base(sortService, graph, new ProjectNavigationProject(graph, solution, new DefaultTreeModifier(projectNavigationServices.ProjectTreeItemConverter, projectNavigationServices.ProjectTreeNotifier)), projectNavigationServices, keyboardService, popupService, null, projectNavigationServices.NavigationViewModelFactory, changeTrackingService)
        {
            _sortService = sortService;
            _keyboardService = keyboardService;
            _popupService = popupService;
            _changeTrackingService = changeTrackingService;
            _factory = projectNavigationServices.NavigationViewModelFactory;
        }

        /// <summary>
        /// A new icon source is created on each read.
        /// </summary>
        public override IconSource Icon => new SvgIconSource("Project_Black");

        /// <summary>
        /// Null if the wrapped project is not a Solution.
        /// </summary>
        public Solution Solution => Project as Solution;

        /// <summary>
        /// Drops are accepted only on ItemViewModelBase targets. A Solution target accepts only
        /// InsertPositions.Undefined, so nothing can be placed before or after the root; other
        /// items accept every position.
        /// </summary>
        public override bool CanReceiveData(ReceiverData data)
        {
            var item = data.DropTarget as ItemViewModelBase;
            if (item == null)
            {
                return false;
            }
            var identifiable = item.GetIdentifiable();
            return !(identifiable is Solution) || data.InsertPosition == InsertPositions.Undefined;
        }

        /// <summary>
        /// Always reads true. Setting false is ignored without notification; setting true only
        /// raises PropertyChanged.
        /// </summary>
        public override bool IsExpanded
        {
            get => true;
            set
            {
                if (!value)
                {
                    return;
                }
                OnPropertyChanged("IsExpanded");
            }
        }

        /// <summary>
        /// Filtering keeps the sort service's order. Visibility is checked against the graph
        /// argument, while each child view model is created with the Graph property.
        /// </summary>
        protected override IEnumerable<ItemViewModelBase> GetChildren(ISolutionGraph graph, IProjectNavigationObject navigationObject)
        {
            return _sortService.GetSortedChildren(graph, navigationObject)
                .Where(c => !(c.Identifiable is ArticleContainer))
                .Where(c => c.IsVisible(graph))
                .Select(child => _factory.Create(child, Graph, _sortService, ProjectNavigationServices, _keyboardService, _popupService, this, _changeTrackingService));
        }

        /// <summary>
        /// Built lazily with yield, so every enumeration creates new command instances.
        /// </summary>
        protected override IEnumerable<ContextMenuCommandViewModel> GetContextMenuCommands()
        {
            yield return new ContextMenuCommandViewModel("NAVI.SN.NewProject", new CreateProjectCommand(), Solution, new SvgIconSource("AddFolder_Black"), _keyboardService);
            yield return ContextMenuCommandViewModel.Separator;
            yield return new ContextMenuCommandViewModel("NAVI.SN.Paste", new PasteCommand(), Solution, new SvgIconSource("Paste_Black"), _keyboardService);
            var sortCommand = new ResetAutomaticSortingCommand();
            // The sort-reset entry and its separator appear only when the command can run for this
            // Solution at the time the menu is enumerated.
            if (sortCommand.CanExecute(Solution))
            {
                yield return ContextMenuCommandViewModel.Separator;
                yield return new ContextMenuCommandViewModel("Navigation.SortAutomatically", sortCommand, Solution, new SvgIconSource("SortDesc_Black"),
                    _keyboardService);
            }

            yield return ContextMenuCommandViewModel.Separator;
            yield return new ContextMenuCommandViewModel("Navigation.SolutionGraph.Migration", new ShowMigrationWizardCommand(), Solution, new SvgIconSource("Export_Black"), _keyboardService);

            yield return ContextMenuCommandViewModel.Separator;
            yield return new ContextMenuCommandViewModel("NAVI.SN.AddToLibrary", new AddToLibraryCommand(), Solution, new SvgIconSource("Library_Black"), _keyboardService);
        }
    }
}
