/*
 * Opens the article selector on the "CableAndPlug" device of SourceDevice's project. When the
 * project has no such device, it first creates one through
 * CreateConnectedCablesAndPlugsDeviceCommand and then looks it up again. If the device is still
 * missing after that, nothing is opened.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Business.SelectionTool.Model;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class GoToConnectedCablesAndPlugsDeviceCommand : ApplicationCommand
    {
        public Device SourceDevice { get; set; }

        public override bool CanExecute(object parameter)
        {
            return null != SourceDevice;
        }

        public override void Execute(object parameter)
        {
            // Execute repeats the check because it can be called without CanExecute.
            if ( !this.CanExecute( parameter ) )
            {
                return;
            }

            var parentProject = SolutionGraph.GetProject( SourceDevice );

            var device = GetTargetDevice( parentProject );
            if ( null == device )
            {
                new CreateConnectedCablesAndPlugsDeviceCommand() { SourceDevice = SourceDevice }.Execute( null );

                device = GetTargetDevice( parentProject );
            }

            if ( null != device )
            {
                GoToAppModuleHelper.GoToArticleSelector(this, device, StateMachineClientBusiness, StateMachineClientApplication);
            }
        }

        private Device GetTargetDevice( Project parent )
        {
            // Returns the first device with that type id; any further ones are ignored.
            return SolutionGraph.GetDevices( parent ).FirstOrDefault( s => s.DeviceTypeId == "CableAndPlug" );
        }
    }
}
