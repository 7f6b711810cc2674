/*
 * Toggles the visibility of one module in the right side bar, with the module id fixed at
 * construction; always enabled.
 */
using Cyravex.Base.Prism.SelectionTool.Services;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
	public class ToggleSideBarCommand : ApplicationCommand
	{
		/// <summary>
		/// The side bar's module id, used for the visibility check, showing and hiding.
		/// </summary>
		private readonly string _moduleId;
		public ToggleSideBarCommand(string moduleId)
		{
			_moduleId = moduleId;
		}
		public override bool CanExecute(object parameter)
		{
			return true;
		}
		public override void Execute(object parameter)
		{
			IRegionService instance = ServiceLocator.GetInstance<IRegionService>();
			if (instance.IsModuleVisible(_moduleId, "RightSideBar"))
			{
				instance.HideModule(_moduleId, "RightSideBar");
			}
			else
			{
				instance.ShowModule(_moduleId, "RightSideBar");
			}
		}
	}
}
