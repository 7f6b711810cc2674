/*
 * Warning rule that reports each power-supply device holding a placeholder article, giving the
 * device name as the involved object.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.PowerSupplies
{
    public class UnspecifiedPowerSupplyRule : BaseDeviceRule
    {
        public UnspecifiedPowerSupplyRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // Any article counts, ordered or not; a single placeholder is enough for the warning.
            if (!device.GetArticlesAll<Article>(deviceGraph).Any(IsUnspecified))
            {
                return;
            }

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { device.Name }
            });
        }

        private static bool IsUnspecified(IArticle article)
        {
            // These must stay equal to the Mlfbs that
            // AddUnspecifiedPowerSupplyToEmptyDeviceAutoRule inserts.
            return article.Mlfb is "TST_0000012" or "TST_0000036-DC-UPS";
        }

        public override bool When()
        {
            if (base.When())
            {
                IterateDevices(device => DeviceTypes.PowerSupplies.GetAll().Contains(device.DeviceTypeId));
            }

            return true;
        }
    }
}
