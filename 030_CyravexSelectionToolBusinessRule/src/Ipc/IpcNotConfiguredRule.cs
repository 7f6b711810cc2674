/*
 * Gives an acknowledgeable info message naming any IPC device whose first ordered module has no
 * MlfbChanged entry equal to "True". BoxIpc520A is excluded.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Ipc
{
    public class IpcNotConfiguredRule : BaseDeviceRuleIpc, IAcknowledgeableRule
    {
        public IpcNotConfiguredRule()
            : base()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var deviceBase = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph, false).FirstOrDefault();

            if (null == deviceBase)
                return;

            // The as-string cast means that a missing entry, a non-string value or any string
            // other than "True" all lead to the message.
            if (deviceBase["MlfbChanged"] as string != bool.TrueString)
            {
                ConstraintViolations.Add(
                    new ()
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { device.Name }
                    });
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            // BoxIpc520A passes the IPC device-type check but is excluded by name.
            return IterateDevices(device => ProductService.IsIpcDeviceType(device.DeviceTypeId) && device.DeviceTypeId != "BoxIpc520A");
        }
    }
}
