/*
 * Raises an acknowledgeable Info message for an S7_1200_G2 device that has no module of the
 * CommunicationModule group plugged into any of its racks.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2
{
    public class CmInfoRule : BaseDeviceRuleS71200G2, IAcknowledgeableRule

    {
        public CmInfoRule() : base()
        {
            this.RuleType = RuleTypes.Info;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            // A device with no plugged modules at all also triggers the message, because Any on an
            // empty sequence is false.
            if(false == device.GetArticlesPluggedInRacks<Module>(deviceGraph)
                .Any(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, groupName: "CommunicationModule")))
            {
                ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            }
        }

        /// <summary>
        /// The type filter is added on top of the fact gate inherited from BaseDeviceRuleS71200G2.
        /// </summary>
        public override bool When()
        {
            if (false == base.When())
            {
                return false;
            }

            return IterateDevices(d => "S7_1200_G2" == d.DeviceTypeId);
        }
    }
}
