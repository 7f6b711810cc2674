/*
 * A numbered segment listing its supply modules and its consumer modules.
 */
namespace Cyravex.SelectionTool.Business.Calculation;

public class PowerSegment
{
    public int Index { get; init; }
    public IEnumerable<Module>? Consumers { get; init; }
    public IEnumerable<Module>? Supplies { get; init; }
}
