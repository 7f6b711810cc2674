using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Cyravex.Xml
{
    /// <summary>
    ///     This class allows calls on a null instance that would otherwise thrown an exception or return null.
    ///     For example: Instead of navigating an XML tree and checking IsNull for every node you call directly:
    ///     xDoc.Element("Tag1").Element("TagOf2nd").Element("BaseTypes").Element("DrawnThing").Element("CanFlowOut").Element("CanFlowOut").Value.
    ///     And than you can be sure that it will run until the the Value-Property. Because every nested Element property call
    ///     would return either a NullXElement or itself when calling 'Element'
    /// </summary>
    public class NullXElement : XElement
    {
        /// <summary>
        /// XElement needs a non-empty name, so the type name is used.
        /// </summary>
        public NullXElement() : base(typeof(NullXElement).Name)
        {
        }

        /// <summary>
        /// These members hide rather than override. The null behaviour applies only through a
        /// NullXElement-typed reference; through an XElement reference the base members run.
        /// </summary>
        public new IEnumerable<XElement> Elements
        {
            get { return Enumerable.Empty<XElement>(); }
        }

        /// <summary>
        /// A new instance each time, so a chained call keeps returning NullXElement.
        /// </summary>
        public new NullXElement Element(XName name)
        {
            return new NullXElement();
        }

        public new string Value
        {
            get { return string.Empty; }
        }
    }
}
