using System;

using System.Linq;
using System.Xml.Linq;

namespace Cyravex.Undo
{
    /// <summary>
    /// Describes a patch operation that performs a copying of an XElement child into another location. The child-element will be manipulated in a way an identification attribute and its value will be added. To clone an XML content use <seealso cref="IPatchReplaceAction{TPatchValue,TLocation,TActionValue}"/>.
    /// </summary>
    /// <typeparam name="TLocation"></typeparam>
    /// <typeparam name="TActionValue"></typeparam>
    public interface IPatchCopyXElementChildAction<in TLocation, in TActionValue>
    {
        /// <summary>
        /// Copies a given XElement child from one location to another. The child (<paramref name="sourceChildElement"/>) located at <paramref name="sourcelocation"/> with the given identification value via <paramref name="targetIdentifierInSource"/> will be copied to another location <paramref name="targetLocation"/>. It will be identified by a new identification value (<paramref name="targetChildElement"/>) and either will replace an existing element denoted by <paramref name="targetIdPredicate"/> at <paramref name="targetLocation"/> or it will be stored additionally into it.
        /// A <paramref name="targetElementTuple"/> will be returned which describes whether the element has been added to the target location or replaced an existing element.
        /// If the copying is not possible, null will be returned.
        /// </summary>
        /// <param name="patch"></param>
        /// <param name="sourcelocation">The location where the child is originally located.</param>
        /// <param name="sourceChildElement">The value of the child to be copied.</param>
        /// <param name="targetIdentifierInSource">The identifier of the child to be copied.</param>
        /// <param name="targetLocation">The destination of the childs copy.</param>
        /// <param name="targetChildElement">The value added to identify the child copied.</param>
        /// <param name="targetIdPredicate">The predicate to identify an existing child located at the destination.</param>
        /// <param name="targetElementTuple">The result of the copy process.</param>
        XElement Execute(AbstractPatch<XElement> patch, TLocation sourcelocation, TActionValue sourceChildElement, Func<XElement, TActionValue> targetIdentifierInSource, TLocation targetLocation, TActionValue targetChildElement, Func<XElement, string, bool> targetIdPredicate, out Tuple<ActionType, XElement, string> targetElementTuple);
    }
}
