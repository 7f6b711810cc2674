/*
 * Reports an error when an IPC device has more than one SoftwareControllerIpc connection. It then
 * retracts the device from the fact store.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Graph;
using Cyravex.Rule;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Ipc
{
    public class IpcHasAlreadySoftwareControllerRule : BaseDeviceRuleIpc
    {
        public IpcHasAlreadySoftwareControllerRule()
            : base()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // Retract and feedback error if other SWC exists.
            var connSWC = ConnectionHelper.GetConnections(SolutionGraph, device)
                .Where(conn => conn.ConnectionType == "SoftwareControllerIpc");

            // One software controller connection is allowed. A second one causes the violation.
            if (connSWC.Count() > 1)
            {
                ConstraintViolations.Add(
                 new()
                 {
                     Object = device,
                     Rule = this,
                     InvolvedObjects = new object[] { device.Name, device.DeviceTypeId }
                 });

                // The retraction comes after the violation is recorded, so the violation can still
                // name the device.
                FactLocator.Retract(device);
            }

        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => ProductService.IsIpcDeviceType(d.DeviceTypeId));
        }
    }
}
