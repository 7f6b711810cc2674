/*
 * Base for caches fed from application-data XML. It holds the resource service and an optional
 * list of ignored ids, and gives subclasses helpers to resolve a file name, deserialize the file
 * with XmlSerializer, group or filter items and intern strings. Subclasses call these helpers from
 * GetContent. GetPath is the hook that culture-specific caches override to change which file
 * LoadXmlSchemaFile opens.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Cyravex.Base.Services.Resources;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    internal abstract class XmlDatabaseServiceCache<TCache> : ThreadsafeCache<TCache>
    {
        #region Fields

        protected readonly IReadOnlyCollection<string> IgnoredIds;
        protected readonly IXmlResourceService XmlResourceService;

        #endregion

        #region Constructors

        protected XmlDatabaseServiceCache(IXmlResourceService xmlResourceService, IReadOnlyCollection<string> ignoredIds = null)
        {
            XmlResourceService = xmlResourceService ?? throw new ArgumentNullException(nameof(xmlResourceService));
            // A missing list becomes an empty one, so FilterByIgnoredIds keeps every item.
            IgnoredIds = ignoredIds ?? new List<string>(0);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Groups values into per-key lists, creating each list the first time its key appears;
        /// lists already in the dictionary are appended to. For example, values a1, a2, b1 keyed by
        /// first letter give a → [a1, a2] and b → [b1].
        /// </summary>
        protected void AddToCache<TKey, TValue>(IDictionary<TKey, IList<TValue>> cache, IEnumerable<TValue> values, Func<TValue, TKey> keySelector)
        {
            foreach (var value in values)
            {
                var key = keySelector(value);
                if (!cache.ContainsKey(key))
                    cache.Add(key, new List<TValue>());

                cache[key].Add(value);
            }
        }

        private static T DeserializeProperty<T>(XmlReader reader, string xmlSchema)
        {
            try
            {
                // The nested types of T are passed to the serializer as extra types so that they
                // can be deserialized too.
                var serializer = new XmlSerializer(typeof(T), typeof(T).GetNestedTypes());
                return (T)serializer.Deserialize(reader);
            }
            catch (Exception exception)
            {
                // Avoid propagating internal xml schema implementation in the exception message
                throw new XmlDatabaseServiceException("Data for schema " + xmlSchema + " is invalid!", exception);
            }
        }

        protected IEnumerable<TCacheItem> FilterByIgnoredIds<TCacheItem>(IEnumerable<TCacheItem> cacheItems, Func<TCacheItem, string> propertySelector)
        {
            // Filtering is deferred: the selector and Contains run only when the result is
            // enumerated.
            return cacheItems.Where(item =>
            {
                var id = propertySelector(item);
                var ignored = IgnoredIds.Contains(id);
                return !ignored;
            });
        }

        protected static string GetInterned(string value)
        {
            // string.Intern rejects null, so null is passed through unchanged.
            if (value == null)
                return null;

            return string.Intern(value);
        }

        protected virtual string GetPath(string xmlSchema)
        {
            return xmlSchema + ".xml";
        }

        /// <summary>
        /// Opens the file named by GetPath(xmlSchema), which is "PropertyKeys.xml" for
        /// "PropertyKeys" unless a subclass overrides GetPath.
        /// </summary>
        protected T LoadXmlSchemaFile<T>(string xmlSchema)
        {
            if (string.IsNullOrEmpty(xmlSchema))
                throw new XmlDatabaseServiceException("Requested XML-Schema was not given!");

            try
            {
                // With XmlResolver set to null, the reader resolves no external DTDs or entities.
                // The reader is disposed after deserialization.
                using (var streamReader = new XmlTextReader(XmlResourceService.GetApplicationDataXmlPath(GetPath(xmlSchema), false)) { XmlResolver = null })
                {
                    return DeserializeProperty<T>(streamReader, xmlSchema);
                }
            }
            catch (Exception exception)
            {
                // Every failure, including the invalid-data exception from DeserializeProperty, is
                // wrapped once more, so callers always receive an XmlDatabaseServiceException
                // whose inner exception holds the detail.
                throw new XmlDatabaseServiceException("Reader for XML-Schema " + xmlSchema + " could not be initialized!", exception);
            }
        }

        #endregion
    }
}
