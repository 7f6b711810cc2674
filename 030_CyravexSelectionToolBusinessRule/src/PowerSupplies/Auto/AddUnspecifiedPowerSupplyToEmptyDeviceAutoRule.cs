/*
 * Adds a placeholder article to each power-supply device that has no articles yet, then marks
 * itself done. When() selects devices whose type is one of the power-supply types.
 * OnDeviceSelected skips any device that already holds an article. Otherwise it picks the
 * placeholder by device type and adds it to the shared solution graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.PowerSupplies.Auto
{
    public class AddUnspecifiedPowerSupplyToEmptyDeviceAutoRule : BaseDeviceRule
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // Ordered and unordered articles both count, so a device gets the placeholder only
            // when it holds nothing at all.
            if (device.GetArticlesAll<Article>(deviceGraph).Any())
            {
                return;
            }

            var article = new Article(UnspecifiedArticleMlfb(device.DeviceTypeId));
            device.Add(article, SolutionGraph);
        }

        /// <summary>
        /// SitopSystem gets its own placeholder and every other type falls back to the generic one;
        /// UnspecifiedPowerSupplyRule matches exactly these two values, so a change here must be
        /// made there as well.
        /// </summary>
        private static string UnspecifiedArticleMlfb(string deviceType) => deviceType switch
        {
            "SitopSystem" => "TST_0000036-DC-UPS",
            _ => "TST_0000012",
        };

        public override void Then()
        {
            base.Then();
            MarkAsDone<AddUnspecifiedPowerSupplyToEmptyDeviceAutoRule>();
        }

        public override bool When()
        {
            if (base.When())
            {
                IterateDevices(device => DeviceTypes.PowerSupplies.GetAll().Contains(device.DeviceTypeId));
            }

            // This returns true even when base.When() fails, in which case no devices are
            // iterated.
            return true;
        }
    }
}
