/*
 * Allows at most one module from article group "BA-Send" plugged in the racks of an ET200_SP
 * device. HasMaxOneBaSend counts these modules through SolutionProductHelper. Zero or one passes
 * with nothing recorded; two or more add an error violation and retract the device and its graph
 * from FactLocator.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class MaxOneBaSendRule : BaseDeviceRuleEt200Sp
    {
        public MaxOneBaSendRule()
        {
            RuleType = "Error";
        }

        private bool HasMaxOneBaSend(ISolutionGraph deviceGraph, Device device)
        {
            // The same "BA-Send" group also counts toward the limit in
            // MaxEtConModulesCountNextCpuRule, so one BA-Send module can affect both rules.
            var baSendCount = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "BA-Send", deviceGraph, ProductService)
                .Count();

            return baSendCount <= 1;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (HasMaxOneBaSend(deviceGraph, device))
                return;

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        /// <summary>
        /// wird beim ausführen der compilierten Regel aufgerufen
        /// </summary>
        public override bool When()
        {
            if (!base.When())
                return false;

            var iterateDevices = IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
            return iterateDevices;
        }
    }
}
