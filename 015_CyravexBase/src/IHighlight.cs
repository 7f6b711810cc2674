/*
 * Checks whether a set of graph elements can be highlighted, and highlights them.
 */
using System.Collections.Generic;
using Cyravex.Graph;

namespace Cyravex.Base;

public interface IHighlight
{
    bool CanHighlight(IEnumerable<IGraphElement> graphElements);

    void Highlight(IEnumerable<IGraphElement> graphElements);
}
