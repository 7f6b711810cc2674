/*
 * Warns about IPC devices whose first ordered module has an IsInvalidIpcConfiguration entry. That
 * entry's value is passed on as the violation's involved object. While the entry is present, the
 * module's proposed order quantity is held at 0. Once the entry is gone, a quantity of 0 is set
 * back to 1.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Ipc
{
    public class InvalidMlfbRule : BaseDeviceRuleIpc
    {
        public InvalidMlfbRule() : base()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var deviceBase = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph, false).FirstOrDefault();

            if (null == deviceBase)
                return;

            // A non-null value marks the configuration as invalid. The same value becomes the
            // message argument of the violation.
            var ipcInvalidConfigurationMessage = deviceBase["IsInvalidIpcConfiguration"];

            if (ipcInvalidConfigurationMessage != null)
            {
                deviceBase.ProposedOrderQuantity = 0;

                ConstraintViolations.Add(
                    new ()
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { ipcInvalidConfigurationMessage }
                    });
            }
            else if(deviceBase.ProposedOrderQuantity == 0)
            {
                // Only a quantity of 0 is raised to 1, so any quantity above 0 is left as it is.
                deviceBase.ProposedOrderQuantity = 1;
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => ProductService.IsIpcDeviceType(d.DeviceTypeId));
        }
    }
}
