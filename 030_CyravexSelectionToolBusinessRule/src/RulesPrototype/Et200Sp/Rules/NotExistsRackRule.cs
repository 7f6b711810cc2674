/*
 * Yields a NotExistsRackResult when no rack on the device has the Mlfb compared here.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules;

internal class NotExistsRackRule: IRule<IEt200SpDevice>
{
    public IEnumerable<IResult> Execute(IEt200SpDevice device)
    {
        // All is true for an empty collection, so a device with no racks also gets the result.
        if (device.Racks.ToList().All(r=>r.Mlfb != "6ES5710-8MA11"))
        {
            yield return new NotExistsRackResult<IEt200SpDevice>(device);
        }
    }
}
