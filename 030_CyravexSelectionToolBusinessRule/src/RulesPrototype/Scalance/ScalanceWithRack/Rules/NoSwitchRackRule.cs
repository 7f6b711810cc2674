/*
 * Yields one NotExistsRackResult when the device's SwitchRack is a NullRack, otherwise nothing;
 * SwitchWithoutRackInvestigator turns that result into a hint.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceWithRack.Rules;

internal class NoSwitchRackRule : IRule<IScalanceWithRackDevice>
{
    public IEnumerable<IResult> Execute(IScalanceWithRackDevice input)
    {
        if (input.SwitchRack is NullRack)
        {
            yield return new NotExistsRackResult<IScalanceWithRackDevice>(input);
        }
    }
}
