/*
 * Yields one BaseUnitTypeUPluggedResult, with the slot position, for each plugged module that has
 * an accessory whose BuType property is "U0" and whose Einspeisung property is "Ohne". Modules
 * without such an accessory are skipped.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules
{
    #nullable enable
    internal class BaseUnitTypeUPluggedRule : IRule<IEt200SpDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpDevice device)
        {
            foreach (var pluggedModule in device.PluggedModules)
            {
                // FirstOrDefault stops at the first matching accessory, so a module yields once
                // however many accessories match.
                if(pluggedModule.Accessories().FirstOrDefault(a => a.GetArticlePropertyValue("BuType") == "U0" && a.GetArticlePropertyValue("Einspeisung") == "Ohne") == null)
                   continue;
                yield return new BaseUnitTypeUPluggedResult(device, pluggedModule.SlotPositionInRack);
            }
        }
    }
}
