/*
 * Sets how many of one accessory, given by its mlfb, the order list in the given solution graph
 * should hold.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Enforcers;

public interface IOrderListAccessoriesUpdater
{
    void AdjustAccessoryCount(string mlfb, int totalRequiredCount, ISolutionGraph graph);
}
