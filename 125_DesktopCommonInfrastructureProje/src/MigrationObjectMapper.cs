/*
 * Builds a new object of one type from an object of another by copying, through reflection, each
 * public instance property both types share by name, then lets the caller adjust the result.
 * IsIgnored excludes listed type-and-name pairs from the copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    internal static class MigrationObjectMapper
    {
        /// <summary>
        /// Values are assigned as read, so reference-type values end up shared between the old and
        /// new objects. A name match with incompatible types makes SetValue throw.
        /// additionalModification runs last and must not be null.
        /// </summary>
        public static TNew Map<TOld, TNew>(TOld oldObject, Action<TNew> additionalModification)
            where TNew : class, new()
        {
            var ignoreTable = new Dictionary<Type, string>
            {
                { typeof(V2023_07VersionObjects.ObjectEditorUnits), "Item" } // the indexer of EditorUnitsBase, which reflection lists as "Item"
            };

            // ToDictionary throws if a type exposes two public properties with one name.
            var oldPropertyTable = typeof(TOld)
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .ToDictionary(p => p.Name, p => p);
            var newPropertyTable = typeof(TNew)
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .ToDictionary(p => p.Name, p => p);

            var newObject = new TNew();

            foreach (var oldProperty in oldPropertyTable)
            {
                if (newPropertyTable.ContainsKey(oldProperty.Key)
                    && oldProperty.Value.CanRead
                    && newPropertyTable[oldProperty.Key].CanWrite
                    && !IsIgnored(ignoreTable, oldProperty.Value))
                {
                    var value = oldProperty.Value.GetValue(oldObject);
                    newPropertyTable[oldProperty.Key].SetValue(newObject, value);
                }
            }

            additionalModification(newObject);

            return newObject;
        }

        private static bool IsIgnored(Dictionary<Type, string> ignoreTable, PropertyInfo property)
        {
            // ReflectedType here is TOld, so an entry applies only when TOld is exactly the listed
            // type.
            return ignoreTable.ContainsKey(property.ReflectedType)
                && ignoreTable[property.ReflectedType] == property.Name;
        }
    }
}
