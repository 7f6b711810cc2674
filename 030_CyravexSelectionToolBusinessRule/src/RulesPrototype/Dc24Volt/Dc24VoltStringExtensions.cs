/*
 * Parses a solution interface's Dc24VoltInterfaceType string into the enum; unmatched strings and
 * null fall back to None rather than throwing, unlike ToSolutionString in the other direction.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;

static class Dc24VoltStringExtensions
{
    public static Dc24VoltInterfaceType ToDc24VoltInterfaceType(this string id)
    {
        return id switch
        {
            "Dc24Volt1L" => Dc24VoltInterfaceType.L1,
            "Dc24Volt2L" => Dc24VoltInterfaceType.L2,
            "Dc24VoltPowerSupply" => Dc24VoltInterfaceType.PowerSupply,
            "Dc24VoltRedundancy" => Dc24VoltInterfaceType.Redundancy,
            _ => Dc24VoltInterfaceType.None,
        };
    }
}
