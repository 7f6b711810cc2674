/*
 * Yields one HasCpuPluggedResult when at least one plugged module belongs to the Cpu article
 * group. Several CPU modules still give a single result, and none gives no result.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules
{
    #nullable enable
    internal class HasCpuPluggedRule : IRule<IEt200SpDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpDevice device)
        {
            const string cpu = "Cpu";
            if (device.PluggedModules.Any(mod => mod.IsMemberOfArticleGroup(cpu)))
                yield return new HasCpuPluggedResult<IEt200SpDevice>(device);
        }
    }
}
