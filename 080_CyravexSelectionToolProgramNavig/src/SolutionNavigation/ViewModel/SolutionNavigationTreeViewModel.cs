/*
 * Builds a tree of item view models from the solution graph and keeps its selection in step with a
 * business and an application state machine, in both directions. State callbacks (devices,
 * projects or module selected) select matching items and expand their ancestors. The two commands
 * change selection in the tree and then push it back to the business state machine through
 * SetBusinessStates. The change-tracking manager calls ObserverSubjectUpdated, and only the first
 * call after each Reset rebuilds the tree. Refresh subscribes to culture changes so that a
 * language switch also rebuilds the tree, and Reset removes that subscription.
 */
namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel {
	using Cyravex.Base.SelectionTool.Services;
	using Cyravex.Base.SelectionTool.States;
	using Cyravex.Business.SelectionTool.Model;
	using Cyravex.Business.SelectionTool.Services;
	using Cyravex.Business.SelectionTool.States;
	using Cyravex.Collections;
	using Cyravex.ComponentModel;
	using Cyravex.DesignPatterns;
	using Cyravex.Graph;
	using Cyravex.Plugin;
	using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model;
	using Cyravex.Transaction;
	using Cyravex.Windows.Prism;
	using Cyravex.Windows.Prism.Popup;
	using State;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Input;

	public class SolutionNavigationTreeViewModel : SideBarViewModel, IObserver {
		private readonly ISolutionGraph _graph;
		private readonly IChangeTrackingService _changeTrackingService;
		private readonly IKeyboardService _keyboardService;
		private readonly IPopupService _popupService;
		private readonly IProjectNavigationServices _projectNavigationServices;
		private readonly IStateMachineClientApplication _stateMachineClientApplication;
		private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
		/// <summary>
		/// Any PropertyChanged from this text object is forwarded as a change of Title.
		/// </summary>
		private readonly ProgramText _titleText = new("NAVI.SN.1");
		private readonly ProjectTreeSortService _sortService;
		/// <summary>
		/// Set by the first observer notification and cleared only by Reset; while it is true,
		/// later notifications are ignored.
		/// </summary>
		public bool IsInitialized;

		public SolutionNavigationTreeViewModel(IProjectNavigationServices projectNavigationServices, IKeyboardService keyboardService,
			IPopupService popupService, ISolutionGraph solutionGraph, IChangeTrackingService changeTrackingService, IStateMachineClientBusiness stateMachineClient
			) {

			_projectNavigationServices = projectNavigationServices;
			_keyboardService = keyboardService;
			_popupService = popupService;
			Roots = new ObservableCollection<ItemViewModelBase>();
			_graph = solutionGraph;
			_changeTrackingService = changeTrackingService;
			// Registers this instance so that ObserverSubjectUpdated receives change notifications
			// from the tracking manager.
			_changeTrackingService.Manager.Attach(this);
			_sortService = new ProjectTreeSortService(projectNavigationServices);
			_stateMachineClientBusiness = stateMachineClient;
			_stateMachineClientBusiness.Subscribe<DevicesSelectedState>(OnDevicesSelected);
			_stateMachineClientBusiness.Subscribe<ProjectsSelectedState>(OnProjectsSelected);
			_stateMachineClientApplication = projectNavigationServices.StateMachineClientApplication;
			_stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleSelected);
			// Both commands share OnCanSelectItem, so a null item or one whose CanBeSelected is
			// false is disabled, and each Execute handler checks it again.
			ItemSelectedCommand = new DelegateCommand<ItemViewModelBase>(OnItemSelectedCommandExecute, OnCanSelectItem);
			MultiItemSelectedCommand = new DelegateCommand<ItemViewModelBase>(OnMultiItemSelectedCommandExecute, OnCanSelectItem);
			if (_stateMachineClientBusiness.GetCurrentState() is ProjectsSelectedState projectSelectedState) {
				var projectViewModel = GetProjectViewModel(Roots, projectSelectedState.Project);
				if (projectViewModel != null) {
					projectViewModel.IsSelected = true;
				}
			}

			_titleText.PropertyChanged += TitleChanged;
		}

		public DelegateCommand<ItemViewModelBase> ItemSelectedCommand { get; }

		public DelegateCommand<ItemViewModelBase> MultiItemSelectedCommand { get; }

		public ObservableCollection<ItemViewModelBase> Roots { get; }

		/// <summary>
		/// Lazy and recomputed on every enumeration, so callers that change IsSelected and then
		/// read this again see the new state.
		/// </summary>
		public IEnumerable<ItemViewModelBase> SelectedItems => Roots.SelectMany(GetSelectedItems);

		public override string Title {
			get {
				return _titleText.Text;
			}
		}

		public override string ModuleId => "SolutionNavigationTree";

		/// <summary>
		/// Old roots are reset before Roots is cleared. Fresh view models are then built, at most
		/// one SolutionViewModel, and the tree stays empty when the graph has no solution.
		/// </summary>
		private void CreateTree() {
			foreach (var rootViewModel in Roots) {
				rootViewModel.Reset();
			}

			Roots.Clear();
			var solution = _graph.GetSolution();
			if (solution != null) {
				Roots.Add(new SolutionViewModel(_sortService, _graph, solution, _projectNavigationServices, _keyboardService, _popupService, _changeTrackingService));

				//INFO: We have to refresh the child items after the creation, because we need the parent item in the child itmes (for sorting in context of the parent)
				// and most of the parent items are not directly generated in the childs constructors
				foreach (var item in Roots) {
					item.Refresh();
				}
			}
		}

		/// <summary>
		/// Starts from the roots' children, so a selected root is never passed to
		/// ExpandParentSubTree.
		/// </summary>
		private void ExpandParents() {
			foreach (var item in GetFlat(Roots.SelectMany(r => r.Children)).Where(c => c.IsSelected)) {
				ExpandParentSubTree(item);
			}
		}

		/// <summary>
		/// Expands the item itself, not its parent, and only while the parent is a
		/// ProjectViewModel. Example: selected X under P under a parentless S, all project view
		/// models: X is selected and left as is; P's parent is S, so P.IsExpanded becomes true; S
		/// has no parent, so the walk stops.
		/// </summary>
		private static void ExpandParentSubTree(ItemViewModelBase item) {
			if (item.Parent == null) {
				return;
			}

			if (item.Parent is not ProjectViewModel) {
				return;
			}

			if (item.IsExpanded || item.IsSelected) {
				ExpandParentSubTree(item.Parent);
			} else {
				item.IsExpanded = true;
				ExpandParentSubTree(item.Parent);
			}
		}

		/// <summary>
		/// Pre-order, depth-first and lazy; the recursion depth equals the tree depth.
		/// </summary>
		private static IEnumerable<ItemViewModelBase> GetFlat(IEnumerable<ItemViewModelBase> items) {
			foreach (var item in items) {
				yield return item;
				foreach (var child in GetFlat(item.Children)) {
					yield return child;
				}
			}
		}

		/// <summary>
		/// Looks only at the given sequence, without descending, matches by Project.Id and returns
		/// null when nothing matches.
		/// </summary>
		private static ProjectViewModel GetProjectViewModel(IEnumerable<ViewModelBase> viewModels, Project project) {
			foreach (var viewModel in viewModels) {
				if (viewModel is ProjectViewModel projectViewModel && projectViewModel.Project.Id == project.Id) {
					return projectViewModel;
				}
			}

			return null;
		}
		/// <summary>
		/// Yields the item before its selected descendants and keeps descending below unselected
		/// items.
		/// </summary>
		private static IEnumerable<ItemViewModelBase> GetSelectedItems(ItemViewModelBase item) {
			if (item.IsSelected) {
				yield return item;
			}

			foreach (var child in item.Children.SelectMany(GetSelectedItems)) {
				yield return child;
			}
		}

		private void LocaleAppComponentOnCultureChanged(object sender, Base.Locale.CultureEventArgs cultureEventArgs) {
			Refresh();
		}

		/// <summary>
		/// Null-guarded, so an edge whose endpoint is missing never matches.
		/// </summary>
		private static bool NodeEquals(INode node, Identifiable selectedIdentifiable) {
			return node != null && node.Equals(selectedIdentifiable);
		}

		private static bool OnCanSelectItem(ItemViewModelBase selectedViewModel) {
			return selectedViewModel != null && selectedViewModel.CanBeSelected;
		}

		private void OnDevicesSelected(DevicesSelectedState state) {
			SelectDevices(state.Devices);
			RaiseCommandsCanExecute();
		}

		/// <summary>
		/// Single selection: clears every root, selects one item, pushes the business state, then
		/// moves keyboard focus back to the main window.
		/// </summary>
		private void OnItemSelectedCommandExecute(ItemViewModelBase selectedViewModel) {
			if (!OnCanSelectItem(selectedViewModel)) {
				return;
			}

			UnselectProjectsAndPlantConfigurations();

			selectedViewModel.IsSelected = true;
			SetBusinessStates();
			RaiseCommandsCanExecute();
			_keyboardService?.ResetFocus(Application.Current.MainWindow);
			FocusManager.SetFocusedElement(FocusManager.GetFocusScope(Application.Current.MainWindow), Application.Current.MainWindow);
		}

		private void OnModuleSelected(ModuleInProjectSelectedState obj) {
			RaiseCommandsCanExecute();
			SelectItemsFromState();
		}

		/// <summary>
		/// Nothing selected yet: selects the item without clearing. Same type as the first selected
		/// item: toggles it, but never deselects the last selected item. Different type: falls back
		/// to single selection, which clears the rest, so two device items stay selected together,
		/// while a project item replaces them both.
		/// </summary>
		private void OnMultiItemSelectedCommandExecute(ItemViewModelBase selectedViewModel) {
			if (!OnCanSelectItem(selectedViewModel)) {
				return;
			}

			var itemSelectedBefore = SelectedItems.FirstOrDefault();
			if (itemSelectedBefore == null) {
				selectedViewModel.IsSelected = true;
				SetBusinessStates();
				RaiseCommandsCanExecute();
				return;
			}

			if (selectedViewModel.GetType() == itemSelectedBefore.GetType()) {
				if (selectedViewModel.IsSelected) {
					if (SelectedItems.Count() == 1) {
						return;
					}

					selectedViewModel.IsSelected = false;
				} else {
					selectedViewModel.IsSelected = true;
				}

				SetBusinessStates();
				RaiseCommandsCanExecute();
			} else {
				OnItemSelectedCommandExecute(selectedViewModel);
				RaiseCommandsCanExecute();
			}
		}

		private void OnProjectsSelected(ProjectsSelectedState state) {
			SelectProjects(state.Projects);
			RaiseCommandsCanExecute();
		}

		/// <summary>
		/// Each root raises CanExecuteChanged for its own commands.
		/// </summary>
		private void RaiseCommandsCanExecute() {
			foreach (var rootViewModel in Roots) {
				rootViewModel.RaiseCommandsCanExecuteChanged();
			}
		}

		/// <summary>
		/// Removing the handler before adding it leaves one subscription, however often Refresh
		/// runs, since removing an absent handler does nothing. The tree is then rebuilt.
		/// </summary>
		public override void Refresh() {
			_projectNavigationServices.LocaleAppComponent.CultureChanged -= LocaleAppComponentOnCultureChanged;
			_projectNavigationServices.LocaleAppComponent.CultureChanged += LocaleAppComponentOnCultureChanged;
			Update();
		}

		/// <summary>
		/// Clearing IsInitialized re-arms ObserverSubjectUpdated, so the next change notification
		/// rebuilds the tree.
		/// </summary>
		public override void Reset() {
			_projectNavigationServices.LocaleAppComponent.CultureChanged -= LocaleAppComponentOnCultureChanged;
			IsInitialized = false;
			foreach (var root in Roots) {
				root.Reset();
			}

			base.Reset();
		}

		/// <summary>
		/// The sequence is turned into a list once so that every root gets the same items. No
		/// clearing happens here, unlike SelectItem.
		/// </summary>
		private void SelectDevices(IEnumerable<Device> devices) {
			var deviceCollection = devices.ToList();

			foreach (var rootViewModel in Roots) {
				rootViewModel.SelectItems(deviceCollection, Enumerable.Empty<string>());
			}

			SetBusinessStates();
			ExpandParents();
		}

		/// <summary>
		/// Takes the first project below the roots, else the solution root. The ?? needs
		/// SolutionViewModel to convert to ProjectViewModel, which gives the fallback a Project
		/// too.
		/// </summary>
		public void SelectFirstProject() {
			var first =
				Roots.SelectMany(r => r.Children).OfType<ProjectViewModel>().FirstOrDefault() ??
				Roots.OfType<SolutionViewModel>().FirstOrDefault();

			if (first == null) {
				return;
			}

			SelectProjects(first.Project.Yield());
		}

		/// <summary>
		/// The identifiable may be null when no associated project was found; it is passed on as
		/// is.
		/// </summary>
		private void SelectItem(Identifiable identifiableToSelect) {

			UnselectProjectsAndPlantConfigurations();
			foreach (var root in Roots) {
				root.SelectItems(new[] { identifiableToSelect }, Enumerable.Empty<string>());
			}
		}

		/// <summary>
		/// Selection is cleared first. If the business state has no Identifiable and no module is
		/// selected, the tree stays unselected. Otherwise, either array may still hold null.
		/// </summary>
		private void SelectItemsFromState() {
			UnselectProjectsAndPlantConfigurations();
			var selectionState = _stateMachineClientBusiness.GetCurrentState() as SelectionState;
			var uniqueIdentifiable = selectionState?.SelectedObjects.OfType<Identifiable>().FirstOrDefault();

			var modulState = _stateMachineClientApplication.GetCurrentState() as ModuleInProjectSelectedState;
			var identifiableApplicationModule = modulState?.AppModule;

			if (uniqueIdentifiable == null && identifiableApplicationModule == null) {
				return;
			}

			foreach (var root in Roots) {
				root.SelectItems(new[] { uniqueIdentifiable }, new[] { identifiableApplicationModule });
			}
		}

		private void SelectProjects(IEnumerable<Project> projects) {
			var projectCollection = projects.ToList();

			foreach (var rootViewModel in Roots) {
				rootViewModel.SelectItems(projectCollection, Enumerable.Empty<string>());
			}

			SetBusinessStates();
			ExpandParents();
		}

		/// <summary>
		/// Does nothing when any selected device item has a null Device. SelectDevices is called
		/// only when the current state is not DevicesSelectedState or GetDifference reports
		/// entries.
		/// </summary>
		private void SetBusinessStateForDevice() {
			var items = SelectedItems.OfType<DeviceViewModel>().Select(item => item.Device).ToList();

			if (!items.Any() || items.Any(d => d == null)) {
				return;
			}

			if (_stateMachineClientBusiness.GetCurrentState() is not DevicesSelectedState state ||
				state.Devices.GetDifference(items).Any()) {
				_stateMachineClientBusiness.SelectDevices(items);
			}
		}

		/// <summary>
		/// Projects no longer present in the graph are dropped. When the state machine has no
		/// current state, nothing is sent.
		/// </summary>
		private void SetBusinessStateForProject() {
			var items = SelectedItems.OfType<ProjectViewModel>().Select(item => item.Project)
				.Where(prj => _graph.ExistsIdentifiable(prj)).ToList();

			if (!items.Any()) {
				return;
			}

			var state = _stateMachineClientBusiness.GetCurrentState();
			if (state is not ProjectsSelectedState selectedProjectsState ||
				selectedProjectsState.Projects.GetDifference(items).Any()) {

				if (state != null) {
					_stateMachineClientBusiness.SelectProjects(items);
				}
			}
		}

		/// <summary>
		/// Solutions are sent through SelectProjects, and the same rules apply: they must exist in
		/// the graph, the current state must not be null, and nothing is sent when GetDifference is
		/// empty.
		/// </summary>
		private void SetBusinessStateForSolution() {
			var items = SelectedItems.OfType<SolutionViewModel>().Select(item => item.Solution)
				.Where(s => _graph.ExistsIdentifiable(s)).ToList();

			if (!items.Any()) {
				return;
			}

			var state = _stateMachineClientBusiness.GetCurrentState();
			if (state is ProjectsSelectedState selectedProjectsState &&
				!selectedProjectsState.Projects.GetDifference(items).Any()) {
				return;
			}

			if (state != null) {
				_stateMachineClientBusiness.SelectProjects(items);
			}
		}

		/// <summary>
		/// Acts only when every selected item has the same view-model type.
		/// </summary>
		private void SetBusinessStates() {
			if (_stateMachineClientBusiness.GetCurrentState() is SolutionClosedState) {
				return;
			}

			if (!SelectedItems.Any()) {
				return;
			}

			// Example: two device items give one entry, so the device branch runs; a device plus a
			// project give two entries, and the method returns without change.
			var items = SelectedItems.DistinctBy(viewModel => viewModel.GetType()).ToList();

			if (items.Count != 1) {
				return;
			}

			var item = items.First();

			if (item is SolutionViewModel) {
				SetBusinessStateForSolution();
			} else if (item is DeviceViewModel) {
				SetBusinessStateForDevice();
			} else if (item is ProjectViewModel) {
				SetBusinessStateForProject();
			}
		}

		private void TitleChanged(object sender, PropertyChangedEventArgs e) {
			OnPropertyChanged(nameof(Title));
		}

		private void UnselectProjectsAndPlantConfigurations() {
			foreach (var rootViewModel in Roots) {
				rootViewModel.UnselectAll();
			}
		}

		/// <summary>
		/// Selection is reapplied after CreateTree because Roots then holds new view models.
		/// </summary>
		private void Update() {
			CreateTree();
			RaiseCommandsCanExecute();
			SelectItemsFromState();
			ExpandParents();
		}

		/// <summary>
		/// Like Update(), but selects the given object instead of reading the state machines.
		/// </summary>
		private void Update(Identifiable identifiableToSelect) {
			CreateTree();
			RaiseCommandsCanExecute();
			SelectItem(identifiableToSelect);
			ExpandParents();
		}

		/// <summary>
		/// The sender must be a sequence of change records, each a sequence of objects; any other
		/// shape fails the cast.
		/// </summary>
		public void ObserverSubjectUpdated(object sender, object arg) {
			//Avoid async grid load with redraw during initial view creation or user changes
			if (!IsInitialized) {
				Initialize(((IEnumerable<IEnumerable<object>>) sender).ToList());
			}
		}

		/// <summary>
		/// The flag is set first, so even the early return for a safety-evaluation change uses up
		/// the one rebuild. If the selected object has left the graph, the tree is rebuilt around
		/// an associated project; that path calls Update directly and leaves the culture
		/// subscription alone.
		/// </summary>
		private void Initialize(IReadOnlyCollection<IEnumerable<object>> involvedObjects) {
			IsInitialized = true;
			if (IsSafetyEvaluationChange(involvedObjects)) {
				return;
			}

			var edgesWithRemoveAction = EdgesWithRemoveAction(involvedObjects);
			var selectedIdentifiable = SelectedIdentifiable();
			if (selectedIdentifiable != null && !_graph.ExistsIdentifiable(selectedIdentifiable)) {
				UpdateParent(edgesWithRemoveAction, selectedIdentifiable);
				return;
			}

			Refresh();
		}

		private void UpdateParent(IEnumerable<IEnumerable<object>> edgesWithRemoveAction, Identifiable identifiable) {
			var edgesWithSelectedIdentifiable = EdgesWithSelectedIdentifiable(edgesWithRemoveAction, identifiable);
			var projectWhereIdentifiableIsSource = ProjectWhereIdentifiableIsSource(edgesWithSelectedIdentifiable, identifiable);
			Update(projectWhereIdentifiableIsSource);
		}

		private Identifiable SelectedIdentifiable() {
			return SelectedItems.Select(it => it.GetIdentifiable()).FirstOrDefault();
		}

		/// <summary>
		/// For each edge, takes the endpoint opposite the selected object and returns the first
		/// Project. Example: edge Source=device D, Target=project P, with D selected, yields P.
		/// Returns null if there is none.
		/// </summary>
		private static Project ProjectWhereIdentifiableIsSource(IEnumerable<IdentifiableAssociation> edgesWithSelectedIdentifiable, IGraphElement selectedIdentifiable) {
			return edgesWithSelectedIdentifiable.Select(e => e.Source.Equals(selectedIdentifiable) ? e.Target : e.Source).OfType<Project>().FirstOrDefault();
		}

		private static IEnumerable<IdentifiableAssociation> EdgesWithSelectedIdentifiable(IEnumerable<IEnumerable<object>> edgesWithRemoveAction,
			Identifiable selectedIdentifiable) {
			return AsEdges(edgesWithRemoveAction).Where(edge => edge != null && IsSourceOrTarget(edge, selectedIdentifiable));
		}

		/// <summary>
		/// Records whose first element is not an IdentifiableAssociation become null;
		/// EdgesWithSelectedIdentifiable filters them out.
		/// </summary>
		private static IEnumerable<IdentifiableAssociation> AsEdges(IEnumerable<IEnumerable<object>> edgesWithRemoveAction) {
			return edgesWithRemoveAction.Select(e => e.FirstOrDefault() as IdentifiableAssociation);
		}

		private static bool IsSourceOrTarget(IdentifiableAssociation edge, Identifiable selectedIdentifiable) {
			return NodeEquals(edge.Source, selectedIdentifiable) || NodeEquals(edge.Target, selectedIdentifiable);
		}

		/// <summary>
		/// Keeps records laid out as [association, action, …] whose action equals Remove.
		/// </summary>
		private static IEnumerable<IEnumerable<object>> EdgesWithRemoveAction(IEnumerable<IEnumerable<object>> involvedObjects) {
			return involvedObjects.Where(o => {
				var array = o.ToArray();
				return array[0] is IdentifiableAssociation && array[1].Equals(NotifyCollectionChangedAction.Remove);
			});
		}

		/// <summary>
		/// Inspects only the first record, and First throws when there are none. It must read
		/// [Solution, NotifyCollectionChangedEventArgs, Replace], and the first new item must be a
		/// KeyValuePair whose key is "SafetyEvaluationSettings".
		/// </summary>
		private static bool IsSafetyEvaluationChange(IEnumerable<IEnumerable<object>> involvedObjects) {
			var objects = involvedObjects.First().ToList();

			if (objects.Count < 3) {
				return false;
			}

			var solution = objects[0] as Solution;
			var eventArgs = objects[1] as NotifyCollectionChangedEventArgs;
			// Unboxes a boxed enum value, or yields null for anything else.
			var notifyCollectionChangedAction = objects[2] as NotifyCollectionChangedAction?;

			if (solution == null || eventArgs == null || notifyCollectionChangedAction != NotifyCollectionChangedAction.Replace) {
				return false;
			}

			return eventArgs.NewItems?[0] is KeyValuePair<string, object> kvp ? kvp.Key == "SafetyEvaluationSettings" : false;
		}
	}
}
