/*
 * Sends a device to the configurator module. The device comes from the parameter, or from the
 * Device property when the parameter is not a device. It must still exist in the solution graph
 * before GoToAppModuleHelper switches modules.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class ConfigureDeviceCommand : ApplicationCommand
    {
        public Device Device { get; set; }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            if (null == Device && !(parameter is Device))
            {
                return;
            }

            if (parameter is Device)
            {
                // A device parameter overwrites the Device property, so it stays set for later
                // calls.
                Device = parameter as Device;
            }

            if (!SolutionGraph.ExistsIdentifiable(Device))
            {
                return;
            }

            GoToAppModuleHelper.GoToConfigurator(this, Device, SolutionGraph, ProductApplicationService, StateMachineClientBusiness, StateMachineClientApplication);
        }
    }
}
