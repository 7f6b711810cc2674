/*
 * Holds the message text reported when a solution-graph rule finds no graph, nested under
 * SolutionGraph so it reads as ConstraintViolations.SolutionGraph.GraphDoesNotExist.
 */
namespace Cyravex.SelectionTool.Business.Rules;

public struct ConstraintViolations
{
    public struct SolutionGraph
    {
        public const string GraphDoesNotExist = "graph does not exist";
    }
}
