/*
 * Flags an ET200_SP device with an Error when a helper built on the product service finds a breach
 * among its plugged ASi modules. On a breach a single violation is added for the device, however
 * many modules are involved, and then the device and its graph are retracted from the fact
 * locator.
 */
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;


namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    ///     This rule checks, if an AS-interface module is plugged onto a wrong base unit in the ET 200 SP
    /// </summary>
    [SlotDependency]
    public class AsInterfaceModuleWrongBuRule : BaseDeviceRuleEt200Sp
    {
        public AsInterfaceModuleWrongBuRule()
        {
            RuleType = "Error";
        }

        private void AddConstraintViolation(ISolutionGraph deviceGraph, Device device)
        {
            ConstraintViolations.Add(new RuleConstraintViolation {Object = device, Rule = this});
            // Retraction follows the Add, so the violation is recorded before the device and its
            // graph are withdrawn from the facts.
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            AsInterfaceModuleWrongBu asiHelper = new AsInterfaceModuleWrongBu(ProductService);

            // ToList materialises the module sequence once, so the emptiness test and the
            // violation check work on the same list.
            var asiModules = asiHelper.GetPluggedAsiModules(deviceGraph, device).ToList();

            // A device with no ASi modules returns early and never reaches the violation check.
            if (!asiModules.Any())
            {
                return;
            }

            if (asiHelper.HasAsiModuleViolation(deviceGraph, asiModules))
            {
                AddConstraintViolation(deviceGraph, device);
            }
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
