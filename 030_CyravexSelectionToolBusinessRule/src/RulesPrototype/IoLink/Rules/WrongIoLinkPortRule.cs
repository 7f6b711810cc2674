/*
 * Reports an IO-Link device when the PortTypeB value of its master module differs from that of the
 * device's first module.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.IoLink.Rules;

internal class WrongIoLinkPortRule : IRule<IIoLinkDevice>
{
    public IEnumerable<IResult> Execute(IIoLinkDevice input)
    {
        // A missing module, a missing property or an unparsable value leaves the flag false. For
        // example, a master without PortTypeB facing a module reading "true" counts as a mismatch.
        var _ = bool.TryParse(input.GetMasterModule()?.GetArticlePropertyValue("PortTypeB"), out var outPortTypeB);
        var __ = bool.TryParse(input.Modules.FirstOrDefault()?.GetArticlePropertyValue("PortTypeB"), out var inPortTypeB);

        if (outPortTypeB != inPortTypeB)
        {
            yield return new WrongIoLinkPortResult(input);
        }
    }
}
