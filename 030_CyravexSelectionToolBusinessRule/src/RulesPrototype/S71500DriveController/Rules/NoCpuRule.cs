/*
 * Yields a single NoCpuResult for a drive controller device whose Cpus sequence is empty, and
 * nothing otherwise. Any stops at the first wrapped CPU, but Cpus still builds its filtered list
 * in full first.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500DriveController.Rules
{
    public class NoCpuRule : IRule<IS71500DriveControllerDevice>
    {
        public IEnumerable<IResult> Execute(IS71500DriveControllerDevice input)
        {
            if (!input.Cpus.Any())
            {
                yield return new NoCpuResult<IS71500DriveControllerDevice>(input);
            }
        }
    }
}
