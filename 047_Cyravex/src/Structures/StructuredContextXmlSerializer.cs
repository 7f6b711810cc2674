/*
 * Converts between XML and a StructuredContextContainer. Reading starts at a contexts root and
 * descends through context, groups, group, categories, category, elements and element, with
 * properties lists at context, category and element level. Each step checks the element name,
 * throws ArgumentException on a mismatch and asks the factory for every object it creates. Writing
 * walks the same tree back, skipping contexts that are empty or have no groups and leaving out
 * empty properties lists. All names come from the nested Xml constants, which both directions
 * share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Cyravex.Reflection;
using Cyravex.Xml;


namespace Cyravex.Structures
{
    public class StructuredContextXmlSerializer
    {
        /// <summary>
        /// An empty string is rejected with ArgumentNullException, just like null. Malformed XML
        /// makes XElement.Parse throw, and a root not named contexts throws ArgumentException.
        /// </summary>
        public static StructuredContextContainer Deserialize(string xml, AbstractStructuredContextFactory factory)
        {
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("xml");
            }

            if (null == factory)
            {
                throw new ArgumentNullException("factory");
            }

            XElement element = XElement.Parse(xml);
            return DeserializeStructuredContextContainer(element, factory);
        }

        /// <summary>
        /// Does the same as the string overload for an already parsed tree. The element itself must
        /// be the contexts root, not a document or a child of it.
        /// </summary>
        public static StructuredContextContainer Deserialize(XElement element, AbstractStructuredContextFactory factory)
        {
            if (null == element)
            {
                throw new ArgumentNullException("element");
            }

            if (null == factory)
            {
                throw new ArgumentNullException("factory");
            }

            return DeserializeStructuredContextContainer(element, factory);
        }

        /// <summary>
        /// Every child must be a category element, because any other child name throws from
        /// DeserializeCategory. Categories are added to the group in document order.
        /// </summary>
        protected static void DeserializeCategories(XElement element, Group group, AbstractStructuredContextFactory factory)
        {
            if (Xml.Elements.Categories != element.Name)
            {
                throw new ArgumentException("element is not a categories XML element");
            }

            foreach (XElement element0 in element.Elements())
            {
                group.AddCategory(DeserializeCategory(element0, factory));
            }
        }

        /// <summary>
        /// The Name attribute is required. Properties and elements children are optional, and only
        /// the first of each is read, so a second elements block is ignored. Their position among
        /// siblings does not matter, because lookup is by name.
        /// </summary>
        protected static Category DeserializeCategory(XElement element, AbstractStructuredContextFactory factory)
        {
            if (Xml.Elements.Category != element.Name)
            {
                throw new ArgumentException("element is not a category XML element");
            }

            XAttribute nameAttribute = element.Attribute(Xml.Attributes.Name);
            if (null == nameAttribute)
            {
                throw new StructuredContextSerializeException("category has no name");
            }

            Category category = factory.CreateCategory(nameAttribute.Value);

            XElement propertiesElement = element.Elements(Xml.Elements.Properties).FirstOrDefault();
            if (null != propertiesElement)
            {
                DeserializeProperties(propertiesElement, category, factory);
            }

            XElement elementsElement = element.Elements(Xml.Elements.ElementsElement).FirstOrDefault();
            if (null != elementsElement)
            {
                DeserializeElements(elementsElement, category, factory);
            }

            return category;
        }

        /// <summary>
        /// Id, Name and Type are read through GetAttributeValue and handed to the factory together.
        /// Only the first properties child is read, and other children are ignored.
        /// </summary>
        protected static Element DeserializeElement(XElement element, AbstractStructuredContextFactory factory)
        {
            if (Xml.Elements.Element != element.Name)
            {
                throw new ArgumentException("element is not a element XML element");
            }

            string id = element.GetAttributeValue(Xml.Attributes.Id);
            string name = element.GetAttributeValue(Xml.Attributes.Name);
            string type = element.GetAttributeValue(Xml.Attributes.Type);
            Element element0 = factory.CreateElement(id, name, type);

            XElement propertiesElement = element.Elements(Xml.Elements.Properties).FirstOrDefault();
            if (null != propertiesElement)
            {
                DeserializeProperties(propertiesElement, element0, factory);
            }

            return element0;
        }

        /// <summary>
        /// Each child is read as an element, and a child with any other name throws, so this block
        /// may hold only element tags.
        /// </summary>
        protected static void DeserializeElements(XElement element, Category category, AbstractStructuredContextFactory factory)
        {
            if (Xml.Elements.ElementsElement != element.Name)
            {
                throw new ArgumentException("element is not a elements XML element");
            }

            foreach (XElement element0 in element.Elements())
            {
                category.AddElement(DeserializeElement(element0, factory));
            }
        }

        /// <summary>
        /// Each child must be a group element. Groups are added to the context in document order.
        /// </summary>
        protected static void DeserializeGroups(XElement element, StructuredContext context, AbstractStructuredContextFactory factory)
        {
            if (Xml.Elements.Groups != element.Name)
            {
                throw new ArgumentException("element is not a groups XML element");
            }

            foreach (XElement element0 in element.Elements())
            {
                context.AddGroup(DeserializeGroup(element0, factory));
            }
        }

        /// <summary>
        /// Requires a Name attribute. Unlike the categories and elements blocks under a category,
        /// every categories child is read here, so two categories blocks under one group both add
        /// to the same group.
        /// </summary>
        protected static Group DeserializeGroup(XElement element, AbstractStructuredContextFactory factory)
        {
            if (Xml.Elements.Group != element.Name)
            {
                throw new ArgumentException("element is not a group XML element");
            }

            XAttribute nameAttribute = element.Attribute(Xml.Attributes.Name);
            if (null == nameAttribute)
            {
                throw new StructuredContextSerializeException("group has no name");
            }

            Group group = factory.CreateGroup(nameAttribute.Value);

            var categoriesElements = element.Elements(Xml.Elements.Categories);
            if (null == categoriesElements)
            {
                throw new StructuredContextSerializeException("group has no categories element");
            }

            foreach (XElement categoryElement in categoriesElements)
            {
                DeserializeCategories(categoryElement, group, factory);
            }

            return group;
        }

        /// <summary>
        /// The two overloads differ only in the container's value type, and the caller's static
        /// container type picks one. Values stay strings in both, with no conversion for the object
        /// container.
        /// </summary>
        protected static void DeserializeProperties(XElement element, KeyValueContainer<string, object> container, AbstractStructuredContextFactory factory)
        {
            if (Xml.Elements.Properties != element.Name)
            {
                throw new ArgumentException("element is not a properties XML element");
            }

            foreach (XElement propertyElement in element.Elements())
            {
                KeyValuePair<string, string> keyValuePair = DeserializeProperty(propertyElement, factory);
                container.AddProperty(keyValuePair.Key, keyValuePair.Value);
            }
        }

        protected static void DeserializeProperties(XElement element, KeyValueContainer<string, string> container, AbstractStructuredContextFactory factory)
        {
            if (Xml.Elements.Properties != element.Name)
            {
                throw new ArgumentException("element is not a properties XML element");
            }

            foreach (XElement propertyElement in element.Elements())
            {
                KeyValuePair<string, string> keyValuePair = DeserializeProperty(propertyElement, factory);
                container.AddProperty(keyValuePair.Key, keyValuePair.Value);
            }
        }

        /// <summary>
        /// Needs a key child and a value child, and reads the first of each. XElement.Value joins
        /// all nested text, so a value holding text a followed by a child with text c yields ac.
        /// Any extra children are ignored.
        /// </summary>
        protected static KeyValuePair<string, string> DeserializeProperty(XElement element, AbstractStructuredContextFactory factory)
        {
            if (Xml.Elements.Property != element.Name)
            {
                throw new ArgumentException("element is not a property XML element");
            }

            XElement keyElement = element.Elements(Xml.Elements.Key).FirstOrDefault();
            if (null == keyElement)
            {
                throw new StructuredContextSerializeException("missing property key");
            }

            XElement valueElement = element.Elements(Xml.Elements.Value).FirstOrDefault();
            if (null == valueElement)
            {
                throw new StructuredContextSerializeException("missing property value");
            }
            
            return new KeyValuePair<string, string>(keyElement.Value, valueElement.Value);
        }

        /// <summary>
        /// Requires a Name attribute. Groups and properties are both optional, and only the first
        /// of each is read. Element returns the first match, the same result as Elements followed
        /// by FirstOrDefault.
        /// </summary>
        protected static StructuredContext DeserializeStructuredContext(XElement element, AbstractStructuredContextFactory factory)
        {
            if (Xml.Elements.Context != element.Name)
            {
                throw new ArgumentException("element is not a context XML element");
            }

            XAttribute nameAttribute = element.Attribute(Xml.Attributes.Name);
            if (null == nameAttribute)
            {
                throw new StructuredContextSerializeException("context has no name");
            }

            // The context is created before its children, so groups and properties are added to
            // the object the factory returned.
            StructuredContext context = factory.CreateStructuredContext(nameAttribute.Value);

            XElement groupsElement = element.Elements(Xml.Elements.Groups).FirstOrDefault();
            if (null != groupsElement)
            {
                DeserializeGroups(groupsElement, context, factory);
            }

            XElement propertiesElement = element.Element(Xml.Elements.Properties);
            if (null != propertiesElement)
            {
                DeserializeProperties(propertiesElement, context, factory);
            }

            return context;
        }

        /// <summary>
        /// Only children named context are read, and any other child of the root is skipped without
        /// error. This differs from the groups, categories, elements and properties lists, which
        /// throw on an unexpected child name. An empty root yields an empty container.
        /// </summary>
        protected static StructuredContextContainer DeserializeStructuredContextContainer(XElement element, AbstractStructuredContextFactory factory)
        {
            if (Xml.Elements.Contexts != element.Name)
            {
                throw new ArgumentException("element is not a contexts XML element");
            }

            StructuredContextContainer container = factory.CreateStructuredContextContainer();
            var contextElements = element.Elements(Xml.Elements.Context);

            // Contexts are added to the container in document order.
            foreach (XElement contextElement in contextElements)
            {
                StructuredContext context = DeserializeStructuredContext(contextElement, factory);
                container.AddContext(context);
            }

            return container;
        }

        /// <summary>
        /// Contexts that are empty or have no groups are dropped, so a context holding only
        /// properties is not written at all. The selected elements are turned into an object array
        /// to form the root's content.
        /// </summary>
        public static System.Xml.Linq.XElement Serialize(StructuredContextContainer container)
        {
            if (null == container)
            {
                throw new ArgumentNullException("container");
            }

            return new System.Xml.Linq.XElement(
                Xml.Elements.Contexts,
                container.Contexts.Where(c => !c.IsEmpty() && c.Groups.Any()).Select(SerializeContext).OfType<Object>().ToArray());
        }

        /// <summary>
        /// Writes a single context without the emptiness and group filter that the container
        /// overload applies.
        /// </summary>
        protected static System.Xml.Linq.XElement Serialize(StructuredContext context)
        {
            if (null == context)
            {
                throw new ArgumentNullException("context");
            }

            return SerializeContext(context);
        }

        /// <summary>
        /// Always emits a categories element, which is empty when the group has no categories.
        /// </summary>
        protected static System.Xml.Linq.XElement SerializeCategories(Group group)
        {
            return new System.Xml.Linq.XElement(Xml.Elements.Categories, group.Categories.Select(SerializeCategory).ToArray());
        }

        /// <summary>
        /// The elements child is always written, even when empty. The names Id, Name and Type are
        /// passed to CreatePropertiesElement, and its result is kept only when it has children, so
        /// no empty properties tag appears. Properties follow elements here, which the reader
        /// accepts because it looks children up by name.
        /// </summary>
        protected static System.Xml.Linq.XElement SerializeCategory(Category category)
        {
            System.Xml.Linq.XElement element = new System.Xml.Linq.XElement(
                Xml.Elements.Category,
                new System.Xml.Linq.XAttribute(Xml.Attributes.Name, category.Name),
                SerializeElements(category));

            System.Xml.Linq.XElement propertiesElement = category.CreatePropertiesElement(new List<string> { "Id", "Name", "Type" });
            if (propertiesElement.HasElements)
            {
                element.Add(propertiesElement);
            }

            return element;
        }

        /// <summary>
        /// Groups are written only when present, and properties follow the same rule as in
        /// SerializeCategory.
        /// </summary>
        protected static System.Xml.Linq.XElement SerializeContext(StructuredContext context)
        {
            System.Xml.Linq.XElement element = new System.Xml.Linq.XElement(
                Xml.Elements.Context,
                new System.Xml.Linq.XAttribute(Xml.Attributes.Name, context.Name));

            if (context.Groups.Any())
            {
                element.Add(SerializeGroups(context));
            }

            System.Xml.Linq.XElement propertiesElement = context.CreatePropertiesElement(new List<string> { "Id", "Name", "Type" });
            if (propertiesElement.HasElements)
            {
                element.Add(propertiesElement);
            }

            return element;
        }

        /// <summary>
        /// Each of Id, Name and Type becomes an attribute only when it is non-empty, so an empty
        /// string is written the same way as null: as no attribute.
        /// </summary>
        protected static System.Xml.Linq.XElement SerializeElement(Element element)
        {
            System.Xml.Linq.XElement result = new System.Xml.Linq.XElement(Xml.Elements.Element);

            if (false == string.IsNullOrEmpty(element.Id))
            {
                result.SetAttributeValue(Xml.Attributes.Id, element.Id);
            }

            if (false == string.IsNullOrEmpty(element.Name))
            {
                result.SetAttributeValue(Xml.Attributes.Name, element.Name);
            }

            if (false == string.IsNullOrEmpty(element.Type))
            {
                result.SetAttributeValue(Xml.Attributes.Type, element.Type);
            }

            System.Xml.Linq.XElement propertiesElement = element.CreatePropertiesElement(new List<string> { "Id", "Name", "Type" });
            if (propertiesElement.HasElements)
            {
                result.Add(propertiesElement);
            }
            
            return result;
        }

        /// <summary>
        /// Always emits an elements block, with one element child per item in category order.
        /// </summary>
        protected static System.Xml.Linq.XElement SerializeElements(Category category)
        {
            return new System.Xml.Linq.XElement(Xml.Elements.ElementsElement, category.Elements.Select(SerializeElement).ToArray());
        }

        /// <summary>
        /// Writes only the name and the categories, the same two parts that DeserializeGroup reads
        /// back.
        /// </summary>
        protected static System.Xml.Linq.XElement SerializeGroup(Group group)
        {
            return new System.Xml.Linq.XElement(
                Xml.Elements.Group,
                new System.Xml.Linq.XAttribute(Xml.Attributes.Name, group.Name),
                SerializeCategories(group));
        }

        protected static System.Xml.Linq.XElement SerializeGroups(StructuredContext context)
        {
            return new System.Xml.Linq.XElement(Xml.Elements.Groups, context.Groups.Select(SerializeGroup).ToArray());
        }

        /// <summary>
        /// Shared names for reading and writing: attribute names are capitalized and element names
        /// are lower case. Changing a value changes the format on both sides at once, and XML
        /// written with the old name will no longer be recognized.
        /// </summary>
        public struct Xml
        {
            public struct Attributes
            {
                public const string Id = "Id";
                public const string Name = "Name";
                public const string Type = "Type";
            }

            public struct Elements
            {
                public const string Categories = "categories";
                public const string Category = "category";
                public const string Context = "context";
                public const string Contexts = "contexts";
                public const string Element = "element";
                public const string ElementsElement = "elements";
                public const string Group = "group";
                public const string Groups = "groups";
                public const string Key = "key";
                public const string Properties = "properties";
                public const string Property = "property";
                public const string Value = "value";
            }
        }
    }
}
