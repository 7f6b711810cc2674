/*
 * Portal entry for the project view, flagged as a bottom item.
 */
namespace Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details;

internal class ProjectSwitchViewModel : AppItemViewModel
{
	public ProjectSwitchViewModel() : base("ProjectView")
	{
		IsBottomAppItem = true;
	}
}
