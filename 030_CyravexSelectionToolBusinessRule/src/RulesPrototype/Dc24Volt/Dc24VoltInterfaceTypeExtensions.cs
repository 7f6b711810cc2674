/*
 * Maps each concrete 24 V interface type to the property string stored on solution interfaces;
 * None or any other value throws ArgumentOutOfRangeException, so callers must pass a concrete
 * type.
 */
using System;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;

static class Dc24VoltInterfaceTypeExtensions
{
    public static string ToSolutionString(this Dc24VoltInterfaceType type) => type switch
    {
        Dc24VoltInterfaceType.L1 => "Dc24Volt1L",
        Dc24VoltInterfaceType.L2 => "Dc24Volt2L",
        Dc24VoltInterfaceType.PowerSupply => "Dc24VoltPowerSupply",
        Dc24VoltInterfaceType.Redundancy => "Dc24VoltRedundancy",
        _ => throw new ArgumentOutOfRangeException(nameof(type), type, null),
    };
}
