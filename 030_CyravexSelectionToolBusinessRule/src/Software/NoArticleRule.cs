/*
 * Warns about each software device whose graph holds no Article, naming the device in the
 * violation. The device selection is the same as in ConfigurationIncompleteRule.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Software
{
    /// <summary>
    /// Rule that checks if the software device has any article
    /// </summary>
    public class NoArticleRule : BaseDeviceRule
    {
        public NoArticleRule()
        {
            RuleType = RuleTypes.Warning;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // is article?
            if (device.GetArticlesAllWithOrderOnly<Article>(deviceGraph, false).Any())
            {
                return;
            }

            // The device name in InvolvedObjects lets the warning say which software item lacks an
            // article.
            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { device.Name } });
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Only devices whose type id is in DeviceTypes.Software are checked.
            return IterateDevices(d => (DeviceTypes.Software.GetAll().Contains(d.DeviceTypeId)));
        }
    }
}
