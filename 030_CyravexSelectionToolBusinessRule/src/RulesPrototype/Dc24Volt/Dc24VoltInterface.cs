/*
 * Wraps one network interface and reports its 24 V role from the interface's Dc24VoltInterfaceType
 * string property.
 */
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;

class Dc24VoltInterface : IDc24VoltInterface
{
    private readonly NetworkInterface _networkInterface;

    public Dc24VoltInterface(NetworkInterface networkInterface)
    {
        _networkInterface = networkInterface;
    }

    /// <summary>
    /// The property is read on each access; a null interface or missing property gives None, and an
    /// unrecognised string also maps to None.
    /// </summary>
    public Dc24VoltInterfaceType Type => Dc24VoltType(_networkInterface) switch
    {
        null => Dc24VoltInterfaceType.None, 
        var type => type.ToDc24VoltInterfaceType(),
    };

    private static string Dc24VoltType(NetworkInterface ofInterface) =>
        ofInterface?.GetProperty("Dc24VoltInterfaceType") as string;
}
