/*
 * Supplies the tree-node view model for one project in the solution navigation. It does not keep
 * its expanded state itself: it reads and writes that state through the navigation persistence
 * service, keyed by the navigation object. Child nodes come from the sort service's ordered
 * children. Article containers and hidden entries are filtered out, and each remaining child is
 * built by the factory with this node as its parent. The context menu passes the node's Project to
 * each command. The automation id is fixed once at construction, from the parent's id and its
 * child count at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model;
using Cyravex.Windows;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel;

internal class ProjectViewModel : ItemViewModel
{
	private readonly IProjectTreeSortService _sortService;
	private readonly IKeyboardService _keyboardService;
	private readonly IPopupService _popupService;
	private readonly IChangeTrackingService _changeTrackingService;
	/// <summary>
	/// Set only in the constructor. It becomes "Group_0" for a node without an ItemViewModel
	/// parent, otherwise a dotted path built from the parent's id.
	/// </summary>
	private string? _groupAutomationId;

	public ProjectViewModel(IProjectTreeSortService sortService, ISolutionGraph graph, IProjectNavigationObject navigationObject, IProjectNavigationServices projectNavigationServices, IKeyboardService keyboardService, IPopupService popupService, ItemViewModelBase? parent, INavigationViewModelFactory navigationViewModelFactory, IChangeTrackingService changeTrackingService)
		: base(graph, navigationObject, projectNavigationServices, popupService, parent, changeTrackingService)
	{
		_sortService = sortService;
		_keyboardService = keyboardService;
		_popupService = popupService;
		_changeTrackingService = changeTrackingService;
		// Runs after the services are assigned and reads the parent's current child count, so the
		// id depends on how many siblings exist when this node is constructed.
		SetAutomationId(parent as ItemViewModel);
	}

	public override string AutomationId => _groupAutomationId ?? "";

	/// <summary>
	/// Packs the navigation object with a fixed "Navigation" tag into a new tuple on every read;
	/// HasData below is always true, so every project node offers this payload.
	/// </summary>
	public override object Data => new Tuple<IProjectNavigationObject, string>(NavigationObject, "Navigation");

	public override bool HasData => true;

	public override IconSource Icon
	{
		get
		{
			// The empty-folder icon is shown when no child counts as content, including when there
			// are no children at all.
			if (!Children.Any((ItemViewModelBase c) => c.IsConsideredContent))
			{
				return new SvgIconSource("Folder_Empty_Black");
			}
			return new SvgIconSource("Folder_Black");
		}
	}

	/// <summary>
	/// The display name doubles as the Id, so two projects with the same name report the same Id.
	/// </summary>
	public override string Id => Name;

	public override bool IsExpanded
	{
		get
		{
			// Not held in this instance, so a new view model for the same navigation object reads
			// whatever was stored last.
			return ProjectNavigationServices.ProjectNavigationPersistence.GetExpanded(NavigationObject);
		}
		set
		{
			ProjectNavigationServices.ProjectNavigationPersistence.SetExpanded(NavigationObject, value);
			// Raised by hand because the value lives in the persistence service rather than in a
			// backing field here.
			base.OnPropertyChanged("IsExpanded");
		}
	}

	public override bool IsVisible => true;

	/// <summary>
	/// Null when the navigation object's identifiable is not a Project; the menu commands then
	/// receive null as their parameter.
	/// </summary>
	public Project? Project => NavigationObject.Identifiable as Project;

	protected override IEnumerable<ItemViewModelBase> GetChildren(ISolutionGraph graph, IProjectNavigationObject navigationObject)
	{
		// Filters run after sorting, so the sort service's order is kept. The query is lazy, so
		// child view models are created when the result is enumerated.
		return (from c in _sortService.GetSortedChildren(graph, navigationObject)
				where !(c.Identifiable is ArticleContainer)
				where c.IsVisible(graph)
				select c).Select((IProjectNavigationObject child) => ProjectNavigationServices.NavigationViewModelFactory.Create(child, graph, _sortService, ProjectNavigationServices, _keyboardService, _popupService, this, _changeTrackingService));
	}

	protected override IEnumerable<ContextMenuCommandViewModel> GetContextMenuCommands()
	{
		yield return new ContextMenuCommandViewModel("NAVI.SN.NewProject", new CreateProjectCommand(), Project, new SvgIconSource("AddFolder_Black"), _keyboardService);
		yield return ContextMenuCommandViewModel.Separator;
		yield return new ContextMenuCommandViewModel("NAVI.SN.Cut", new CutCommand(), Project, new SvgIconSource("Cut_Black"), _keyboardService);
		yield return new ContextMenuCommandViewModel("NAVI.SN.Copy", new CopyCommand(), Project, new SvgIconSource("Copy_Black"), _keyboardService);
		yield return new ContextMenuCommandViewModel("NAVI.SN.Paste", new PasteCommand(), Project, new SvgIconSource("Paste_Black"), _keyboardService);
		yield return new ContextMenuCommandViewModel("NAVI.SN.Delete", new RemoveCommand(), Project, new SvgIconSource("TrashCan_Black"), _keyboardService);
		// The rename entry has no command parameter and no keyboard service; it only switches this
		// node into editing mode.
		yield return new ContextMenuCommandViewModel("NAVI.SN.10", new DelegateCommand(delegate
		{
			IsEditing = true;
		}), null, new SvgIconSource("Edit_Black"));
		// Checked when the iterator reaches this point, so the sort entry and its separator appear
		// only if the command can run for this Project at the moment the menu is built.
		ResetAutomaticSortingCommand sortCommand = new ResetAutomaticSortingCommand();
		if (sortCommand.CanExecute(Project))
		{
			yield return ContextMenuCommandViewModel.Separator;
			yield return new ContextMenuCommandViewModel("Navigation.SortAutomatically", sortCommand, Project, new SvgIconSource("SortDesc_Black"), _keyboardService);
		}
		yield return ContextMenuCommandViewModel.Separator;
		yield return new ContextMenuCommandViewModel("MB.PM.TiaPortalExport", new TiaPortalOpennessExportCommand(), Project, new SvgIconSource("Export_Black"), _keyboardService);
		yield return new ContextMenuCommandViewModel("Navigation.SolutionGraph.Migration", new ShowMigrationWizardCommand(), Project, new SvgIconSource("Export_Black"), _keyboardService);
		yield return ContextMenuCommandViewModel.Separator;
		yield return new ContextMenuCommandViewModel("NAVI.SN.AddToLibrary", new AddToLibraryCommand(), Project, new SvgIconSource("Library_Black"), _keyboardService);
	}

	private void SetAutomationId(ItemViewModel? parent)
	{
		if (parent == null)
		{
			_groupAutomationId = "Group_0";
			return;
		}
		// Positions are 1-based. For example, a parent with id "Group_0" that holds two children
		// gives "Group_0.3".
		int position = parent.Children.Count + 1;
		_groupAutomationId = $"{parent.AutomationId}.{position}";
	}
}
