/*
 * Graph search depth: Recursive, the zero default, or CurrentLevel only.
 */
namespace Cyravex.Business.ProductDefinition.Model
{
    public enum GraphSearchLevels
    {
        Recursive,
        CurrentLevel
    }
}
