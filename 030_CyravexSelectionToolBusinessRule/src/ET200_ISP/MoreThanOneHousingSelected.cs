/*
 * Reports an error when an ET200_ISP device has more than one accessory from the Housing article
 * group, counting order-only articles too, and then retracts the device and its graph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
    public class MoreThanOneHousingSelected : BaseDeviceRuleEt200Isp
    {
        public MoreThanOneHousingSelected()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var accessories = device.GetArticlesAllWithOrderOnly<Accessory>(deviceGraph);
            // A null or empty accessory list cannot exceed the limit, so the check ends early.
            if (accessories is null || !accessories.Any())
            {
                return;
            }

            // Exactly one housing is accepted; a second one triggers the violation.
            if (accessories.Count(
                    article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Housing")) > 1)
            {
                ConstraintViolations.Add(new Rule.RuleConstraintViolation() { Object = device, Rule = this });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
        }
    }
}
