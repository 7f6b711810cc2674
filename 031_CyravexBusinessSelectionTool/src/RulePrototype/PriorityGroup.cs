/*
 * Read-only value that wraps an integer priority. A default instance has priority 0.
 */
namespace Cyravex.Business.SelectionTool.RulePrototype;

public readonly struct PriorityGroup(int priority)
{
    public int Priority { get; } = priority;
}
