/*
 * Reopens the most recent project from AppSettings.RecentProjects through FileOpenCommand. It then
 * searches the solution graph for a device whose type id is "IWLAN_DistanceCalculator". If it
 * finds one, it selects that device and switches to the "WlanDistanceCalculator" project module.
 * It returns silently when there is no recent project, the path is empty, or no such device
 * exists.
 */
using Cyravex.Business.SelectionTool.Model;
using System.Linq;
using Cyravex.IO;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class OpenLastUsedProjectTestCommand : ApplicationCommand
    {
        private readonly IPopupService _popupService;

        public OpenLastUsedProjectTestCommand(IPopupService popupService)
        {
            _popupService = popupService;
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            var lastProject = AppSettings.RecentProjects.FirstOrDefault();
            // The null-conditional covers an empty recent list as well as a missing path.
            if (string.IsNullOrEmpty(lastProject?.Path)) return;
            var openFileCommand = new FileOpenCommand(_popupService)
            {
                FilePath = lastProject.Path
            };
            openFileCommand.Execute(null);
            // The search runs on the graph as it stands after the open command returns.
            var device = SolutionGraph.GetIdentifiables<Cyravex.Business.SelectionTool.Model.Device>().FirstOrDefault(x => x.DeviceTypeId == "IWLAN_DistanceCalculator");
            if (null == device)
            {
                return;
            }

            // The device is selected before the module message so the module starts with it as the
            // current device.
            StateMachineClientBusiness.SelectDevice(device);
            StateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(this, "WlanDistanceCalculator"));

        }
    }
}
