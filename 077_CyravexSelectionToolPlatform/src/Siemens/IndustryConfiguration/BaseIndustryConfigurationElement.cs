/*
 * Base class for the XML elements of an industry configuration. Subclasses build their element
 * through CreateXElement, which puts the element name in Namespace once SetNamespace has supplied
 * one. It can also add an xmlns declaration for NamespacePrefix. Prefix and namespace are set
 * separately, and a null or empty argument to SetNamespace leaves the earlier value in place.
 */
using System;
using System.Xml.Linq;
using Cyravex.Xml;

namespace Cyravex.SelectionTool.Platform.Siemens.IndustryConfiguration
{
    public abstract class BaseIndustryConfigurationElement : IConvertibleToXElement
    {
        public abstract XElement ToXElement(bool includeNamespaceAttribute = false);

        public XElement CreateXElement(string name, bool includeNamespaceAttribute, params object[] content)
        {
            // With no namespace set, the name stays unqualified and includeNamespaceAttribute has
            // no effect.
            if (null == Namespace)
            {
                return new XElement(name, content);
            }

            if (includeNamespaceAttribute)
            {
                // The xmlns attribute binds NamespacePrefix to Namespace, so this element and its
                // descendants serialize with that prefix.
                return new XElement(Namespace + name, new XAttribute(XNamespace.Xmlns + NamespacePrefix, Namespace), content);
            }

            return new XElement(Namespace + name, content);
        }

        public XNamespace Namespace { get; private set; }

        public string NamespacePrefix { get; private set; }

        public void SetNamespace(string prefix, XNamespace @namespace)
        {
            if (!String.IsNullOrEmpty(prefix))
            {
                NamespacePrefix = prefix;
            }

            if (null != @namespace)
            {
                Namespace = @namespace;
            }
        }
    }
}
