/*
 * Reports a module that occupies the ET200BL interface-module slot position 0.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.ET200BL.Rules
{
    internal sealed class ModuleOnInterfaceSlotPluggedRule : IRule<IEt200BlDevice>
    {
        public IEnumerable<IResult> Execute(IEt200BlDevice device)
        {
            const int InterfaceModuleSlotPositionInRack = 0;

            // Only the first module found at position 0 is reported, so a device yields at most
            // one result. This includes interface modules, since PluggedModules lists every
            // plugged module.
            var moduleOnInterfaceSlot = device.PluggedModules.FirstOrDefault(pM => pM.SlotPositionInRack == InterfaceModuleSlotPositionInRack);
            if (moduleOnInterfaceSlot != null)
            {
                yield return new ModuleOnInterfaceSlotPluggedResult(device, moduleOnInterfaceSlot);
            }
        }
    }
}
