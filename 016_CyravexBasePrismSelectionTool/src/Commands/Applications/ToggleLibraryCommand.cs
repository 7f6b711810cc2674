/*
 * Shows the Library module in the right side bar when it is hidden and hides it when it is
 * visible; always enabled.
 */
using Cyravex.Base.Prism.SelectionTool.Services;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
	public class ToggleLibraryCommand : ApplicationCommand
	{
		public override bool CanExecute(object parameter)
		{
			return true;
		}
		public override void Execute(object parameter)
		{
			IRegionService instance = ServiceLocator.GetInstance<IRegionService>();
			if (instance.IsModuleVisible("Library", "RightSideBar"))
			{
				instance.HideModule("Library", "RightSideBar");
			}
			else
			{
				instance.ShowModule("Library", "RightSideBar");
			}
		}
	}
}
