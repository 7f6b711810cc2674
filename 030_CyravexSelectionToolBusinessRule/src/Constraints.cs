/*
 * Groups the constraint names checked by solution-graph rules as string constants. They are nested
 * under SolutionGraph so callers write Constraints.SolutionGraph.GraphExists.
 */
namespace Cyravex.SelectionTool.Business.Rules;

public struct Constraints
{
    public struct SolutionGraph
    {
        public const string CanAddProject = "can add project";
        public const string CanAddSolution = "can add solution";
        public const string GraphExists = "graph exists";
        public const string SolutionExists = "solution exists";
    }
}
