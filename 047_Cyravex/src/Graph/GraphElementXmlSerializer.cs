/*
 * Converts a graph element into an XML `properties` document and reads such XML back into a
 * string-keyed container. On the write side, the `Serialize` overloads wrap a file, stream or
 * writer and save an `XDocument` rooted in `CreatePropertiesElement`. That method gathers one
 * `property` element per persisted reflected property and per dictionary entry, and
 * `CreatePropertyElement` picks the list, dictionary or plain value layout for each. On the read
 * side, `Deserialize` and the reader-based `DeserializeProperties` first take the element's
 * attributes as properties. They then pass the `properties` child to `DeserializeProperty`, which
 * reads the same `Type` attribute the writer emits. All calls share one static per-type cache of
 * persistent properties.
 */
namespace Cyravex.Graph
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;

    using Cyravex.Collections.Generic;

    /// <summary>
    /// Graph element serializer.
    /// </summary>
    public class GraphElementXmlSerializer
    {
        /// <summary>
        /// Persistents the properties.
        /// </summary>
        private static readonly Dictionary<Type, IList<Tuple<PropertyInfo, PersistentAttribute>>> PersistentProperties =
            new Dictionary<Type, IList<Tuple<PropertyInfo, PersistentAttribute>>>();

        /// <summary>
        /// Xml values
        /// </summary>
        public struct Xml
        {
            /// <summary>
            /// Attribute values
            /// </summary>
            public struct AttributeValues
            {
                /// <summary>
                /// Type values
                /// </summary>
                public struct Type
                {
                    /// <summary>
                    /// Value type.
                    /// </summary>
                    public const string ScalarTypeDictionary = "ScalarTypeDictionary";

                    /// <summary>
                    /// Value type.
                    /// </summary>
                    public const string ScalarTypeList = "ScalarTypeList";
                }
            }

            /// <summary>
            /// Type attribute.
            /// </summary>
            public struct Attributes
            {
                /// <summary>
                /// Type attribute name.
                /// </summary>
                public const string Type = "Type";
            }

            /// <summary>
            /// Xml elements.
            /// </summary>
            public struct Elements
            {
                /// <summary>
                /// Node element.
                /// </summary>
                public const string Node = "node";

                /// <summary>
                /// Properties element.
                /// </summary>
                public const string Properties = "properties";

                /// <summary>
                /// Value element.
                /// </summary>
                public const string Value = "value";

                /// <summary>
                /// Values element.
                /// </summary>
                public const string Values = "values";

                /// <summary>
                /// Property values.
                /// </summary>
                public struct Property
                {
                    /// <summary>
                    /// Property element name.
                    /// </summary>
                    public const string ElementName = "property";

                    /// <summary>
                    /// Key element.
                    /// </summary>
                    public const string Key = "key";

                    /// <summary>
                    /// Value element.
                    /// </summary>
                    public const string Value = "value";
                }
            }
        }

        /// <summary>
        /// Creates the i scalar type collection.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="collection">The collection.</param>
        /// <param name="propertyElement">The property element.</param>
        private static void CreateIScalarTypeCollection<TValue>(object collection, XElement propertyElement)
        {
            // Adds nothing if the value is not this collection type. Otherwise it appends `<value
            // Type="ScalarTypeList"><values><value>item</value>...</values></value>`, the shape
            // the `ScalarTypeList` branch of `DeserializeProperty` expects. Each item becomes
            // element content, so it is stored as text.
            var list = collection as IScalarTypeCollection<TValue>;
            if (list == null)
            {
                return;
            }

            // add type attribute
            var valueElement = new XElement(
                Xml.Elements.Value,
                new XAttribute(Xml.Attributes.Type, Xml.AttributeValues.Type.ScalarTypeList));
            propertyElement.Add(valueElement);

            var valuesElement = new XElement(Xml.Elements.Values);
            valueElement.Add(valuesElement);

            // add properties
            foreach (var item in list)
            {
                // add value
                valuesElement.Add(new XElement(Xml.Elements.Value, item));
            }
        }

        /// <summary>
        /// Creates the i scalar type dictionary.
        /// </summary>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="propertyElement">The property element.</param>
        private static void CreateIScalarTypeDictionary<TKey, TValue>(object dictionary, XElement propertyElement)
        {
            // Adds nothing if the value is not this dictionary type. Otherwise it appends `<value
            // Type="ScalarTypeDictionary"><properties>` holding one `property` element with `key`
            // and `value` children per entry. This is the nesting the `ScalarTypeDictionary`
            // branch of `DeserializeProperty` reads back.
            var dict = dictionary as IScalarTypeDictionary<TKey, TValue>;
            if (dict == null)
            {
                return;
            }

            // add type attribute
            var valueElement = new XElement(
                Xml.Elements.Value,
                new XAttribute(Xml.Attributes.Type, Xml.AttributeValues.Type.ScalarTypeDictionary));
            propertyElement.Add(valueElement);

            var propertiesElement = new XElement(Xml.Elements.Properties);
            valueElement.Add(propertiesElement);

            // add properties
            foreach (var item in dict)
            {
                // Each entry reuses the top-level `property`/`key`/`value` names, so one entry
                // looks exactly like a top-level property.
                var innerProperAttribute = new XElement(Xml.Elements.Property.ElementName);
                // add key
                innerProperAttribute.Add(new XElement(Xml.Elements.Property.Key, item.Key));

                // add value
                innerProperAttribute.Add(new XElement(Xml.Elements.Property.Value, item.Value));

                propertiesElement.Add(innerProperAttribute);
            }
        }

        /// <summary>
        /// Creates the properties element.
        /// </summary>
        /// <param name="graphElement">The graph element.</param>
        /// <param name="blackList">The black list.</param>
        /// <returns>Properties element.</returns>
        public static XElement CreatePropertiesElement(IGraphElement graphElement, IEnumerable<string> blackList = null)
        {
            if (null == graphElement)
            {
                throw new ArgumentNullException("graphElement");
            }

            // The element array is passed as content, so each property element becomes a direct
            // child; an element with nothing to persist yields an empty `properties` element.
            var result = new XElement(Xml.Elements.Properties, CreatePropertyElements(graphElement, blackList).OfType<object>().ToArray());
            return result;
        }

        /// <summary>
        /// Creates a property element.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <returns>Returns the property element.</returns>
        protected static XElement CreatePropertyElement(string key, object value)
        {
            // The `key` child always comes first, followed by exactly one `value` child whose
            // layout depends on the runtime type of the value.
            var result = new XElement(Xml.Elements.Property.ElementName);

            // add graph element property key
            result.Add(new XElement(Xml.Elements.Property.Key, key));

            // add graph element property value
            if (value is IScalarTypeCollection<object>)
            {
                // The collection check runs before the dictionary check, and anything matching
                // neither check falls through to a plain text value.
                CreateIScalarTypeCollection<object>(value, result);
            }
            else if (value is IScalarTypeDictionary<string, object>)
            {
                CreateIScalarTypeDictionary<string, object>(value, result);
            }
            else
            {
                // Plain values are written as element content, so the reader later gets them back
                // as strings.
                result.Add(new XElement(Xml.Elements.Property.Value, value));
            }

            return result;
        }

        /// <summary>
        /// Creates property elements.
        /// </summary>
        /// <param name="graphElement">The graph element.</param>
        /// <param name="blackList">The black list.</param>
        /// <returns>Returns the property elements.</returns>
        protected static XElement[] CreatePropertyElements(IGraphElement graphElement, IEnumerable<string> blackList)
        {
            if (null == graphElement)
            {
                throw new ArgumentNullException("graphElement");
            }

            List<XElement> result = new List<XElement>();

            // The black list is materialized once because both loops below enumerate it for every
            // property. A null list becomes empty, so nothing is skipped; names are compared with
            // case-sensitive `Equals`.
            blackList = blackList != null
                            ? blackList.ToList()
                            : null;

            if (null == blackList)
            {
                blackList = new List<string>();
            }

            // Reflected persistent properties are emitted first, then dictionary entries, into one
            // list. Nothing removes duplicates, so a name present in both sources produces two
            // `property` elements.
            foreach (Tuple<PropertyInfo, PersistentAttribute> tuple in GetPersistentProperties(graphElement.GetType()))
            {
                PropertyInfo property = tuple.Item1;
                PersistentAttribute propertyAttribute = tuple.Item2;

                // skip black list items
                if (blackList.Any(x => x.Equals(property.Name)))
                {
                    continue;
                }

                object value;

                // For a complex type, the property holds a container object, and the value
                // persisted is the container's property named by `TypeProperty`, looked up on the
                // container's runtime type. A null container gives a null value, which is skipped
                // below.
                if (propertyAttribute.IsComplexType)
                {
                    var complexContainer = property.GetValue(graphElement, null);
                    value = complexContainer?.GetType().GetProperty(propertyAttribute.TypeProperty).GetValue(complexContainer, null);
                }
                else
                {
                    value = property.GetValue(graphElement, null);
                }

                if (value == null)
                {
                    continue;
                }

                // `DateTime.MinValue` is treated as "not set" and omitted. Any other date is
                // stored as its tick count in invariant culture; for example, one day after
                // `MinValue` is 86400 s × 10,000,000 ticks/s, written as `"864000000000"`.
                if (value is DateTime)
                {
                    var dateTime = (DateTime)value;
                    if (DateTime.MinValue == dateTime)
                    {
                        continue;
                    }
                    else
                    {
                        value = dateTime.Ticks.ToString(CultureInfo.InvariantCulture);
                    }
                }

                result.Add(CreatePropertyElement(property.Name, value));
            }

            // add graph element properties
            foreach (var property in graphElement.GetPropertyDictionary())
            {
                // skip black list items
                if (blackList.Any(x => x.Equals(property.Key)))
                {
                    continue;
                }

                // Dictionary entries whose value is null or a whitespace-only string are not
                // written; the reader likewise drops whitespace-only plain values.
                if (property.Value is string && string.IsNullOrWhiteSpace((string)property.Value))
                {
                    continue;
                }

                if (property.Value == null)
                {
                    continue;
                }

                result.Add(CreatePropertyElement(property.Key, property.Value));
            }

            return result.ToArray();
        }

        /// <summary>
        /// returns a list of all PersistentProperties (which has persistent attribute)
        /// </summary>
        /// <param name="type">type of the graph element</param>
        /// <returns>list of persistent properties</returns>
        private static IEnumerable<Tuple<PropertyInfo, PersistentAttribute>> GetPersistentProperties(Type type)
        {
            // Results are cached per runtime type. The first call reflects the public properties
            // and keeps those whose first `PersistentAttribute` (inherited attributes included)
            // has `PersistInFile` set. A type with no such properties caches an empty list.
            IList<Tuple<PropertyInfo, PersistentAttribute>> tuple;
            if (PersistentProperties.TryGetValue(type, out tuple))
            {
                return tuple;
            }

            var list =
                type.GetProperties().Select(
                    prop =>
                    Tuple.Create(
                        prop,
                        prop.GetCustomAttributes(typeof(PersistentAttribute), true).FirstOrDefault() as
                        PersistentAttribute)).Where(t => t.Item2 != null && t.Item2.PersistInFile).ToList();

            // Later calls for the same type return this cached list without reflecting again.
            PersistentProperties.Add(type, list);

            return list;
        }

        /// <summary>
        /// Deserializes the specified xml element 
        /// </summary>
        /// <param name="element">xml element.</param>
        /// <returns>returns a key value container.</returns>
        public static KeyValueContainer<string, object> Deserialize(XElement element)
        {
            // Attributes of the element are read before the `properties` child, so property
            // entries are assigned to the container after them. Names go through
            // `XmlConvert.DecodeName` to undo XML name escaping and are interned.
            var propertyElements = new KeyValueContainer<string, object>();

            foreach (XAttribute attribute in element.Attributes())
            {
                // decode invalid xml names
                var localName = XmlConvert.DecodeName(attribute.Name.LocalName.InternOrNull());
                // intern name
                propertyElements[localName.InternOrNull()] = attribute.Value;
            }

            // Only the first direct child named `properties` is read; without one, the result
            // holds just the attributes.
            var pElement = element.Element(Xml.Elements.Properties);
            if (null != pElement)
            {
                DeserializeProperties(pElement, propertyElements);
            }

            return propertyElements;
        }

        /// <summary>
        /// Deserializes the specified value.
        /// </summary>
        /// <param name="subTreeReader">The sub tree reader.</param>
        /// <returns>Returns a property container.</returns>
        public static KeyValueContainer<string, object> DeserializeProperties(
            XmlReader subTreeReader)
        {
            // Positions the reader on the content element so the attribute loop below reads that
            // element's attributes; unlike `Deserialize`, values are added through `AddProperty`
            // and are interned.
            subTreeReader.MoveToContent();

            var propertyElements = new KeyValueContainer<string, object>();

            // add node attributes as properties
            while (subTreeReader.MoveToNextAttribute())
            {
                // decode invalid xml names
                var localName = XmlConvert.DecodeName(subTreeReader.Name.InternOrNull());
                propertyElements.AddProperty(localName.InternOrNull(), subTreeReader.Value.InternOrNull());
            }

            // add node properties
            if (!subTreeReader.ReadToFollowing(Xml.Elements.Properties))
            {
                // `ReadToFollowing` searches forward in document order rather than only among
                // children. If no `properties` element follows, only the attributes are returned.
                return propertyElements;
            }

            // The subtree reader limits `XElement.Load` to the `properties` element just found,
            // and disposing it moves the outer reader past that element.
            using (var reader = subTreeReader.ReadSubtree())
            {
                DeserializeProperties(XElement.Load(reader), propertyElements);
            }

            return propertyElements;
        }

        /// <summary>
        /// Deserializes the specified xml element 
        /// </summary>
        /// <param name="element">xml element.</param>
        /// <param name="container">The container.</param>
        protected static void DeserializeProperties(
            XElement element, IKeyValueContainer<string, object> container)
        {
            // Null arguments and any element not named `properties` are rejected. Only direct
            // `property` children are then processed, one at a time, into the same container.
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            // check input
            if ((string)Xml.Elements.Properties != element.Name.LocalName)
            {
                throw new ArgumentOutOfRangeException("element");
            }

            // extract properties
            foreach (var propertyElement in element.Elements(Xml.Elements.Property.ElementName))
            {
                DeserializeProperty(propertyElement, container);
            }
        }

        /// <summary>
        /// Deserializes the property.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="container">The container.</param>
        protected static void DeserializeProperty(
            XElement element, IKeyValueContainer<string, object> container)
        {
            // Wrong element name, a missing or empty key, or a missing `value` element cause the
            // entry to be skipped silently rather than to fail.
            if (Xml.Elements.Property.ElementName != element.Name.LocalName)
            {
                return;
            }

            // read key
            var keyElement = element.Element(Xml.Elements.Property.Key);
            if (string.IsNullOrEmpty(keyElement?.Value))
            {
                return;
            }

            // read value element
            var valueElement = element.Element(Xml.Elements.Property.Value);
            if (valueElement == null)
            {
                return;
            }

            // check property value type
            var valueElementTypeAttribute = valueElement.Attribute(Xml.Attributes.Type);
            // A `Type` attribute marks a nested list or dictionary; without it, the text of the
            // `value` element is stored as a plain string.
            if (null != valueElementTypeAttribute)
            {
                switch (valueElementTypeAttribute.Value)
                {
                    case Xml.AttributeValues.Type.ScalarTypeDictionary:
                        // Unlike the top-level checks, malformed dictionary entries throw: a
                        // missing `properties` element, a missing or empty key, or a missing
                        // value. Item values are kept as the element text, so they come back as
                        // strings.
                        var propertiesElement = valueElement.Element(Xml.Elements.Properties);
                        if (null == propertiesElement)
                        {
                            throw new GraphElementXmlSerializerException("missing properties element");
                        }

                        var scalarTypeDictionary = new ScalarTypeDictionary<string, object>();
                        foreach (var itemElement in propertiesElement.Elements(Xml.Elements.Property.ElementName))
                        {
                            // read item key element
                            var itemKeyElement = itemElement.Element(Xml.Elements.Property.Key);
                            if (null == itemKeyElement)
                            {
                                throw new GraphElementXmlSerializerException("missing key element");
                            }

                            if (string.IsNullOrEmpty(itemKeyElement.Value))
                            {
                                throw new GraphElementXmlSerializerException("empty key element");
                            }

                            // read item value element
                            var itemValueElement = itemElement.Element(Xml.Elements.Property.Value);
                            if (null == itemValueElement)
                            {
                                throw new GraphElementXmlSerializerException("missing value element");
                            }

                            if (!string.IsNullOrEmpty(itemKeyElement.Value))
                            {
                                scalarTypeDictionary.Add(itemKeyElement.Value, itemValueElement.Value);
                            }
                        }

                        // An empty dictionary is not stored, so the key stays absent from the
                        // container, mirroring a writer that emits nothing for it.
                        if (!scalarTypeDictionary.Any())
                        {
                            return;
                        }

                        container[keyElement.Value] = scalarTypeDictionary;
                        return;

                    case Xml.AttributeValues.Type.ScalarTypeList:
                        // A missing `values` element or any empty `value` item throws. Items are
                        // stored as their text, and an empty list leaves the key unset.
                        var valuesElement = valueElement.Element(Xml.Elements.Values);
                        if (null == valuesElement)
                        {
                            throw new GraphElementXmlSerializerException("missing values element");
                        }

                        var scalarTypeList = new ScalarTypeList<object>();
                        foreach (var itemElement in valuesElement.Elements(Xml.Elements.Value))
                        {
                            // read item value element
                            if (string.IsNullOrEmpty(itemElement.Value))
                            {
                                throw new GraphElementXmlSerializerException("empty value element");
                            }

                            if (!string.IsNullOrEmpty(itemElement.Value))
                            {
                                scalarTypeList.Add(itemElement.Value);
                            }
                        }

                        if (!scalarTypeList.Any())
                        {
                            return;
                        }

                        container[keyElement.Value] = scalarTypeList;
                        return;

                    default:
                        // Any `Type` value other than the two known names fails with its value as
                        // the message.
                        throw new NotImplementedException(valueElementTypeAttribute.Value);
                }
            }

            // Whitespace-only values are dropped. Other values are stored as raw text, so a date
            // written as ticks comes back as a string such as `"864000000000"`, not as a
            // `DateTime`.
            if (string.IsNullOrWhiteSpace(valueElement.Value))
            {
                return;
            }

            container[keyElement.Value] = valueElement.Value;
        }

        /// <summary>
        /// Serializes the specified graph element.
        /// </summary>
        /// <param name="graphElement">The graph element.</param>
        /// <param name="file">The file.</param>
        public static void Serialize(IGraphElement graphElement, string file)
        {
            // Both arguments are required; an empty path is reported as `ArgumentNullException`.
            if (null == graphElement)
            {
                throw new ArgumentNullException("graphElement");
            }

            if (string.IsNullOrEmpty(file))
            {
                throw new ArgumentNullException("file");
            }

            // persist to file
            var writer = new XmlTextWriter(@file, Encoding.UTF8);

            // The file writer uses UTF-8 and creates or truncates the file. This overload passes
            // no black list, so every persistable property is written, and the writer is closed
            // afterwards to release the file.
            Serialize(
                graphElement,
                writer);

            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// Serializes the specified graph element.
        /// </summary>
        /// <param name="graphElement">The graph element.</param>
        /// <param name="stream">The stream.</param>
        /// <param name="blackList">The black list.</param>
        public static void Serialize(
            IGraphElement graphElement,
            Stream stream,
            IEnumerable<string> blackList = null)
        {
            // The writer is flushed but not closed, so the caller keeps ownership of the stream
            // and can continue to use it.
            var writer = new XmlTextWriter(stream, Encoding.UTF8);

            Serialize(graphElement, writer, blackList);

            writer.Flush();
        }

        /// <summary>
        /// Serializes the specified graph element.
        /// </summary>
        /// <param name="graphElement">The graph element.</param>
        /// <param name="writer">The xml writer.</param>
        /// <param name="blackList">The black list.</param>
        public static void Serialize(IGraphElement graphElement, XmlWriter writer, IEnumerable<string> blackList = null)
        {
            if (null == graphElement)
            {
                throw new ArgumentNullException("graphElement");
            }

            if (null == writer)
            {
                throw new ArgumentNullException("writer");
            }

            // The declaration is UTF-8 with standalone `yes`, and the root element is the
            // `properties` element. `Save` writes into the given writer; flushing and closing are
            // left to the caller.
            var document = new XDocument(
                new XDeclaration("1.0", "utf-8", "yes"),
                CreatePropertiesElement(graphElement, blackList));

            document.Save(writer);
        }
    }
}
