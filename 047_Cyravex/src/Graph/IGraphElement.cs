using Cyravex.Collections.Specialized;
using Cyravex.ComponentModel;
using System.Collections.Generic;
using System.Reflection;

namespace Cyravex.Graph
{
    /// <summary>
    /// Graph element identified by a string key holding string-named object values, with switchable
    /// change notification.
    /// </summary>
    public interface IGraphElement : IIdentifiableKeyValueContainer<string, string, object>, INotifyObjectChanged, INotificationSwitchable
    {
        string Name { get; set; }

        string Type { get; set; }

        /// <summary>
        /// By default returns only persistable public instance properties, including inherited
        /// ones.
        /// </summary>
        IEnumerable<KeyValuePair<string, object>> GetProperties(bool persistablesOnly = true, BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);

        object GetProperty(string propertyName);

        bool RemoveProperty(string propertyName);

        /// <summary>
        /// Sets the specified property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value.</param>
        /// <param name="setComplexType">If set to <c>true</c> then value of a complex type can be set.</param>
        /// <returns></returns>
        bool SetProperty(string propertyName, object value, bool setComplexType = true);
    }
}
