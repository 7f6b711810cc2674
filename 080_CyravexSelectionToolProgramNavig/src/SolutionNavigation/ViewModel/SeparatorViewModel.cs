/*
 * A context menu entry with no name, command, parameter or icon; Name always reads null.
 */
namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel;

internal class SeparatorViewModel : ContextMenuCommandViewModel
{
	public SeparatorViewModel()
		: base((string)null, (System.Windows.Input.ICommand)null, (object)null, (IconSource)null)
	{
	}

	public override string? Name => null;
}
