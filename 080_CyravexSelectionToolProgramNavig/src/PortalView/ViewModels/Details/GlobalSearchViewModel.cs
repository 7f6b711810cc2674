/*
 * Hidden portal entry for product search that shows New, Open and Save. Selecting it only stores
 * the flag and notifies, with no state message or breadcrumb toggling. Each Refresh builds a new
 * breadcrumb: a last-used-projects text when the solution graph is empty, otherwise project
 * navigation.
 */
using Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details.BreadCrumbs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details;

internal class GlobalSearchViewModel : AppItemViewModel
{
	const string LastProjects = "Business.Projects.LastUsed";

	public GlobalSearchViewModel() : base("ProductSearch")
	{
		ShowSave = true;
		ShowNew = true;
		ShowOpen = true;
		IsVisible = false;
	}

	public override bool IsSelected
	{
		get
		{
			return IsSelectedInternal;
		}
		set
		{
			IsSelectedInternal = value;

			RaisePropertyChanged("IsSelected");
		}
	}

	private void DefineBreadcrumb()
	{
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
	}
}
