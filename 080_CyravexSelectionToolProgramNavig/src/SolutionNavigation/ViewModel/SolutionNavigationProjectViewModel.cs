/*
 * Hosts the left side bar of the solution navigation, starting with the tree as its only panel and
 * as the selected one. Assigning SelectedSideBar does not switch panels; it only publishes a
 * selection message with the module id. The switch happens in SelectSideBarModule, which resets
 * the old panel, refreshes the new one and raises the change. As an observer of change tracking,
 * every tracked update marks the tree uninitialized and forwards the update to it. It then
 * refreshes this model, disabling navigation whenever the graph has no solution.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model;
using Cyravex.Transaction;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel;

public class SolutionNavigationProjectViewModel : ViewModelBase, IObserver
{
	private readonly ISolutionGraph _graph;
	private bool _disableSolutionNavigation;

	private SideBarViewModel _selectedSideBar;
	private readonly IMessenger _messenger;

	public ObservableCollection<SideBarViewModel> SideBars { get; } = new ObservableCollection<SideBarViewModel>();


	public SolutionNavigationProjectViewModel(IProjectNavigationServices projectNavigationServices, IKeyboardService keyboardService, IPopupService popupService, ISolutionGraph solutionGraph, IChangeTrackingService changeTrackingService, IMessenger messenger, IStateMachineClientBusiness stateMachineClientBusiness)
	{
		_messenger = messenger;
		_graph = solutionGraph;
		// Registers this instance so ObserverSubjectUpdated runs on each tracked change.
		changeTrackingService.Manager.Attach(this);
		SwitchViewCommand = new DelegateCommand(OnSwitchViewCommandExecute);
		Tree = new SolutionNavigationTreeViewModel(projectNavigationServices, keyboardService, popupService, solutionGraph, changeTrackingService, stateMachineClientBusiness);
		SideBars.Add(Tree);
		_selectedSideBar = Tree;
	}

	public bool DisableSolutionNavigation
	{
		get
		{
			return _disableSolutionNavigation;
		}
		set
		{
			_disableSolutionNavigation = value;
			RaisePropertyChanged("DisableSolutionNavigation");
		}
	}

	public SideBarViewModel SelectedSideBar
	{
		get
		{
			return _selectedSideBar;
		}
		set
		{
			if (_selectedSideBar != value)
			{
				// The field is left unchanged here; the selection only takes effect once
				// SelectSideBarModule is called with this ModuleId.
				_messenger.Publish(new SelectSideBarModuleMessage(this, value.ModuleId, SideBarLocation.Left));
			}
		}
	}

	public DelegateCommand SwitchViewCommand { get; }

	public SolutionNavigationTreeViewModel Tree { get; }

	private static void OnSwitchViewCommandExecute()
	{
		new SwitchApplicationViewCommand().Execute(null);
	}

	public override void Refresh()
	{
		base.Refresh();
		Solution solution = _graph.GetSolution();
		// True when the graph returns no solution, false as soon as one is loaded.
		DisableSolutionNavigation = solution == null;
	}

	public void SelectSideBarModule(string moduleId)
	{
		SideBarViewModel sideBarViewModel = SideBars.FirstOrDefault((SideBarViewModel s) => s.ModuleId == moduleId);
		// An unknown module id leaves the current selection untouched and raises no change.
		if (sideBarViewModel == null)
		{
			return;
		}
		// The old panel is reset before the new one is refreshed. Picking the already selected
		// module resets and then refreshes that same panel.
		_selectedSideBar?.Reset();
		_selectedSideBar = sideBarViewModel;
		_selectedSideBar?.Refresh();
		OnPropertyChanged("SelectedSideBar");
	}

	public void ObserverSubjectUpdated(object sender, object arg)
	{
		// The tree is marked uninitialized before the update is passed on, and the refresh
		// afterwards recomputes DisableSolutionNavigation.
		Tree.IsInitialized = false;
		Tree.ObserverSubjectUpdated(sender, arg);
		Refresh();
	}
}
