/*
 * Records that a module of a business object requires a given 24 V DC interface;
 * Dc24VInterfaceEnforcer enables it when no has-result carries the same AssociatedObject, Module
 * and InterfaceType.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.General.Results;

internal class NeedsDc24VInterfaceResult : IResult
{
    public NeedsDc24VInterfaceResult(IBusinessObject device, IModule module, Dc24VoltInterfaceType interfaceType)
    {
        AssociatedObject = device;
        Module = module;
        InterfaceType = interfaceType;
    }

    public IModule Module { get; }

    public Dc24VoltInterfaceType InterfaceType { get; set; }

    public IBusinessObject AssociatedObject { get; }
}
