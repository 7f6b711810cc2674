/*
 * Flags reverse starters in the extension rack that carry a power cable that is not in the
 * universally compatible ILM power cable group.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules
{
    internal class PowerCableInIlmNotUniversalAfterReverseStarterRule : IRule<IEt200SpDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpDevice device)
        {
            // Only the first rack whose RackType is "Extension" is checked; if there is none, the
            // rule yields nothing.
            var slots = device.Racks.FirstOrDefault(r => r.RackType == "Extension")
                ?.Slots;

            if (slots != null)
            {
                foreach (var slot in slots)
                {
                    // Only the first module in each slot is checked, and an empty slot gives null.
                    var module = slot.Modules.FirstOrDefault();
                    // IsReverseStarter runs first and rejects null, so the && short-circuit keeps
                    // the two cable checks from seeing a null module. One result is yielded for
                    // each matching slot.
                    if (IsReverseStarter(module) && HasPowerCable(module) && !IsUniversalCable(module))
                    {
                        yield return
                            new PowerCableInIlmNotUniversalAfterReverseStarterResult(device, module);
                    }
                }
            }
        }

        private static bool IsUniversalCable(IModule? module)
        {
            return module.Accessories().Any(a => a.IsMemberOfArticleGroup("UniversallyCompatibleIlmPowerCable"));
        }

        private static bool HasPowerCable(IModule? module)
        {
            return module.Accessories().Any(a => a.IsMemberOfArticleGroup("PowerCable"));
        }

        private static bool IsReverseStarter(IModule? module)
        {
            return module != null && module.IsMemberOfArticleGroup("ReverseStarter");
        }
    }
}
