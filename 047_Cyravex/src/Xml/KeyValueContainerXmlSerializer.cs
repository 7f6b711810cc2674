/*
 * Turns a key-value container into a <properties> XML tree of <property> entries, each holding a
 * <key> and a <value>, and reads such a tree back into a string-to-string container.
 * CreatePropertiesElement wraps the entries built by CreatePropertyElements. That method first
 * reflects over the container's public properties that carry PersistentAttribute, then appends the
 * entries of its property dictionary. The Serialize overloads all end in the XmlWriter overload,
 * which puts that element into a UTF-8 document and saves it. Deserialize takes the root's
 * attributes first and then every <property> below it, so an entry overwrites an attribute with
 * the same key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using CanBeNullAttribute = Cyravex.Annotations.CanBeNullAttribute;

namespace Cyravex.Xml
{
    public class KeyValueContainerXmlSerializer
    {
        #region Properties

        /// <summary>
        /// These nested constants hold the element names that both the writing and the reading
        /// methods use, so a change here alters the format on both sides.
        /// </summary>
        public struct Xml
        {
            public struct Elements
            {
                public const string Properties = "properties";

                public struct Property
                {
                    public const string ElementName = "property";

                    public const string Key = "key";

                    public const string Value = "value";
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// A null blackList means nothing is excluded, and the returned element is new and not
        /// attached to any document.
        /// </summary>
        public static XElement CreatePropertiesElement<TKey, TValue>(
            [NotNull] IKeyValueContainer<TKey, TValue> container, [CanBeNull] IEnumerable<TKey> blackList = null)
        {
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }

            return new XElement(Xml.Elements.Properties, CreatePropertyElements(container, blackList));
        }

        [SuppressMessage("ReSharper", "ReplaceWithSingleCallToFirstOrDefault")]
        [SuppressMessage("ReSharper", "ReplaceWithSingleCallToWhere")]
        protected static XElement[] CreatePropertyElements<TKey, TValue>(
            [NotNull] IKeyValueContainer<TKey, TValue> container, [CanBeNull] IEnumerable<TKey> blackList)
        {
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }

            var propertyElements = new List<XElement>();
            // The blacklist is copied to a list once because it is searched for every property.
            // Null becomes an empty list, so no later null check is needed.
            blackList = blackList == null ? new List<TKey>() : blackList.ToList();

            // --------------------- Add explicit properties first

            var properties = container.GetType().GetProperties();

            foreach (var propertyInfo in properties)
            {
                // Check if this is a persistent type and if the name is not in the
                // black list
                var attribute = propertyInfo.GetCustomAttributes(true).FirstOrDefault(a => a is PersistentAttribute);
                // Properties without PersistentAttribute, including inherited ones, are ignored.
                // Blacklist entries are compared with Equals against the property name, so only an
                // entry equal to that string excludes the property.
                if (attribute == null || blackList.Any(l => l.Equals(propertyInfo.Name)))
                {
                    continue;
                }

                var persistentAttribute = (PersistentAttribute)attribute;
                object value = null;

                // For a complex type, the written value is not the property itself. It is the
                // property named by TypeProperty on the property's current object. A null object
                // yields null, and the entry is then skipped.
                if (persistentAttribute.IsComplexType)
                {
                    // Get the instance of the complex type.
                    var innerObject = propertyInfo.GetValue(container, null);

                    // Get the value from the property defined in the attribute.
                    value = innerObject?.GetType().GetProperty(persistentAttribute.TypeProperty).GetValue(innerObject, null);
                }
                else
                {
                    value = propertyInfo.GetValue(container, null);
                }

                // Check if a non empty value can be found
                if (value == null)
                {
                    continue;
                }

                // DateTime.MinValue is treated as unset and dropped. Any other DateTime is written
                // as its tick count, so one day after MinValue becomes 864000000000.
                if (value is DateTime)
                {
                    var convertedDateTime = (DateTime)value;

                    if (DateTime.MinValue == convertedDateTime)
                    {
                        continue;
                    }

                    value = convertedDateTime.Ticks.ToString(CultureInfo.InvariantCulture);
                }

                // Create the element
                propertyElements.Add(
                    new XElement(
                        Xml.Elements.Property.ElementName,
                        new XElement(Xml.Elements.Property.Key, propertyInfo.Name),
                        new XElement(Xml.Elements.Property.Value, value)));
            }

            // --------------------- Add dynamic properties now

            foreach (var property in container.GetPropertyDictionary())
            {
                // Check for black list item
                if (blackList.Any(l => l.Equals(property.Key)))
                {
                    continue;
                }

                // Only add value if not null, empty or whitespace string 
                if (!typeof(TValue).IsValueType && ((property.Value as string) is string && string.IsNullOrWhiteSpace(property.Value as string) || property.Value == null))
                {
                    // For a reference-type TValue, null values and strings that are empty or only
                    // whitespace are skipped. Value-type values are always written, even an int 0.
                    continue;
                }

                // Dynamic entries follow the reflected ones, so a key present in both is written
                // twice, and Deserialize keeps the later value.
                propertyElements.Add(
                    new XElement(
                        Xml.Elements.Property.ElementName,
                        new XElement(Xml.Elements.Property.Key, property.Key),
                        new XElement(Xml.Elements.Property.Value, property.Value)));
            }

            return propertyElements.ToArray();
        }

        /// <summary>
        /// Returns a new container. An element with no attributes and no &lt;property&gt;
        /// descendants gives an empty one.
        /// </summary>
        public static KeyValueContainer<string, string> Deserialize([NotNull] XElement element)
        {
            var container = new KeyValueContainer<string, string>();

            foreach (var attr in element.Attributes())
            {
                container[attr.Name.LocalName] = attr.Value;
            }

            DeserializeProperties(element, container);

            return container;
        }

        protected static void DeserializeProperties([NotNull] XElement element, [NotNull] IKeyValueContainer<string, string> container)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }

            // Descendants searches every depth, so <property> elements nested anywhere under
            // element are read, not only direct children.
            foreach (var propertyElement in element.Descendants(Xml.Elements.Property.ElementName))
            {
                var keyElement = propertyElement.Element(Xml.Elements.Property.Key);

                if (keyElement == null || string.IsNullOrEmpty(keyElement.Value))
                {
                    continue;
                }

                var valueElement = propertyElement.Element(Xml.Elements.Property.Value);
                // Blank values are dropped here just as the serializer drops blank strings, so
                // such keys stay absent after a round trip. A repeated key keeps its last value.
                if (valueElement == null || string.IsNullOrWhiteSpace(valueElement.Value))
                {
                    continue;
                }

                container[keyElement.Value] = valueElement.Value;
            }
        }

        /// <summary>
        /// This overload takes no blacklist, so every persistent and dynamic property is written.
        /// XmlTextWriter creates the file or overwrites an existing one.
        /// </summary>
        public static void Serialize<TKey, TValue>([NotNull] IKeyValueContainer<TKey, TValue> container, [NotNull] string file)
        {
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }

            if (string.IsNullOrEmpty(file))
            {
                throw new ArgumentNullException(nameof(file));
            }

            var xmlXElementWriter = new XmlTextWriter(file, Encoding.UTF8);

            Serialize(container, xmlXElementWriter);

            // Close releases the file after the buffered output has been flushed.
            xmlXElementWriter.Flush();
            xmlXElementWriter.Close();
        }

        /// <summary>
        /// The stream is flushed but not closed, so the caller keeps ownership of it and must
        /// dispose it.
        /// </summary>
        public static void Serialize<TKey, TValue>([NotNull] IKeyValueContainer<TKey, TValue> container, [NotNull] Stream stream, [CanBeNull] IEnumerable<TKey> blackList = null)
        {
            var xmlXElementWriter = new XmlTextWriter(stream, Encoding.UTF8);

            Serialize(container, xmlXElementWriter, blackList);

            xmlXElementWriter.Flush();
        }

        public static void Serialize<TKey, TValue>([NotNull] IKeyValueContainer<TKey, TValue> container, [NotNull] XmlWriter writer, [CanBeNull] IEnumerable<TKey> blackList = null)
        {
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }

            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            // The declaration marks the document as standalone UTF-8, and its root is the
            // <properties> element.
            var xDoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), CreatePropertiesElement(container, blackList));
            xDoc.Save(writer);
        }

        #endregion
    }
}
