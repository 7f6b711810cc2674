/*
 * A graph action that reattaches one end of an edge to a node fixed at construction; the
 * location's text names which end.
 */
namespace Cyravex.XGraph.Actions
{
  using System;

  using Cyravex.Graph;
  using Cyravex.Undo;

  public class SetXEdgeXNodeAction : IPatchAction<IXGraph, object, IGraphElement>
  {
    private const string Source = "Source";

    private const string Target = "Target";

    /// <summary>
    /// Construction fails unless the value is an IXNode; Execute uses this stored node, not its own
    /// value argument, as the new end.
    /// </summary>
    public SetXEdgeXNodeAction(IGraphElement value)
    {
      var node = value as IXNode;
      if (node == null)
        throw new ArgumentException("value is not of type INode");

      Value = node;
    }

    public IXNode Value { get; set; }

    public IXGraph Execute(AbstractPatch<IXGraph> patch, object location, IGraphElement value)
    {
      if (patch == null)
        throw new ArgumentNullException("patch");

      if (location == null)
        throw new ArgumentNullException("location");

      // The location is compared as text and must be exactly "Source" or "Target"; any other text
      // throws NotImplementedException.
      string position = location.ToString();
      if (string.IsNullOrEmpty(position))
        throw new ArgumentNullException("location");

      // A value that is not an edge leaves the graph unchanged.
      var edge = value as IXEdge;
      if (edge == null)
        return patch.Value;

      switch (position)
      {
        case Source:
          edge.Source = Value;
          break;

        case Target:
          edge.Target = Value;
          break;

        default:
          throw new NotImplementedException(position);
      }

      return patch.Value;
    }
  }
}
