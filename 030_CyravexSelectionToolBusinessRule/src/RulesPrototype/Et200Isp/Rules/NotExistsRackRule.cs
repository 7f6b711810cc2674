/*
 * Gives one ExistsRackResult per rack of the device, or a single NotExistsRackResult when the
 * device has no racks. ExistingRackEnforcer acts on the latter.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp.Rules;

internal class NotExistsRackRule : IRule<IEt200IspDevice>
{
    public IEnumerable<IResult> Execute(IEt200IspDevice device)
    {
        return device.Racks
            .Select(r => new ExistsRackResult<IEt200IspDevice>(device, r))
            .DefaultIfEmpty<IResult>(new NotExistsRackResult<IEt200IspDevice>(device));
    }
}
