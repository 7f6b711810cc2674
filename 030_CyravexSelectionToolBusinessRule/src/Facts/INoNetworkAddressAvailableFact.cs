/*
 * A rule fact that carries only the Network it concerns.
 */
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.Facts;

public interface INoNetworkAddressAvailableFact : IFact
{
    Network Network { get; }
}
