/*
 * Callback contract with one OnSelected overload for each selectable model type: Area, Function,
 * Group and TwoChannelGroup.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;

public interface ISelectionListener
{
    public void OnSelected(Area area);
    public void OnSelected(Function function);
    public void OnSelected(Group group);
    public void OnSelected(TwoChannelGroup group);
}
