/*
 * Always yields exactly one FailSafeModuleResult, even when no module qualifies. It carries every
 * module in every slot of every rack whose IsFailsafe article property reads as true. The filter
 * is a deferred query, evaluated only when it is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules
{
    #nullable enable
    internal class FailsafeModulesRule : IRule<IEt200SpDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpDevice device)
        {
            var failsafeModules = device.Racks
                .SelectMany(r => r.Slots.SelectMany(s=>s.Modules))
                .Where(m=>m.GetArticlePropertyValueWithUnit("IsFailsafe").AsBool());
            
            yield return new FailSafeModuleResult(device, failsafeModules);
        }
    }
}
