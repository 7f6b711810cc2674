/*
 * A graph action that removes a node from the patch's graph; an element that is not an IXNode is
 * ignored and the graph is returned unchanged.
 */
namespace Cyravex.XGraph.Actions
{
  using System;
  using Cyravex.Graph;
  using Cyravex.Undo;

  public class RemoveXNodeAction : IPatchAction<IXGraph, object, IGraphElement>
  {
    public IXGraph Execute(AbstractPatch<IXGraph> patch, object location, IGraphElement value)
    {
      if (patch == null)
        throw new ArgumentNullException("patch");

      var node = value as IXNode;
      if (node == null)
        return patch.Value;

      patch.Value.RemoveNode(node);
      return patch.Value;
    }
  }
}
