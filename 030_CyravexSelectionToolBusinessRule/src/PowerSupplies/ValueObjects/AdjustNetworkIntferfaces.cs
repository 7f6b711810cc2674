/*
 * Holds an article together with an integer Delta; both are set once in the constructor and cannot
 * be changed afterwards.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.PowerSupplies.ValueObjects;

internal class AdjustNetworkIntferfaces
{
    public Article Article { get; }
    public int Delta { get; }

    public AdjustNetworkIntferfaces(Article article, int delta)
    {
        Article = article;
        Delta = delta;
    }
}
