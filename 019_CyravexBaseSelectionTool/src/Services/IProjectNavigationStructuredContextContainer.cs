/*
 * Declares a single setter that hands a StructuredContextContainer to the implementer.
 */
using Cyravex.Structures;

namespace Cyravex.Base.SelectionTool.Services;

public interface IProjectNavigationStructuredContextContainer
{
    void SetContainer(StructuredContextContainer container);
}
