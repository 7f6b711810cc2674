/*
 * Contract for an action that inserts an XElement into a patch, built from a source property and
 * location at a target location with two attribute sets, returning the element and handing back
 * each changed element as an ActionType, XElement and TActionValue tuple through the out
 * parameter.
 */
using Cyravex.Undo;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Cyravex.Graph
{
    public interface IPatchInsertXElementFromPropertyAction<in TLocation, TActionValue>
    {
        XElement Execute(AbstractPatch<XElement> patch, TLocation sourceLocation, TActionValue sourceProperty, TLocation targetLocation, TActionValue targetName, IEnumerable<KeyValuePair<TActionValue, object>> attributes, IEnumerable<KeyValuePair<TActionValue, object>> additionalAttributes, out IEnumerable<Tuple<ActionType, XElement, TActionValue>> changedElements);
    }
}
