/*
 * Reports every item of a device whose equipment identifier was auto-corrected, and each result
 * names the device and the flagged item. The device's own flag counts only when the device has no
 * racks. Otherwise the rule yields one result for each flagged rack, module and module accessory.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.GeneralDevice;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Rules
{
    public sealed class AutoCorrectedEquipmentIdentifierRule<T> : IRule<T>
        where T : IGeneralDevice
    {
        public IEnumerable<IResult> Execute(T input)
        {
            var racks = input.Racks;

            // When there are no racks and the device is not flagged, control still falls to the
            // else branch, so modules and their accessories are still checked.
            if (!racks.Any() && input.HasAutoCorrectedEquipmentIdentifier)
            {
                yield return new AutoCorrectedEquipmentIdentifierResult(input, input);
            }
            else
            {
                foreach (var rack in racks)
                {
                    if (rack.HasAutoCorrectedEquipmentIdentifier)
                    {
                        yield return new AutoCorrectedEquipmentIdentifierResult(input, rack);
                    }
                }

                foreach (var module in input.Modules)
                {
                    if (module.HasAutoCorrectedEquipmentIdentifier)
                    {
                        yield return new AutoCorrectedEquipmentIdentifierResult(input, module);
                    }

                    foreach (var accessory in module.Accessories())
                    {
                        if (accessory.HasAutoCorrectedEquipmentIdentifier)
                        {
                            yield return new AutoCorrectedEquipmentIdentifierResult(input, accessory);
                        }
                    }
                }
            }
        }
    }
}
