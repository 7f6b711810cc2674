/*
 * Undoes one edit recorded by the child-copy action: an added property element is detached from
 * its parent, and a changed one gets its old text back.
 */
namespace Cyravex.Undo
{
	using System;
	using System.Xml.Linq;

	public class ChangeOrRemoveXmlElementAction : IPatchRemoveAction<XElement, Tuple<ActionType, XElement, string>, string, Tuple<ActionType, XElement, string>>
  {
    public XElement Execute(AbstractPatch<XElement> patch, Tuple<ActionType, XElement, string> targetElementTuple, string attributeValue, out Tuple<ActionType, XElement, string> removed)
    {
      if (patch == null)
        throw new ArgumentNullException("patch");

      if (targetElementTuple == null)
        throw new ArgumentNullException("targetElementTuple");

		  // A Remove record is left untouched, attributeValue is ignored, and the same tuple is
		  // handed back as removed.
		  switch (targetElementTuple.Item1)
		  {
        case ActionType.Add:
  				targetElementTuple.Item2.Remove();
				  break;

		    case ActionType.Change:
  				targetElementTuple.Item2.Value = targetElementTuple.Item3;
				  break;
		  }

		  removed = targetElementTuple;

			return patch.Value;
		}
	}
}
