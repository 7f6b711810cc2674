/*
 * Warns about an ET200_SP device when a module with the TwoSlotBusAdapter property has an occupied
 * port. The port checked is the highest-sorted port of the last Profinet interface on the module's
 * last accessory that has network interfaces. The first such module found produces the only
 * violation. If no module qualifies, the device gets a conformity instead.
 */
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class TwoSlotBusAdapterRule : BaseDeviceRuleEt200Sp
    {
        public TwoSlotBusAdapterRule()
        {
            RuleType = RuleTypes.Warning;
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // IsRelevant keeps only modules whose TwoSlotBusAdapter article property is truthy.
            var modules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList().Where(IsRelevant);
            var violationFound = false;

            foreach (var module in modules)
            {
                // LastOrDefault yields null when no accessory has network interfaces; the
                // null-conditional below then leaves last null, so the module is skipped.
                var accessory =
                    module.GetAccessories(deviceGraph).LastOrDefault(acc => acc.GetNetworkInterfaces(deviceGraph).Any());

                // The Profinet interface with the highest PositionInArticle is chosen.
                var last =
                    accessory?.GetNetworkInterfaces(deviceGraph).Where(p => p.NetworkType == NetworkTypes.Profinet)
                        .OrderBy(q => q.PositionInArticle).LastOrDefault();


                //NetworkInterface is used for Profinet communication
                if (last != null)
                {
                    // Only the port with the greatest Sort value is checked for occupation.
                    var port = NetworkHelper.GetPorts(deviceGraph, last).OrderBy(port => port.Sort).LastOrDefault();


                    if (port != null && NetworkHelper.IsPortOccupied(deviceGraph, port))
                    {
                        ConstraintViolations.Add(new RuleConstraintViolation
                        {
                            Object = device,
                            Rule = this,
                            InvolvedObjects = new object[] { last.Name, port.Name }
                        });
                        violationFound = true;
                        // Breaking after the first occupied port limits the device to one
                        // violation, and violationFound stays true, which suppresses the
                        // conformity.
                        break;
                    }
                }
            }

            if (!violationFound)
            {
                Conformities.Add(new RuleConformity()
                {
                    Object = device,
                    Rule = this
                });
            }

        }

        private bool IsRelevant(Module module)
        {
            return ProductService.GetArticlePropertyValue(module.Mlfb, ArticleProperties.Keys.TwoSlotBusAdapter).IsTruthy();
        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
