/*
 * Yields one result for each item of a device that has a non-empty combined equipment identifier.
 * A device with no racks but with an identifier gets one result for itself, and nothing else is
 * checked. Otherwise racks, plugged modules and their accessories are each checked. Module and
 * accessory results carry the module's slot name, and device or rack results carry an empty one.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.GeneralDevice;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Rules
{
    public sealed class EquipmentIdentifierRule<T> : IRule<T>
        where T : IGeneralDevice
    {
        public IEnumerable<IResult> Execute(T input)
        {
            // A device that has racks is never reported for its own identifier, even when it has
            // one.
            if (!string.IsNullOrEmpty(input.EquipmentIdentifier.CombinedIdentifier()) && !input.Racks.Any())
            {
                yield return new EquipmentIdentifierResult(input, input, "");
            }
            else
            {
                foreach (var rack in input.Racks)
                {
                    if (!string.IsNullOrEmpty(rack.EquipmentIdentifier.CombinedIdentifier()))
                    {
                        yield return new EquipmentIdentifierResult(input, rack, "");
                    }
                }

                foreach (var module in input.PluggedModules)
                {
                    if (!string.IsNullOrEmpty(module.EquipmentIdentifier.CombinedIdentifier()))
                    {
                        yield return new EquipmentIdentifierResult(input, module, module.SlotName);
                    }

                    foreach (var accessory in module.Accessories())
                    {
                        if (!string.IsNullOrEmpty(accessory.EquipmentIdentifier.CombinedIdentifier()))
                        {
                            yield return new EquipmentIdentifierResult(input, accessory, module.SlotName);
                        }
                    }
                }
            }
        }
    }
}
