/*
 * Internal contract for a component driven by one parameterless Run call that returns nothing.
 */
namespace Cyravex.SelectionTool.Program.Solution.RulePrototype;

internal interface IEngine
{
    void Run();
}
