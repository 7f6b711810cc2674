/*
 * Raises an Info-level, acknowledgeable notice for IoLink devices whose plugged-in modules carry
 * an additional IoLink port count. When limits the device scan to the type "IoLink". The
 * per-device hook records one violation on the device itself, so there is no Then step in this
 * class.
 */
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;


namespace Cyravex.SelectionTool.Business.Rules.IoLink
{
    public class AccessoriesNotAvailableRule : BaseDeviceRule, IAcknowledgeableRule
    {
        public AccessoriesNotAvailableRule()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);

            var device = GetDevice(deviceGraph);

            // Modules are gathered from every plugged rack of the device, so one module with a
            // port count anywhere on it is enough.
            var modules = device.GetArticlesAllPluggedInRacks<Article>(deviceGraph).ToList();

            if (!modules.Any())
                return;

            // The rule returns when no module has an IoLinkAdditionalPortCount value. For example,
            // with three modules of which one has a value, All is false and the violation is
            // added.
            if (modules.All(module => ProductService.GetPropertyValueById(module.Mlfb, "IoLinkAdditionalPortCount").IsNull)) return;

            var constraintViolation = new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            };

            ConstraintViolations.Add(constraintViolation);
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => d.DeviceTypeId == "IoLink");
        }
    }
}
