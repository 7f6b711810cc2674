/*
 * Portal entry for the Options module, flagged to sit among the bottom items.
 */
namespace Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details;

internal class OptionsViewModel : AppItemViewModel
{
	public OptionsViewModel() : base("Options")
	{
		IsBottomAppItem = true;
	}
}
