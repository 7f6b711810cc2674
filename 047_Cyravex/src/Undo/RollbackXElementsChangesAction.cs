/*
 * Undoes a recorded list of XML changes. Elements recorded as added are detached, and elements
 * recorded as changed get their stored text value back. Other action types are skipped.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Cyravex.Undo
{
  public class RollbackXElementsChangesAction : IPatchRollbackChangesAction<XElement, IEnumerable<Tuple<ActionType, XElement, string>>, string>
  {
    public XElement Execute(AbstractPatch<XElement> patch, IEnumerable<Tuple<ActionType, XElement, string>> changes, string attributeValue)
    {
      if (patch == null)
        throw new ArgumentNullException("patch");
      if (changes == null)
        throw new ArgumentNullException("changes");

      // Changes are applied in the order given, and the patch's root is returned unchanged as an
      // object.
      foreach (var tuple in changes)
      {
        switch (tuple.Item1)
        {
          case ActionType.Add:
            tuple.Item2.Remove();
            break;
          case ActionType.Change:
            tuple.Item2.Value = tuple.Item3;
            break;
        }
      }

      return patch.Value;
    }
  }
}
