using System.Collections.Generic;
using System.Xml.Linq;

namespace Cyravex.Undo
{
    /// <summary>
    /// Descibes a patch operation that performs the removal of an <see cref="XElement"/>s with the given attributes.
    /// </summary>
    /// <typeparam name="TLocation"></typeparam>
    public interface IPatchRemoveXElementAction<in TLocation>
    {
        /// <summary>
        /// Removes an <see cref="XElement"/> with the given attributes in <paramref name="pairs"/> at a specified <paramref name="location"/>. If multiple elements are affected, only the first one is removed.
        /// The result of the removal operation is the affected targeted <see cref="XElement"/> if matching and null if nothing could be matched.
        /// </summary>
        /// <param name="patch"></param>
        /// <param name="location"></param>
        /// <param name="pairs"></param>
        XElement Execute(AbstractPatch<XElement> patch, TLocation location, IEnumerable<KeyValuePair<string, string>> pairs);
    }
}
