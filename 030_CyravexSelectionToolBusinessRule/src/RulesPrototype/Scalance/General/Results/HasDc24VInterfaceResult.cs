/*
 * Records that a module of a business object already has a given 24 V DC interface;
 * Dc24VInterfaceEnforcer compares its AssociatedObject, Module and InterfaceType with
 * needs-results to decide what to disable.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.General.Results;

internal class HasDc24VInterfaceResult : IResult
{
    public HasDc24VInterfaceResult(IBusinessObject input, IModule module, Dc24VoltInterfaceType interfaceType)
    {
        AssociatedObject = input;
        Module = module;
        InterfaceType = interfaceType;
    }

    public IModule Module { get; }

    public Dc24VoltInterfaceType InterfaceType { get; }

    public IBusinessObject AssociatedObject { get; }
}
