/*
 * Reports an error when an ET200_ISP device's rack is wider than its housing. When picks each
 * matching device through IterateDevices. OnDeviceSelected then finds the first accessory in the
 * "Housing" article group and the first unplugged rack, and compares their "Width" properties. On
 * a violation it records the device and retracts both the device and its graph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;


namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
    public class DeviceWiderThanHousingRule : BaseDeviceRuleEt200Isp
    {
        public DeviceWiderThanHousingRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(Cyravex.Business.SelectionTool.Model.ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
                return;

            // A device without accessories, without a housing accessory or without a rack is not
            // checked, so it passes silently.
            var housingArticles = device.GetArticlesAllWithOrderOnly<Accessory>(deviceGraph, false)?.ToList();
            if (housingArticles is null || !housingArticles.Any())
                return;

            var housingArticle = housingArticles.FirstOrDefault(article =>
                ProductService.IsMemberOfArticleGroup(article.Mlfb, "Housing"));
            if (null == housingArticle)
                return;

            var rack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();
            if (null == rack)
                return;

            // A missing width throws a RuleException rather than skipping the check, so the rule
            // run fails instead of passing the device.
            var housingWidth = ProductService.GetArticlePropertyValue(housingArticle.Mlfb, "Width");
            if (housingWidth.IsNull)
                throw new RuleException(this, "housing article has no width value.");

            var rackWidth = ProductService.GetArticlePropertyValue(rack.Mlfb, "Width");
            if (rackWidth.IsNull)
                throw new RuleException(this, "rack has no width value.");

            // This uses a strict comparison, so equal widths pass. For example, a rack of width
            // 650 in a housing of width 600 is a violation.
            if (rackWidth > housingWidth)
            {
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
        }
    }
}
