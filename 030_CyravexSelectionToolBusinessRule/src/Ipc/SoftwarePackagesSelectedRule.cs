/*
 * Posts an acknowledgeable Info notice naming any IPC device that carries an ordered accessory
 * from the SoftwarePackages article group. Both the check and the violation happen in
 * OnDeviceSelected, with the device name as the involved object, and Then is not overridden.
 */
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;


namespace Cyravex.SelectionTool.Business.Rules.Ipc
{
    public class SoftwarePackagesSelectedRule : BaseDeviceRuleIpc, IAcknowledgeableRule
    {
        public SoftwarePackagesSelectedRule()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
                return;

            // Each device gets one violation however many software packages match, since Any stops
            // at the first match.
            if (device.GetArticlesUnpluggedWithOrderOnly<Accessory>(deviceGraph, true).Where(acc => ProductService.IsMemberOfArticleGroup(acc.Mlfb, "SoftwarePackages")).Any())
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { device.Name }
                });
            }
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => ProductService.IsIpcDeviceType(d.DeviceTypeId));
        }
    }
}
