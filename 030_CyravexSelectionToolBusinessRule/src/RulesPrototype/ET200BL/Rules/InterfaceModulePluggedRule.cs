/*
 * Reports one result per interface module plugged into the ET200BL device's racks, so a device
 * without interface modules yields none; the investigator then checks each module's slot.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.ET200BL.Rules
{
    internal sealed class InterfaceModulePluggedRule : IRule<IEt200BlDevice>
    {
        public IEnumerable<IResult> Execute(IEt200BlDevice device)
        {
            return device.PluggedInterfaceModules.Select(pluggedInterfaceModule => new InterfaceModuleIsPluggedInRackResult(device, pluggedInterfaceModule));
        }
    }
}
