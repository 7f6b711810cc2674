/*
 * Walks a configuration XML tree top-down and checks that required elements are present and
 * correctly named. It throws SiemensIndustryConfigurationVisitorException at the first missing
 * element. Control passes from the root to business and then solution, and from there to
 * properties, projects and devices. Projects can nest further projects and devices, and devices
 * and articles can nest articles. The base methods only validate; each one is virtual, so a
 * subclass can read data while keeping this traversal order. All element names are matched without
 * an XML namespace.
 */
using System;
using System.Xml.Linq;

namespace Cyravex.SelectionTool.Platform.File
{
    /// <summary>
    ///  Default visitor for a cses configuration file
    ///  Visitor-Idea: http://www.codeproject.com/KB/cs/XMLSaxAndDOM.aspx
    ///                http://www.codeproject.com/KB/cs/VisitorPatternInCSharp.aspx
    /// </summary>
    public class SiemensIndustryConfigurationVisitor
    {
        /// <summary>
        /// Constants used for serialization
        /// </summary>
        public struct Xml
        {
            /// <summary>
            /// Constants for element names
            /// </summary>
            public struct Element
            {
                /// <summary>
                /// Names are compared as XName values, so matching is case-sensitive, and an
                /// element written "Article" is not found.
                /// </summary>
                public const string Article = "article";
                public const string Articles = "articles";
                public const string Business = "business";
                public const string Device = "device";
                public const string Devices = "devices";
                public const string NetworkConnection = "networkConnection";
                public const string NetworkConnections = "networkConnections";
                public const string Project = "project";
                public const string Projects = "projects";
                public const string Properties = "properties";
                public const string Property = "property";
                public const string SiemensIndustryConfiguration = "siemensIndustryConfiguration";
                public const string Solution = "solution";
            }


            /// <summary>
            /// Constants for element attributes
            /// </summary>
            public struct Attribute
            {
                public const string OrderNumber = "OrderNumber";
                public const string Type = "Type";
            }

            /// <summary>
            /// Constants for parameter properties
            /// </summary>
            public struct Property
            {
                public struct Key
                {
                    public const string Name = "Name";
                    public const string Type = "Type";
                }
            }
        }


        #region Aufzählung der definierten XML-Element im Konfigfile in ihrer Aufbaureihenfolge) -------

        /// <summary>
        /// Check whether the element is correct
        /// </summary>
        protected void CheckElement(XElement element, string name)
        {
            // The check fails for a null element, a different local name, or any XML namespace on
            // the element. For example, <business> under xmlns="urn:x" has the XName
            // {urn:x}business, which does not equal "business".
            if ((element == null) ||
                ((XName)name != element.Name))
            {
                throw new SiemensIndustryConfigurationVisitorException("missing element " + name);
            }
        }


        /// <summary>
        /// item
        /// </summary>
        public void Visit(XElement root)
        {
            // The element passed in must itself be named siemensIndustryConfiguration, so passing
            // its parent fails the first check.
            this.VisitSiemensIndustryConfiguration(root);
        }

        /// <summary>
        /// item
        /// </summary>
        protected virtual void VisitArticle(XElement element)
        {
            CheckElement(element, Xml.Element.Article);
            // Properties are optional here, and VisitProperties returns quietly when they are
            // absent.
            VisitProperties(element.Element(Xml.Element.Properties));

            // Persistence data
            XElement networkConnections = element.Element(Xml.Element.NetworkConnections);
            // Only the first networkConnections child is visited, because Element returns a single
            // match.
            if (networkConnections != null)
            {
                VisitNetworkConnections(networkConnections);
            }

            XElement articles = element.Element(Xml.Element.Articles);
            // Nested articles recurse through VisitArticles, so the recursion depth follows the
            // XML nesting; a missing articles element is allowed.
            VisitArticles(articles);
        }

        /// <summary>
        /// item
        /// </summary>
        protected virtual void VisitArticles(XElement element)
        {
            // Artikels ca. v2.0 noch nicht in Ausgabe vorhanden 
            if (element == null)
                return;

            // When reached from VisitArticle or VisitDevice the name always matches, because
            // Element found the element by this name. The check matters for direct calls from
            // subclasses.
            CheckElement(element, Xml.Element.Articles);
            // Children with other names are skipped without error, in document order.
            foreach (XElement xArticle in element.Elements(Xml.Element.Article))
            {
                VisitArticle(xArticle);
            }
        }

        /// <summary>
        /// item
        /// </summary>
        protected virtual void VisitBusiness(XElement element)
        {
            CheckElement(element, Xml.Element.Business);

            // business must contain a solution element; a missing one reaches CheckElement as null
            // and throws "missing element solution".
            VisitSolution(element.Element(Xml.Element.Solution));
        }

        /// <summary>
        /// item
        /// </summary>
        protected virtual void VisitDevice(XElement element)
        {
            CheckElement(element, Xml.Element.Device);
            VisitProperties(element.Element(Xml.Element.Properties));

            XElement articles = element.Element(Xml.Element.Articles);
            VisitArticles(articles);
        }

        /// <summary>
        /// item
        /// </summary>
        protected virtual void VisitDevices(XElement element)
        {
            // Devices ca. v2.0 noch nicht in Ausgabe vorhanden 
            if (element == null)
                return;

            // A missing devices element is allowed, and each device child is visited in document
            // order.
            CheckElement(element, Xml.Element.Devices);
            foreach (XElement xDevice in element.Elements(Xml.Element.Device))
            {
                VisitDevice(xDevice);
            }
        }

        /// <summary>
        /// item
        /// </summary>
        protected virtual void VisitNetworkConnection(XElement element)
        {
            // Persistence data
            CheckElement(element, Xml.Element.NetworkConnection);
            VisitProperties(element.Element(Xml.Element.Properties));
        }

        /// <summary>
        /// item
        /// </summary>
        protected virtual void VisitNetworkConnections(XElement element)
        {
            // Persistence data
            if (element == null)
                return;

            // The shown caller passes only a non-null element, but this guard also covers null
            // from subclass callers.
            CheckElement(element, Xml.Element.NetworkConnections);
            foreach (XElement networkConnection in element.Elements(Xml.Element.NetworkConnection))
            {
                VisitNetworkConnection(networkConnection);
            }
        }

        /// <summary>
        /// item
        /// </summary>
        protected virtual void VisitProject(XElement element)
        {
            CheckElement(element, Xml.Element.Project);

            VisitProperties(element.Element(Xml.Element.Properties));

            // Nested projects, with all of their own content, are visited before this project's
            // devices.
            XElement projects = element.Element(Xml.Element.Projects);
            VisitProjects(projects);

            XElement devices = element.Element(Xml.Element.Devices);
            VisitDevices(devices);
        }

        /// <summary>
        /// item
        /// </summary>
        protected virtual void VisitProjects(XElement element)
        {
            // A solution or project without a projects element is valid.
            if (element == null)
                return;

            CheckElement(element, Xml.Element.Projects);
            foreach (XElement xProject in element.Elements(Xml.Element.Project))
            {
                VisitProject(xProject);
            }
        }

        /// <summary>
        /// item
        /// </summary>
        protected virtual void VisitProperties(XElement element)
        {
            // Unlike CheckElement, a wrong or missing properties element is ignored rather than
            // rejected. Only the local name is compared, so a namespaced properties element passes
            // here, although property children in that namespace are not found by the lookup
            // below.
            if ((element == null) ||
                (Xml.Element.Properties != element.Name.LocalName))
                return;

            foreach (XElement xProperty in element.Elements(Xml.Element.Property))
            {
                VisitProperty(xProperty);
            }
        }

        /// <summary>
        /// item
        /// </summary>
        protected virtual void VisitProperty(XElement element)
        {
            // The base implementation only validates the name, and overrides add the handling of
            // each property.
            CheckElement(element, Xml.Element.Property);
        }

        /// <summary>
        /// item
        /// </summary>
        protected virtual void VisitSiemensIndustryConfiguration(XElement element)
        {
            CheckElement(element, Xml.Element.SiemensIndustryConfiguration);
            
            // business is required directly under the root, and nothing else at this level is
            // visited.
            VisitBusiness(element.Element(Xml.Element.Business));
        }

        /// <summary>
        /// item
        /// </summary>
        protected virtual void VisitSolution(XElement element)
        {
            CheckElement(element, Xml.Element.Solution);
            
            VisitProperties(element.Element(Xml.Element.Properties));

            // Projects, including everything nested in them, are visited before the solution's
            // devices.
            XElement projects = element.Element(Xml.Element.Projects);
            VisitProjects(projects);

            XElement devices = element.Element(Xml.Element.Devices);
            VisitDevices(devices);
        }

        #endregion //Aufzählung der definierten XML-Element im Konfigfile in ihrer Aufbaureihenfolge)
    }
}
