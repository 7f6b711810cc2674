/*
 * Portal start entry that shows only the Open action.
 */
namespace Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details;

internal class PortalStartViewModel : AppItemViewModel
{
	public PortalStartViewModel() : base("PortalStartModule")
	{
		ShowOpen = true;
	}
}
