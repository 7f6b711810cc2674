/*
 * Reports when a device's input address space exceeds its maximum. Energy meter bytes are
 * subtracted first if an interface module with one fixed Mlfb is plugged. It yields at most one
 * AddressSpaceInputExceededResult carrying both values in bytes. Nothing is yielded when no
 * interface module is plugged, no slot holds a module, or either value is null.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules
{
    #nullable enable
    internal class AddressSpaceInputExceededRule : IRule<IEt200SpDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpDevice input)
        {
            if(!input.PluggedInterfaceModules.Any()) yield break;
            // Flattens every rack's slots, but only the first occupied slot matters, because every
            // path after it ends the enumeration.
            foreach (var slot in input.Racks.Select(rack => rack.Slots.ToList()).SelectMany(slots => slots))
            {
                if (!slot.Modules.Any()) continue;
                var addressSpace = input.AddressSpace;
                var maxAddressSpace = input.MaxAddressSpace;
                if (input.PluggedInterfaceModules.FirstOrDefault(module => module.Mlfb == "6ES7155-6AR01-0AN0") != null)
                    addressSpace -= input.EnergyMeterBytes;

                // Null values end the sequence without a result instead of being compared.
                if (addressSpace.IsNull || maxAddressSpace.IsNull) yield break;
                if(addressSpace <= maxAddressSpace) yield break;
                yield return new AddressSpaceInputExceededResult(input, addressSpace.AsUnit(Unit.Byte), maxAddressSpace.AsUnit(Unit.Byte));

                // Stops after the first result so the device is reported once.
                break;
            }
        }
    }
}
