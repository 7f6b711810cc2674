/*
 * Immutable pair of an output count and a current, set once through the primary constructor.
 */
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Rules;

internal class CnxModule(int outputs, ValueWithUnit current)
{
    public int Outputs { get; } = outputs;

    public ValueWithUnit Current { get; } = current;
}
