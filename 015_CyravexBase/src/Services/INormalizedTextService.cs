/*
 * Returns a string for a graph element, given a prefix and a postfix.
 */
using Cyravex.Graph;

namespace Cyravex.Base.Services
{
    public interface INormalizedTextService
    {
        string GetCatTextId(string prefix, IGraphElement graphElement, string postfix);
    }
}
