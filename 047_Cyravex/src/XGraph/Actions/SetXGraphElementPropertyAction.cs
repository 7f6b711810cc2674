/*
 * A graph action that writes a value fixed at construction into a named property of a graph
 * element, using the location's text as the property name.
 */
namespace Cyravex.XGraph.Actions
{
  using System;

  using Cyravex.Collections.Generic;
  using Cyravex.Graph;
  using Cyravex.Runtime.Serialization;
  using Cyravex.Undo;

  public class SetXGraphElementPropertyAction : IPatchAction<IXGraph, object, IGraphElement>
  {
    public SetXGraphElementPropertyAction(object value)
    {
      var type = value?.GetType();
      // Non-scalar values that implement IScalarTypeCollection<> are deep-cloned, so later edits
      // to the caller's collection do not change what gets written; other values, including null,
      // are stored as given.
      if ((type != null) && (!type.IsScalarType() && type.ImplementsGenericInterface(typeof(IScalarTypeCollection<>))))
        Value = SerializationHelper.DeepClone(value);
      else
        Value = value;
    }

    public object Value { get; set; }

    public IXGraph Execute(AbstractPatch<IXGraph> patch, object location, IGraphElement value)
    {
      if (patch == null)
        throw new ArgumentNullException("patch");

      if (location == null)
        throw new ArgumentNullException("location");

      string position = location.ToString();
      if (string.IsNullOrEmpty(position))
        throw new ArgumentNullException("location");

      // The element is not null-checked, and a false result from SetProperty is raised as a plain
      // Exception.
      if (!value.SetProperty(position, Value, true))
        throw new Exception("set property failed.");
            
      return patch.Value;
    }
  }
}
