/*
 * Caps the number of plugged modules in article group "Interfacemodule" on an ET200_SP device: two
 * when the device property "Redundancy" is truthy, otherwise one. The rule runs only once
 * WrongCpuImForRedundancyRule is done. A violation reports the allowed count and retracts the
 * device and its graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class MaxInterfaceModulesCountRule : BaseDeviceRuleEt200Sp
    {
        public MaxInterfaceModulesCountRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (device == null)
                return;

            // A non-redundant device with two interface modules has a limit of 1, so 2 > 1 fails
            // and the violation carries 1.
            var maxInterfaceModulesCount = device.GetProperty("Redundancy").IsTruthy() ? 2 : 1;

            var plugged = device.GetArticlesAllPluggedInRacks<Module>(deviceGraph);
            var interfaceModules = plugged.Count(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "Interfacemodule"));

            if (interfaceModules <= maxInterfaceModulesCount)
                return;

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { maxInterfaceModulesCount }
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

            // Waiting for WrongCpuImForRedundancyRule places this check after that rule in the
            // rule run.
            if (!this.IsDone<WrongCpuImForRedundancyRule>())
                return false;

            var iterateDevices = IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
            return iterateDevices;
        }
    }
}
