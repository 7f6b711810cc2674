/*
 * Exposes a solution graph through a get-only Graph property.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Plugin
{
    public interface IReadOnlyGraphImplementation
    {
        ISolutionGraph Graph { get; }
    }
}
