/*
 * Base for side bar panels; SelectSideBarModule matches panels by ModuleId.
 */
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel;

public abstract class SideBarViewModel : ViewModelBase
{
	public abstract string Title { get; }

	public abstract string ModuleId { get; }
}
