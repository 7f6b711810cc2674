/*
 * Adds one device of type "CableAndPlug" to the project that contains SourceDevice. The command
 * can execute only while that project has no device of this type, and it uses the same check for
 * CanExecute and for execution. The device name is built in the current culture and adjusted
 * against the project before the device factory creates it. The new device is the command's only
 * fact.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Transaction;
using JetBrains.Annotations;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    public class CreateConnectedCablesAndPlugsDeviceCommand : BusinessCommand
    {
        protected override string CommandActionContext  { get; } = "CreateConnectedCablesAndPlugsDeviceCommand";

        [CanBeNull]
        public Device SourceDevice { get; set; }

        protected override void ActionAfterTransactionContextAction()
        {
        }

        protected override bool CanExecuteInternal(object parameter)
        {
            // CanExecute reuses the execute check, so the command is disabled once the project
            // holds a CableAndPlug device or while SourceDevice is null.
            return CheckExecuteParameter(parameter);
        }
        
        protected override bool CheckExecuteParameter(object parameter)
        {
            if (null == SourceDevice)
                return false;
            Project project = SolutionGraph.GetProject(SourceDevice);
            // All returns true for a project with no devices, so an empty project passes.
            return SolutionGraph.GetDevices(project).All(s => s.DeviceTypeId != "CableAndPlug");
        }


        protected override CommandResult ExecuteInternal(object parameter)
        {
            var project = SolutionGraph.GetProject(SourceDevice);

            // Both the factory and the name generation are keyed by the literal "CableAndPlug",
            // which matches the device type tested in CheckExecuteParameter.
            var deviceFactory = DeviceFactoryService.GetFactory("CableAndPlug", SolutionGraph);

            var name = BusinessCommandHelper.CreateDeviceName(ProductService, SolutionGraph,
                project, "CableAndPlug", LocaleAppComponent.CurrentCulture);
            var adjustedName = BusinessCommandHelper.AdjustDeviceName(SolutionGraph, project, name, "");

            var device = deviceFactory.CreateDevice(project, adjustedName);

            BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, device);

            return new CommandResult
            {
                Facts = new List<object>
                {
                    device
                },
                TransactionContext = new TransactionContext(CommandActionContext)
            };
        }
    }
}
