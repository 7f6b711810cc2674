/*
 * Flags an ET200_PRO device as an error when a frequency converter fitted with a BridgePlug
 * accessory shares a 400V load group with a disconnection module in a lower slot. Each matching
 * converter records a violation on the device and retracts the device and its graph.
 */
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    public class FrequencyConverterBridgedDicsonRule : BaseDeviceRuleEt200Pro
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device) {
                return;
            }
            var frequencyConverters = SolutionProductHelper
                .GetPluggedModulesInRacksByArticleGroup(device, "FrequencyConverter", deviceGraph, ProductService)
                .ToList();
            if (!frequencyConverters.Any()) {
                return;
            }

            foreach (var module in frequencyConverters) {
                // Converters without a BridgePlug accessory are skipped entirely.
                if (!module.GetAccessories(deviceGraph).Any(accessory => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "BridgePlug"))) {
                    continue;
                }

                // The load groups are recalculated for each bridged converter, and the first group
                // containing the converter is used. A converter in no group yields null and no
                // violation.
                var loadGroup400V =
                    CalculationServiceEt200Pro.GetLoadGroups400V(device, deviceGraph, ProductService)
                        .FirstOrDefault(g => g.Modules.Contains(module));
                
                // The slot must be strictly lower: a disconnection module in slot 2 with the
                // converter in slot 4 triggers, while one in slot 4 or later does not.
                if (null != loadGroup400V && loadGroup400V.Modules.Any(m=>ProductService.IsMemberOfArticleGroup(m.Mlfb, "DisconnectionModule") && m.GetSlotIncoming(deviceGraph).SlotPositionInRack < module.GetSlotIncoming(deviceGraph).SlotPositionInRack))
                {
                    ConstraintViolations.Add(new RuleConstraintViolation()
                    {
                        Object = device,
                        Rule = this
                    });
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                }
            }
        }

        public override bool When()
        {
            if (!base.When()) {
                return false;
            }

            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }

        public FrequencyConverterBridgedDicsonRule()
        {
            RuleType = "Error";
        }
    }
}
