/*
 * Raises an Error on an ET200_SP device that has more than one module from the DpMasterInterface
 * article group plugged in its racks. The violation names only the first such module, and the
 * device and its graph are then retracted from the fact locator.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    /// Class that represents the rule "Only one module" with rule type "Error" for DpMaster.
    /// </summary>
    public class DpMasterMultiRule : BaseDeviceRuleEt200Sp
    {
        public DpMasterMultiRule()
        {
            this.RuleType = RuleTypes.Error;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
            var pluggedInDpMasters = device.GetArticlesPluggedInRacks<Module>(deviceGraph).
                Where(module => this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "DpMasterInterface")).ToList();
            // Zero or one DP master is allowed; two or more produce the violation.
            if (pluggedInDpMasters.Count <= 1)
            {
                return;
            }

            var violation = new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { pluggedInDpMasters.First() }
            };
            this.ConstraintViolations.Add(violation);
            this.FactLocator.Retract(device);
            this.FactLocator.Retract(deviceGraph);
        }

        /// <inheritdoc />
        public override bool When()
        {
            // The device-type filter runs only when base.When returns true, because &&
            // short-circuits.
            return base.When() && this.IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
