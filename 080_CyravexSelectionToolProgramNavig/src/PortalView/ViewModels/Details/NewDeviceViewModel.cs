/*
 * Portal entry for the NewDevice module that shows only the Save action.
 */
namespace Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details;

internal class NewDeviceViewModel : AppItemViewModel
{
	public NewDeviceViewModel() : base("NewDevice")
	{
		ShowSave = true;
	}
}
