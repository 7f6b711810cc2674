/*
 * Manages the 24 V network interfaces attached directly to one article in the solution graph.
 * Queries keep only the article's interfaces of network type Dc24Volt and match them by their
 * Dc24VoltInterfaceType property. Enable reuses a matching interface or asks the calculation
 * service to create one, Disable asks it to remove one, and Needs defers to it for the L1 and L2
 * decisions.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;

class Dc24VoltInterfaceSet : IDc24VoltInterfaceSet
{
    private readonly Article _ofArticle;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IDc24VoltCalculationService _calculationService;

    public Dc24VoltInterfaceSet(Article ofArticle, ISolutionGraph solutionGraph, IDc24VoltCalculationService calculationService)
    {
        _ofArticle = ofArticle;
        _solutionGraph = solutionGraph;
        _calculationService = calculationService;
    }

    /// <summary>
    /// Null property values are skipped, but unrecognised strings become None, so Has(None) is true
    /// when some interface carries an unknown type string.
    /// </summary>
    public bool Has(Dc24VoltInterfaceType ofType) => SolutionNetworkInterfaces()
        .Select(Dc24VoltType)
        .Where(type => type != null)
        .Select(type => type.ToDc24VoltInterfaceType())
        .Contains(ofType);

    /// <summary>
    /// Only L1 and L2 are decided by the calculation service; PowerSupply, Redundancy and None
    /// always give false.
    /// </summary>
    public bool Needs(Dc24VoltInterfaceType interfaceType) => interfaceType switch
    {
        Dc24VoltInterfaceType.L1 => _calculationService.NeedsNetworkInterface1L(_solutionGraph, _ofArticle),
        Dc24VoltInterfaceType.L2 => _calculationService.NeedsNetworkInterface2L(_solutionGraph, _ofArticle),
        _ => false,
    };
    /// <summary>
    /// Calling Enable twice wraps the same existing interface instead of creating a second one.
    /// Enable(None) throws ArgumentOutOfRangeException on either branch, because ToSolutionString
    /// has no case for None.
    /// </summary>
    public IDc24VoltInterface Enable(Dc24VoltInterfaceType interfaceType)
    {
        if (Has(interfaceType))
        {
            return ToInterface(SolutionInterface(interfaceType));
        }

        return ToInterface(
            _calculationService.CreateAndGetNetworkInterface(
                _solutionGraph,
                _ofArticle,
                interfaceType.ToSolutionString()));
    }

    /// <summary>
    /// An absent interface makes this a no-op; when several match, only the first is removed.
    /// </summary>
    public void Disable(Dc24VoltInterfaceType interfaceType)
    {
        NetworkInterface networkInterface = SolutionInterface(interfaceType);
        if (networkInterface != null)
        {
            _calculationService.RemoveNetworkInterfaces(_solutionGraph, networkInterface.Yield());
        }
    }

    private static string Dc24VoltType(NetworkInterface ofInterface) =>
        ofInterface?.GetProperty("Dc24VoltInterfaceType") as string;

    private System.Collections.Generic.IEnumerable<NetworkInterface> SolutionNetworkInterfaces()
    {
        return _ofArticle.GetNetworkInterfacesDirect(_solutionGraph).Where(ni => ni.NetworkType == "Dc24Volt");
    }

    /// <summary>
    /// Matching compares raw property strings, so only interfaces whose string equals the mapped
    /// value, such as Dc24Volt1L for L1, are found.
    /// </summary>
    private NetworkInterface SolutionInterface(Dc24VoltInterfaceType ofType) => SolutionNetworkInterfaces()
        .FirstOrDefault(ni => Dc24VoltType(ni) == ofType.ToSolutionString());

    /// <summary>
    /// A created interface whose property is missing or unrecognised yields the null-object wrapper
    /// instead of a Dc24VoltInterface.
    /// </summary>
    private static IDc24VoltInterface ToInterface(NetworkInterface dc24VoltInterface) =>
        (Dc24VoltType(dc24VoltInterface)?.ToDc24VoltInterfaceType() ?? Dc24VoltInterfaceType.None) switch
    {
        Dc24VoltInterfaceType.None => new NullDc24VoltInterface(), 
        _ => new Dc24VoltInterface(dc24VoltInterface),
    };
}
