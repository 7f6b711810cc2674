/*
 * Base for rules that report which modules of a Scalance device require one fixed 24 V DC
 * interface type. Subclasses choose the modules through ArticlesToCheck. Execute emits one
 * NeedsDc24VInterfaceResult for each chosen module whose Dc24VoltInterfaces.Needs returns true for
 * that type.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.General.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.General.Rules;

internal abstract class NeedsDc24VInterfaceRuleBase<T> : IRule<T> where T : IScalanceDevice
{
    private readonly Dc24VoltInterfaceType _interfaceType;

    protected NeedsDc24VInterfaceRuleBase(Dc24VoltInterfaceType interfaceType)
    {
        _interfaceType = interfaceType;
    }

    protected abstract IEnumerable<IModule> ArticlesToCheck(T device);

    public IEnumerable<IResult> Execute(T input)
    {
        // Deferred: modules are checked only when the caller enumerates the results, and no module
        // needing the type gives an empty sequence.
        return ArticlesToCheck(input)
            .Where(m => m.Dc24VoltInterfaces.Needs(_interfaceType))
            .Select(m => new NeedsDc24VInterfaceResult(input, m, _interfaceType));
    }
}
