using System.Xml.Linq;

namespace Cyravex.Xml
{
    /// <summary>
    /// Defines an object that can be converted to an XElement.
    /// </summary>
    public interface IConvertibleToXElement
    {
        /// <summary>
        /// Converts an object to an XElement.
        /// </summary>
        /// <param name="includeNamespaceAttribute">Specifies whether or not a namespace attribute should be included or not.</param>
        /// <returns>Returns an XElement that represents the current instance.</returns>
        XElement ToXElement(bool includeNamespaceAttribute = false);
    }
}
