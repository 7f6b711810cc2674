/*
 * Projects portal entry that shows New, Open and Save; its breadcrumb is rebuilt on each Refresh.
 */
using Cyravex.Collections.Generic;
using Cyravex.Base.SelectionTool.States;
using Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details.BreadCrumbs;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details;

internal class ProjectsViewModel : AppItemViewModel
{
	const string LastProjects = "Business.Projects.LastUsed";

	public ProjectsViewModel() : base("Projects")
	{
		ShowSave = true;
		ShowNew = true;
		ShowOpen = true;
	}

	private void DefineBreadcrumb()
	{
		// An empty solution graph shows the last-used-projects text; otherwise the breadcrumb
		// shows project navigation.
		if(SolutionGraph.IsEmpty())
		{
			BreadCrumb = new SimpleTextViewModel(LastProjects, TextProvider);
		}
		else
		{
			BreadCrumb = new ProjectNavigationViewModel();
		}
	}

	public override void Refresh()
	{
		base.Refresh();

		DefineBreadcrumb();
		// The newly built breadcrumb is refreshed at once, before any later activation from the
		// base selection setter.
		BreadCrumb?.Refresh();
	}
}
